/*
 * Turns a dial needle by rotating pointer_center about z. It maps min_temp_c..max_temp_C linearly
 * onto min_z_angle_pointer..max_z_angle_pointer, and Start parks the needle at the minimum angle.
 */
using UnityEngine;

public class ThermalMeter_GUI : MonoBehaviour
{
    public GameObject pointer_center;
    float angle;
    public float min_temp_c;
    public float min_z_angle_pointer;
    public float max_temp_C;
    public float max_z_angle_pointer;
    float ratio;

    // Start is called before the first frame update
    void Start()
    {
        firstSetTemp();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void firstSetTemp()
    {
        pointer_center.transform.rotation = Quaternion.Euler(0,0, min_z_angle_pointer);
    }


    public void setTemp(float temp_c)
    {
        // A temperature outside the range pins the needle to the nearer end instead of
        // extrapolating.
        if(temp_c >= min_temp_c && temp_c<=max_temp_C)
        {
            //convert to angle
            ratio=(temp_c- min_temp_c)/(max_temp_C- min_temp_c);
            // For example, a range of 0..100 Celsius drawn over angles 90..-90 turns 25 Celsius
            // into ratio 0.25 and angle 45.
            angle = min_z_angle_pointer+ratio* (max_z_angle_pointer- min_z_angle_pointer);
            pointer_center.transform.rotation = Quaternion.Euler(0, 0, angle);
        }
        else if(temp_c >max_temp_C)
        {
            pointer_center.transform.rotation = Quaternion.Euler(0, 0, max_z_angle_pointer);
        }
        else
        {
            pointer_center.transform.rotation = Quaternion.Euler(0, 0, min_z_angle_pointer);
        }

    }
}
