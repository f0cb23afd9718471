/*
 * Shared base for the unit info panels. Each subclass keeps the selected Container in container
 * and counts refresh_time down through getRefreshTime and setRefreshTime. On each refresh it fills
 * its widgets through setTemperature, setVolumeFillRatio or calcVolumeFlowRate. The drag pair
 * keeps the panel at a fixed offset from the cursor, and exitGUI hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BASE_GUI : MonoBehaviour
{
    public Container container;
    public Button exit_gui;
    public InputField unit_name;

    public float max_refresh_time = 0.1f;
    /// <summary>
    /// Countdown in seconds to the next panel refresh. It starts at 0, so a subclass refreshes on
    /// its first Update and then waits max_refresh_time.
    /// </summary>
    float refresh_time ;
    public InputField temperature_InputField;


    public GameObject temperature_gui;
    public GameObject water_level_meter_gui;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //if it's on sep/pipe/valve/
    Vector3 deviation;
    public void custom_Begin_Drag()
    {
        // Storing the panel-to-cursor offset at drag start lets custom_On_Drag move the panel
        // without snapping its centre onto the cursor.
        deviation =
            gameObject.GetComponent<RectTransform>().position -
            Input.mousePosition;
    }
    public void custom_On_Drag()
    {

        this.GetComponent<RectTransform>().position = Input.mousePosition+deviation;
    }
    public void exitGUI()
    {
        this.gameObject.SetActive(false);
    }
    protected void refreshGUI()
    {
        Debug.Log("BASE_GUI refresh GUI");
    }

    /// <summary>
    /// Sums each chemical's mass flow (kg/s) divided by its density (kg/m3) to get m3/s, then
    /// multiplies by 1000 for litres per second; for example, 2 kg/s of a chemical at 1000 kg/m3
    /// gives 2 L/s.
    /// </summary>
    public float calcVolumeFlowRate(Container c)
    {
        float volume_flow_rate = 0; 
        for (int i = 0; i < GameController.Address.chemical_table.chemical_list.Length; i++)
        {
            volume_flow_rate += c.curr_flow_rate[i] / GameController.Address.chemical_table.density_list[i];
        }
        volume_flow_rate*= 1000f;
        return volume_flow_rate;
    }
    public float getRefreshTime()
    {
        return refresh_time;
    }
    public void setRefreshTime(float setTime)
    {
        refresh_time = setTime;
    }

    protected void setTemperature(Container c)
    {
        if (temperature_gui != null && temperature_gui.GetComponent<ThermalMeter_GUI>() != null)
        {
            // unit_temperature is kept in Kelvin, and subtracting 273.15 shows Celsius, so 298.15
            // K appears as 25.0.
            temperature_gui.GetComponent<ThermalMeter_GUI>().setTemp(c.unit_temperature - 273.15f);
        }
        if (temperature_InputField != null)
        {
            temperature_InputField.text = ("unit temperature = " + (c.unit_temperature - 273.15f).ToString("0.0") + " Celsius");
        }
    }

    protected void setVolumeFillRatio(float ratio)
    {
        if (water_level_meter_gui != null && water_level_meter_gui.GetComponent<LiquidLevelMeter_GUI>() != null)
        {
            water_level_meter_gui.GetComponent<LiquidLevelMeter_GUI>().setFillRatio(ratio);
        }

    }
}
