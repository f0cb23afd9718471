/*
 * Singleton panel for a pipe. openPipeGUI binds a PipeController and shows its own and its
 * output's names. Every max_refresh_time seconds the panel updates volume flow rate, temperature
 * and fill ratio from the pipe.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pipe_GUI : BASE_GUI
{
    public static Pipe_GUI Address;
    public PipeController pipe;

    public InputField VFR_gui;
    public InputField output_name;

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

    /// <summary>
    /// A null pipe leaves the panel as it was, neither shown nor rebound.
    /// </summary>
    public void openPipeGUI(PipeController p)
    {
        if (p != null)
        {
            this.gameObject.SetActive(true);
            pipe = p;
            container = p;
            unit_name.text = ("Unit Name : " + p.container_name);
            // A pipe with no output shows no output name.
            if (pipe.output != null)
            {
                output_name.text = ("Output Unit Name : " + pipe.output.container_name);
            }
            else
            {
                output_name.text = ("Output Unit Name : ");
            }
        }


    }

    protected void refreshGUI()
    {
        if (getRefreshTime() <= 0)
        {

            // The flow rate comes from the pipe's curr_flow_rate, which transfetMassWithHeat sets
            // on the receiving unit to the moved amount per frame time.
            if (VFR_gui != null)
                VFR_gui.text = ("Volume Flow Rate = " + calcVolumeFlowRate(pipe).ToString("0.00") + " L/s");
            setTemperature(pipe);
            setRefreshTime(max_refresh_time);
            setVolumeFillRatio(pipe.curr_volume / pipe.volume_max);
        }
        else
        {
            setRefreshTime(getRefreshTime() - Time.deltaTime);
        }
    }
}
