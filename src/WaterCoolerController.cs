using UnityEngine;

public class WaterCoolerController : PipeController
{

    // Start is called before the first frame update
    void Start()
    {
        containerStart();
    }

    // Update is called once per frame
    void Update()
    {
        containerUpdate();
        fluidFlow();

        // While controlling, the cooler's target follows the drifting ambient temperature every
        // frame.
        if (is_controlling_temperature)
        {
            controll_temperature = GameController.Address.global_temperature;
        }
    }

    private void OnMouseDown()
    {
        Cooler_GUI.Address.openCoolerGUI(this);
    }
}
