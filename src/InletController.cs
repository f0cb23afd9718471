/*
 * Feeds each chemical into the outlet's Container every frame at maximumMassFlowRates scaled by
 * valve_ratio, and adds up the mass fed so far in totalConsumption. Start sizes both arrays from
 * the chemical list, and that must happen before inlet runs.
 */
using UnityEngine;

public class InletController : Container
{
    float [] massFlowRates;
    public float[] maximumMassFlowRates;
    public float valve_ratio;
    public GameObject outlet;
    public float[] totalConsumption;

    void Start()
    {
        containerStart();
        massFlowRates = new float[GameController.Address.chemical_table.chemical_list.Length];
        totalConsumption = new float[GameController.Address.chemical_table.chemical_list.Length];

    }

    // Update is called once per frame
    void Update()
    {
        containerUpdate();
        inlet();
    }


    void inlet()
    {
       
        if (outlet.GetComponent<Container>() != null)
        {
            for (int i = 0; i < massFlowRates.Length; i++)
            {
                // For example, a maximum of 2 per second with valve_ratio 0.5 gives 1 per second,
                // and multiplying by Time.deltaTime gives this frame's mass.
                massFlowRates[i] = maximumMassFlowRates[i] * valve_ratio;
                transfetMassWithHeat(outlet.GetComponent<Container>(), i, massFlowRates[i] * Time.deltaTime);
                totalConsumption[i] += massFlowRates[i] * Time.deltaTime;
            }
        }
    }

    public void fluidFlow() {
        Debug.Log("inlet fluid flow");
    }

    public float[] getMassFlowRate()
    {
        // Returns a new array holding the current rates, so changing it does not touch
        // massFlowRates.
        float [] v=new float[GameController.Address.chemical_table.chemical_list.Length];
            for (int i=0;i< GameController.Address.chemical_table.chemical_list.Length; i++)
            {
            v[i] = massFlowRates[i];

            }
        return v;
    }

    private void OnMouseDown()
    {
        INLET_GUI.Address.openInputGUI(this);
    }
}
