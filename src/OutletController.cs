/*
 * Acts as a sink. Each frame it empties all mass that reached it, adds that mass to
 * outlet_accumulations, and records both this frame's composition and the composition of
 * everything collected so far. Start sizes every array from the chemical list. Update runs
 * fluidFlow before calcMassFraction, so the cumulative fractions already include this frame's
 * mass.
 */
using UnityEngine;

public class OutletController : Container
{
    float[] outflow;
    public float[] outlet_accumulations;
    public float[] outlet_mass_fraction;
    public float[] outlet_flux_mass_fraction;

    

    float total_flux_mass;
    float total_mass;
    void Start()
    {
        containerStart();
        outflow = new float[GameController.Address.chemical_table.chemical_list.Length];
        outlet_accumulations = new float[GameController.Address.chemical_table.chemical_list.Length];
        outlet_mass_fraction = new float[GameController.Address.chemical_table.chemical_list.Length];
        outlet_flux_mass_fraction = new float[GameController.Address.chemical_table.chemical_list.Length];

    }

    // Update is called once per frame
    void Update()
    {
        containerUpdate();
        fluidFlow();
        calcMassFraction();

    }

    public void fluidFlow(){
        if (outflow.Length > 0) {
            total_flux_mass = 0;
            for (int i = 0; i < outflow.Length; i++) {
                // The per-frame total is taken before any entry is cleared, so the fractions below
                // share one denominator.
                total_flux_mass += mass_list[i];
            }

            for (int i = 0; i < outflow.Length; i++){
                outflow[i] = mass_list[i];
                outlet_accumulations[i] += mass_list[i];
                // Fraction of this frame's outflow; zero when the outlet received nothing.
                outlet_flux_mass_fraction[i] = total_flux_mass > 0 ? mass_list[i] / total_flux_mass : 0;
                // Clearing mass_list removes the received mass, so each unit is counted once in
                // outlet_accumulations.
                mass_list[i] = 0;
                
            }
        }
        else{
            for (int i = 0; i < outflow.Length; i++) {
                outflow[i] = 0;
                outlet_flux_mass_fraction[i] = -1;
            }
        }
    }

    public void calcMassFraction() {
        total_mass = 0;
        for (int i = 0; i < outlet_accumulations.Length; i++) {
            total_mass += outlet_accumulations[i];
        }
        // While nothing has accumulated, the previous fractions stay unchanged and no division by
        // zero occurs. For example, accumulations of 3 and 1 give 0.75 and 0.25.
        if (total_mass > 0) {
            for (int i = 0; i < outlet_accumulations.Length; i++) {
                outlet_mass_fraction[i] = outlet_accumulations[i] / total_mass;
            }
        }
    }
    private void OnMouseDown()
    {
        OUTLET_GUI.Address.openOUTLET_GUI(this);
    }
}
