/*
 * Singleton panel for an outlet unit. Opening it binds an OutletController. Each refresh shows
 * temperature and fill ratio, the total mass the outlet has accumulated across all chemicals, and
 * each chemical's percentage of its outgoing flux.
 */
using UnityEngine;
using UnityEngine.UI;

public class OUTLET_GUI : BASE_GUI
{
    public static OUTLET_GUI Address;
    public OutletController current_outlet;
    public InputField total_mass_accumulation_gui;
    public Text flux_mass_fraction_gui;
    /// <summary>
    /// m and str are scratch values rebuilt on every refresh.
    /// </summary>
    float m;
    string str;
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

    public void openOUTLET_GUI(OutletController outlet)
    {
        if (outlet != null)
        {
            this.gameObject.SetActive(true);
            current_outlet = outlet;
            container = outlet;
            unit_name.text = ("unit name = " + outlet.container_name);
        }
        else
        {
            this.gameObject.SetActive(false);
        }

    }

    protected void refreshGUI()
    {
        if (getRefreshTime() <= 0)
        {
            setTemperature(current_outlet);
            setRefreshTime(max_refresh_time);
            setVolumeFillRatio(current_outlet.curr_volume / current_outlet.volume_max);
            calcTotalMassAccumulation();
            calcFluxMassFraction();
        }
        else
        {
            setRefreshTime(getRefreshTime() - Time.deltaTime);
        }
    }

    void calcTotalMassAccumulation()
    {
        if (total_mass_accumulation_gui!=null)
        {
            m = 0;
            for(int i = 0; i < GameController.Address.chemical_table.chemical_list.Length; i++)
            {
                m += current_outlet.outlet_accumulations[i];
            }
            // Dividing by 1000 shows tons, and the "0.0##" format turns a total of 2500 into "2.5"
            // and 1250 into "1.25".
            m /= 1000f;
            total_mass_accumulation_gui.text = "Total Exported Mass : "+m.ToString("0.0##")+" tons";
        }
    }
    void calcFluxMassFraction()
    {
        // Each optional text widget is filled only when assigned, so a panel without one still
        // refreshes.
        if (flux_mass_fraction_gui != null)
        {
            str = "mass fraction : \n";
            for (int i = 0; i < GameController.Address.chemical_table.chemical_list.Length; i++)
            {
                str += GameController.Address.chemical_table.chemical_list[i] + " : " +
                    (current_outlet.outlet_flux_mass_fraction[i] * 100f).ToString("0.0") + "\n";
            }
            flux_mass_fraction_gui.text = str;
        }
    }
}
