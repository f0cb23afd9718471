/*
 * Runs the reactions in reaction_table on the container's contents each frame, then passes
 * contents to output by the same fill-ratio rule a pipe uses. For each reaction it picks a rate
 * constant, either from Arrhenius with unit_temperature or a fixed value. It multiplies in each
 * reactant's molar concentration raised to its order, then changes every chemical's mass by its
 * stoichiometric number. At Start, rxn_check only logs reactions whose arrays do not match. Mass
 * changes start only after debugTimer has counted down.
 */
using UnityEngine;

public class ReactorController : Container
{

    public float reaction_speed;

    public GameObject output;

    public float mass_gradient;

    public Reaction[] reaction_table;



    float conc_volume;
    private float transfer_mass;


    float debugTimer = 0.05f;
    // Start is called before the first frame update
    void Start()
    {
        containerStart();

        rxn_check();
    }

    // Update is called once per frame
    void Update()
    {

        containerUpdate();
        
        reaction();
        fluidFlow();

        
    }

    public void rxn_check()
    {
      for(int i = 0; i < reaction_table.Length; i++)
        {
            // Both checks only log through Debug.Log. A mismatched reaction is still run by
            // reaction.
            if (reaction_table[i].stoichiometric_numbers.Length != reaction_table[i].reaction_orders.Length || reaction_table[i].reaction_orders.Length != reaction_table[i].is_associated_with_reaction.Length)
            {

                Debug.Log("reaction "+i+" length err.");
            }

            if (reaction_table[i].stoichiometric_numbers.Length != GameController.Address.chemical_table.chemical_list.Length)
            {
                Debug.Log("reaction " + i + "conflict with game controller.");
            }

        }
    }







    public void reaction()

    {
        for (int j = 0; j < reaction_table.Length; j++)
        {
            if (reaction_table[j].is_using_thermal_simulation)
            {

                // This is k = A e^(-Ea/(R T)) with R = 8.3145. For example, Ea 8314.5 at T 300
                // gives A e^(-3.333), about 0.036 A.
                reaction_speed =    reaction_table[j].arrhenius_constant * Mathf.Pow(2.718282f, -reaction_table[j].activation_energy / (8.3145f * unit_temperature));
            }
            else
            {
                reaction_speed = reaction_table[j].kr_rate_constant;
            }


            // Flooring the volume at 1e-9 keeps the concentration division finite when the reactor
            // is empty.
            if (curr_volume < 0.000000001)
            {
                conc_volume = 0.000000001f;
            }
            else
            {
                conc_volume = curr_volume;
            }

            for (int i = 0; i < reaction_table[j].is_associated_with_reaction.Length; i++)
            {
                // Only associated species with a negative stoichiometric number (reactants) enter
                // the rate. Concentration is mass divided by mole weight divided by volume; for
                // example, mass 36 with mole weight 18 in volume 2 gives 1, raised to the reaction
                // order.
                if (reaction_table[j].is_associated_with_reaction[i] == true && reaction_table[j].stoichiometric_numbers[i] < 0)
                {
                    reaction_speed = reaction_speed * Mathf.Pow(mass_list[i] / GameController.Address.chemical_table.mole_weight[i] / conc_volume, reaction_table[j].reaction_orders[i]);
                }
            }
            if (debugTimer < 0)
            {
                for (int i = 0; i < mass_list.Length; i++)
                {
                    // Rate times volume and Time.deltaTime gives the moles changed this frame, so the
                    // change per second does not depend on frame rate.
                    mass_list[i] = mass_list[i] + reaction_speed * conc_volume * reaction_table[j].stoichiometric_numbers[i] * GameController.Address.chemical_table.mole_weight[i] * Time.deltaTime;
                }
            }

        }
        // debugTimer only decreases while it is positive, and the mass updates above run only once
        // it is below zero.
        if (debugTimer > 0)
        {
            debugTimer -= Time.deltaTime;
        }

    }

    public void fluidFlow()
    {
        if (output.GetComponent<Container>() != null)
        {
            // Uses the same gradient and capped transfer as PipeController.fluidFlow. It runs
            // after reaction, so it moves the products of this frame.
            mass_gradient = curr_volume / volume_max - output.GetComponent<Container>().curr_volume / output.GetComponent<Container>().volume_max;
            for (int i = 0; i < GameController.Address.chemical_table.chemical_list.Length; i++)
            {
                if (mass_gradient > 0)
                {
                    transfer_mass = mass_list[i] * mass_gradient * GameController.Address.flowSpeed * Time.deltaTime;
                    if (mass_list[i] - transfer_mass <= 0)
                    {
                        transfer_mass = mass_list[i];
                    }
                    transfetMassWithHeat(output.GetComponent<Container>(), i, transfer_mass);
                    mass_list[i] -= transfer_mass;
                }
            }

        }
    }
}
