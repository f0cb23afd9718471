/*
 * Singleton panel for an inlet unit. Opening it binds an InletController. While the left mouse
 * button is held, the plus and minus handlers turn a valve-wheel image and move the inlet's
 * valve_ratio within 0..1. Each refresh shows the inlet's volume flow rate and temperature.
 */
using UnityEngine;
using UnityEngine.UI;

public class INLET_GUI : BASE_GUI
{
    public static INLET_GUI Address;
    InletController current_inlet;

    public float speed;
    public float wheel_speed;
    public Image valve_wheel;
    public InputField unit_VFR;
    // Start is called before the first frame update
    void Start()
    {
        if (Address == null)
        {
            Address = this;
            this.gameObject.SetActive(false);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        refreshGUI();
    }

    public void openInputGUI(InletController inlet)
    {
        if (inlet != null)
        {
            this.gameObject.SetActive(true);
            current_inlet = inlet;
            container = inlet;
            unit_name.text = ("unit name = " + inlet.container_name);
        }
        else
        {
            this.gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// The change is per second of holding: with speed 0.5 the valve goes from shut to fully open
    /// in 2 seconds, while the wheel turns 100 × wheel_speed degrees per second.
    /// </summary>
    public void plusAmount()
    {
        // Nothing moves unless the left button is down and the valve is not already fully open.
        if (Input.GetMouseButton(0) && current_inlet != null &&
            current_inlet.valve_ratio < 1)
        {
            valve_wheel.transform.Rotate(Vector3.forward*100f*wheel_speed*Time.deltaTime);
            current_inlet.valve_ratio += speed * Time.deltaTime;
            current_inlet.valve_ratio = Mathf.Clamp(
                current_inlet.valve_ratio, 0, 1);
        }
    }
    public void minusAmount()
    {
        if (Input.GetMouseButton(0) && current_inlet != null &&
            current_inlet.valve_ratio>0) 
        {
            valve_wheel.transform.Rotate(Vector3.back * 100f * wheel_speed * Time.deltaTime);
            current_inlet.valve_ratio -= speed * Time.deltaTime;
            current_inlet.valve_ratio = Mathf.Clamp(
                current_inlet.valve_ratio, 0, 1);
        }
    }
    /// <summary>
    /// Uses the same conversion as calcVolumeFlowRate, but reads the inlet's getMassFlowRate array
    /// instead of curr_flow_rate: kg/s over kg/m3, summed, times 1000 for L/s.
    /// </summary>
    public float calcInletVolumeFlowRate()
    {
        float[] massFlowRate = current_inlet.getMassFlowRate();
        float volumnFlowRate=0;
        for(int i = 0; i < GameController.Address.chemical_table.chemical_list.Length; i++ )
        {
            volumnFlowRate += massFlowRate[i]/
                GameController.Address.chemical_table.density_list[i];
        }
        volumnFlowRate *= 1000;
        return volumnFlowRate;
    }
    protected void refreshGUI()
    {
        if (getRefreshTime() <= 0)
        {
            if (current_inlet != null)
            {
                unit_VFR.text = ("Volume Flow Rate = "
                    + calcInletVolumeFlowRate().ToString("0.00") + " L/s");
            }
            else
            {
                unit_VFR.text=("error");
            }
            // This panel sets no fill ratio, only flow rate and temperature.
            setTemperature(current_inlet);
            setRefreshTime(max_refresh_time);
        }
        else
        {
            setRefreshTime(getRefreshTime() - Time.deltaTime);
        }
    }
}
