/*
 * Status bar that advances a minutes-and-seconds play clock each frame. It also rewrites the
 * money, global pressure, global temperature (in Celsius) and elapsed-time fields from
 * GameController. Leave quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformationBar : MonoBehaviour
{
    //global stats
    public InputField money_gui;
    public InputField pressure_gui;
    public InputField temperature_gui;
    public InputField time_gui;
    public float time_sec=0;
    public int time_min=0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timeCalc();
        refreshGUI();
    }

    void timeCalc()
    {
        time_sec += Time.deltaTime;
        if (time_sec >= 60)
        {
            // Reaching 60 resets the seconds to 0, dropping any overshoot past 60 in that frame.
            time_sec = 0;
            time_min++;
        }
    }

    void refreshGUI()
    {
        money_gui.text = "current fund = " + GameController.Address.curr_money + "USD";
        pressure_gui.text = "current pressure = " + 
            GameController.Address.global_pressure.ToString("0.0")+ "pa";
        temperature_gui.text = "current Temperature = "+
            (GameController.Address.global_temperature-273.15f).ToString("0.0")+" C";
        // The "#" format rounds to whole seconds and prints nothing for values below 0.5.
        time_gui.text = "continue time :"+time_min+" min "+time_sec.ToString("#")+" sec";
    }
    public void Leave()
    {
        Application.Quit();
    }
}
