/*
 * Links a toggle and a scrollbar to temperature control on the container held by gui. The
 * scrollbar's 0..1 position maps linearly onto min_temp_c..max_temp_c in Celsius, and the
 * container stores the result in Kelvin. openTempControl copies the container's state into the
 * widgets, and the two handlers write widget changes back.
 */
using UnityEngine;
using UnityEngine.UI;
public class TempControl_GUI : MonoBehaviour
{
    public Toggle is_controlling_temp_gui;
    public Scrollbar scrollbar;
    public BASE_GUI gui;

    public float min_temp_c;
    public float max_temp_c;

    public Text min_temp_gui;
    public Text max_temp_gui;

    // Start is called before the first frame update
    void Start()
    {
        min_temp_gui.text = min_temp_c.ToString("0.0") + " Celsius";
        max_temp_gui.text = max_temp_c.ToString("0.0") + " Celsius";
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void openTempControl()
    {
        if(gui.container!=null)
        {
            if (gui.container.is_controlling_temperature)
            {
                is_controlling_temp_gui.isOn = true;
            }
            else
            {
                is_controlling_temp_gui.isOn = false;
            }
            // Calling the toggle handler directly also sets the scrollbar's interactable state to
            // match the container.
            onControlTempToggleChange();
            if (is_controlling_temp_gui.isOn)
            {
                // This inverts setControlTemp by converting Kelvin to Celsius and then to 0..1.
                // For example, with a range of 0..100, 323.15 K gives 0.5.
                scrollbar.value = Mathf.Clamp01((gui.container.controll_temperature - min_temp_c - 273.15f) / (max_temp_c - min_temp_c));
            }
        }
    }
    public void onControlTempToggleChange()
    {
        if (is_controlling_temp_gui.isOn)
        {
            gui.container.is_controlling_temperature = true;
            scrollbar.interactable = true;
        }
        else
        {
            if(gui!=null && gui.container!=null)
            {
                gui.container.is_controlling_temperature = false;
                scrollbar.interactable = false;
            }

        }
    }

    public void setControlTemp()
    {
        if(is_controlling_temp_gui.isOn && gui!=null && gui.container!=null)
        {
            // For example, with a range of 20..80 and scrollbar value 0.25, the result is 35
            // Celsius, stored as 308.15 K.
            gui.container.controll_temperature=273.15f+ min_temp_c + scrollbar.value * (max_temp_c - min_temp_c);

        }
    }
}
