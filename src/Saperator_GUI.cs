/*
 * Singleton panel for a separator. Opening it binds a SaperatorController, shows its primary and
 * secondary output names and loads its volumeFraction into the main_fraction_gui slider. Slider
 * changes go back through setVolumeFractionRate, and each refresh shows temperature and fill
 * ratio.
 */
using UnityEngine;
using UnityEngine.UI;

public class Saperator_GUI : BASE_GUI
{
    public static Saperator_GUI Address;

    public SaperatorController current_sap;
    public Scrollbar main_fraction_gui;
    public InputField output_main_name_gui;
    public InputField output_sec_name_gui;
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

    public void openSaperator_GUI(SaperatorController sap)
    {
        if (sap != null)
        {
            this.gameObject.SetActive(true);
            current_sap = sap;
            container = sap;
            unit_name.text = ("unit name = " + sap.container_name);
            // Both outputs must be assigned, because their Container names are read directly.
            output_main_name_gui.text = ("Priamry output unit name : " + sap.output_main.GetComponent<Container>().container_name);
            output_sec_name_gui.text = ("Secondary output unit name : " + sap.output_sec.GetComponent<Container>().container_name);
            // Clamping fits the slider's 0..1 range even if the separator holds a value outside
            // it.
            main_fraction_gui.value = Mathf.Clamp01(current_sap.volumeFraction);


        } else
        {
            this.gameObject.SetActive(false);
        }

    }

    protected void refreshGUI()
    {
        if (getRefreshTime() <= 0)
        {
            setTemperature(current_sap);
            setRefreshTime(max_refresh_time);
            setVolumeFillRatio(current_sap.curr_volume / current_sap.volume_max);
        }
        else
        {
            setRefreshTime(getRefreshTime() - Time.deltaTime);
        }
    }


    /// <summary>
    /// Passes the slider's 0..1 value to the separator without further scaling.
    /// </summary>
    public void onVolumeFractionChange()
    {
        current_sap.setVolumeFractionRate(main_fraction_gui.value);
    }
}
