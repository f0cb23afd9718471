/*
 * Singleton panel for a distillation tower. openDistillation_Tower_GUI binds the tower, shows its
 * two outputs' names and opens the attached temperature-control panel. Each refresh shows
 * temperature, fill ratio, heating power and the per-chemical fractions from the tower's
 * fraction_list.
 */
using UnityEngine;
using UnityEngine.UI;

public class DistillationTower_GUI : BASE_GUI
{
    public static DistillationTower_GUI Address;

    public DistillationTowerController current_dist;
    public GameObject temp_control_gui;

    public InputField output_main_name_gui;
    public InputField output_sec_name_gui;
    public InputField power_in_kj_s;
    public Text main_output_mass_fraction;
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

    public void openDistillation_Tower_GUI(DistillationTowerController dist)
    {
        if (dist != null)
        {
            this.gameObject.SetActive(true);
            current_dist = dist;
            container = dist;
            unit_name.text = ("unit name = " + dist.container_name);
            output_main_name_gui.text = ("Priamry output unit name : "
                + dist.output_main.GetComponent<Container>().container_name);
            output_sec_name_gui.text = ("Secondary output unit name : "
                + dist.output_sec.GetComponent<Container>().container_name);


        } else
        {
            this.gameObject.SetActive(false);
        }
        // The temperature-control panel is opened whether or not a tower was given.
        if(temp_control_gui!=null)
        {
            temp_control_gui.GetComponent<TempControl_GUI>().openTempControl();
        }
    }

    protected void refreshGUI()
    {
        if (getRefreshTime() <= 0)
        {
            setTemperature(current_dist);
            setRefreshTime(max_refresh_time);
            setVolumeFillRatio(current_dist.curr_volume / current_dist.volume_max);
            refreshMassFraction();
            // power is in J/s, so dividing by 1000 shows kJ/s; for example, 250000 appears as
            // 250.0.
            power_in_kj_s.text = "Power : "+ (current_dist.power / 1000f).ToString("0.0")+" Kj/s";
        }
        else
        {
            setRefreshTime(getRefreshTime() - Time.deltaTime);
        }
    }

    void refreshMassFraction()
    {
        string str = "Distillation Efficiency : ";
        for (int i = 0 ; i < GameController.Address.chemical_table.chemical_list.Length; i++)
        {
            str += (GameController.Address.chemical_table.chemical_list[i] + " : " + (current_dist.fraction_list[i]*100).ToString("0.0") + "%" + " ;");
        }
        // Entries are joined with ';', which becomes a line break. With fractions 0.9 and 0.1 the
        // text reads "Distillation Efficiency : A : 90.0% " then "B : 10.0% " on the next line.
        main_output_mass_fraction.text = str.Replace(';', '\n');
    }
}
