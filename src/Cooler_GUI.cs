/*
 * Panel for a water cooler unit. A single instance registers itself in Address and starts hidden,
 * and openCoolerGUI binds a cooler and shows it. Update refreshes flow, temperature and fill every
 * max_refresh_time seconds. The water_valve slider and the cooler's temperature-control factor are
 * kept in step in both directions.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cooler_GUI : BASE_GUI
{
    public static Cooler_GUI Address;

    public WaterCoolerController water_cooler;
    public InputField VFR_gui;
    
    public Scrollbar water_valve;

    public InputField output_name;
    // Start is called before the first frame update
    void Start()
    {
        if (Address == null)
        {
            Address = this;
            // The panel hides itself once registered, so it appears only when a unit is opened.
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

    public void openCoolerGUI(WaterCoolerController wc)
    {
        if (wc != null)
        {
            this.gameObject.SetActive(true);
            water_cooler = wc;
            container = wc;
            unit_name.text = ("Unit Name : " + wc.container_name);
            // Loading the cooler's current factor into the slider keeps the two in step, and
            // setCustomTempControl clamps anything sent back to 0..1.
            water_valve.value = water_cooler.getCustomTempControl();
            if (water_cooler.output != null)
            {
                output_name.text = ("Output Unit Name : \n" + water_cooler.output.container_name);
            } 
            else
            {
                output_name.text = ("Output Unit Name : \n");
            }
        }


    }

    protected void refreshGUI()
    {
        if (getRefreshTime() <= 0)
        {

            if (VFR_gui != null)
                VFR_gui.text = ("Volume Flow Rate = " + calcVolumeFlowRate(water_cooler).ToString("0.00") + " L/s");
            setTemperature(water_cooler);
            setRefreshTime(max_refresh_time);
            setVolumeFillRatio(water_cooler.curr_volume / water_cooler.volume_max);
        }
        else
        {
            setRefreshTime(getRefreshTime() - Time.deltaTime);
        }
    }

    public void onWaterValveValueChange()
    {
        water_cooler.setCustomTempControl(water_valve.value);
    }
}
