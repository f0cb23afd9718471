/*
 * Base component for a process unit that holds per-chemical masses. containerStart registers the
 * unit's ID in the static containerTable and sizes its arrays from the chemical table.
 * containerUpdate, called each frame by a subclass, recomputes volume, reports overflow and
 * applies wall heat exchange. transfetMassWithHeat moves one chemical's mass into another unit and
 * mixes their temperatures by heat capacity. Temperatures are in Kelvin, and totalHeat,
 * total_heat_capacity and total_mass are scratch values overwritten on each call.
 */
using UnityEngine;

public class Container : MonoBehaviour
{
    
    public int containerID;
    public string container_name;
    public string[] chemical_name;
    public float[] mass_list;
    public float volume_max;
    public float curr_volume;

    [Tooltip ("temperature in K")]
    public float unit_temperature = 298.15f;

    [Tooltip("flow rate in Kg/s")]
    public float[] curr_flow_rate;

    [Tooltip("outer wall temperature (assumed constant temperature on this wall)")]
    public float controll_temperature = -1f;

    [Tooltip("wall's uniform thickness in meter")]
    public float wall_thickness = 1f;

    [Tooltip("wall's thermal conductivity in W/(m*T), where W = joule per second")]
    public float wall_kappa = 10f;
    

    [Tooltip("interface area per unit mass m^2/kg")]
    public float specific_surface_area = 1f;

    [Tooltip("custom control heat trasnfer rate,don't touch it if it's not necessary")]
    protected float custom_control_temp = 1f;
    public bool is_controlling_temperature;
    public GameObject[] inputs;
    float totalHeat;
    float total_heat_capacity;
    float total_mass;
    
    [Tooltip("when is_controlling_temperature is active ,will calculate total heat transfered in joule.")]
    public float energy_transfered; //in joule
    
    [Tooltip("power of heat transfer in j/s.")]
    public float power;


    float heat_transfer_rate;

    //for ID tracking 
    public static bool[] containerTable;
    protected void containerStart()
    {
        IDRegistration();
        chemical_name = GameController.Address.chemical_table.chemical_list;
        if (mass_list.Length == 0)
        {
            mass_list = new float[GameController.Address.chemical_table.chemical_list.Length];
        }
        if (volume_max <= 0)
        {
            Debug.Log("illegal volumn_max on " + container_name);
            // Falling back to 1 keeps later curr_volume / volume_max ratios from dividing by zero.
            volume_max = 1;
        }
        curr_flow_rate = new float[GameController.Address.chemical_table.chemical_list.Length];

        if(specific_surface_area<=0)
        {
            specific_surface_area = 1f;
        }
        if(wall_thickness<=0)
        {
            wall_thickness = 1f;
        }
    }
    protected void containerUpdate()
    {
        // Volume is recomputed from the masses before the overflow check and before heat exchange,
        // which reads curr_volume.
        curr_volume = massArraySumToVolume(mass_list);
        if (curr_volume > volume_max)
        {
            exceedMaxVolume();
        }

        if (is_controlling_temperature)
        {
            temperatureControl(this);
        }
    }

    void IDRegistration()
    {
        // An ID past the end of the table gets its object destroyed at the end of the frame, and
        // the loop below finds no slot for it. A negative ID is neither registered nor destroyed.
        if (containerID >= containerTable.Length)
        {
            Debug.Log("container ID index exploded!");
            Object.Destroy(gameObject);
        }
        for (int i = 0; i < containerTable.Length; i++)
        {
            if (i == containerID)
            {
                if (!containerTable[i])
                {
                    containerTable[i] = true;
                }
                else
                {
                    // The first unit to claim an ID keeps it, and a later duplicate destroys its
                    // own object.
                    Debug.Log("Duplicated ID");
                    Object.Destroy(gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Gas volume uses moles × 8.3145 × temperature / pressure, and liquid volume uses mass /
    /// density. Example: 1 kg of gas at 0.029 kg/mol, 298.15 K and 101325 Pa gives about 0.84 m3,
    /// while 1000 kg at 1000 kg/m3 gives 1 m3.
    /// </summary>
    public float massArraySumToVolume(float[] massArray)
    {
        float calculatedVolume = 0;

        for (int i = 0; i < massArray.Length; i++)
        {
            if (GameController.Address.chemical_table.is_gas_ideal[i])
            {
                // beware dimension !!!
                calculatedVolume += massArray[i] / GameController.Address.chemical_table.mole_weight[i] *
                    8.3145f * unit_temperature / GameController.Address.global_pressure ;
            }
            else
            {
                calculatedVolume += massArray[i] /
                    GameController.Address.chemical_table.density_list[i];
            }
        }
        return calculatedVolume;
    }

    public void exceedMaxVolume()
    {
        Debug.Log("WOW " + container_name + " has exploded !");
    }

    public void fluidFlow()
    {
        Debug.Log("container fluid flow");
    }
    /// <summary>
    /// Mixes the moved mass into output by a heat-capacity-weighted average. The output's moles ×
    /// Cp × its temperature plus the incoming moles × Cp × this unit's temperature is divided by
    /// the combined heat capacity, and the shared /1000 cancels. Example: 1 kg at 300 K receiving 1
    /// kg of the same chemical at 350 K ends at 325 K. The mass is added after the temperature is
    /// set, and the flow rate becomes amount per frame time.
    /// </summary>
    public void transfetMassWithHeat(Container output, int mass_list_index, float amount)
    {
        totalHeat = 0f;
        for (int i = 0; i < output.mass_list.Length; i++)
        {
            totalHeat += output.mass_list[i] / GameController.Address.chemical_table.mole_weight[i] / 1000f
                * GameController.Address.chemical_table.Cp[i] * output.unit_temperature;
        }
        totalHeat += amount / GameController.Address.chemical_table.mole_weight[mass_list_index]
            * GameController.Address.chemical_table.Cp[mass_list_index] / 1000f * unit_temperature;

        total_heat_capacity = 0f;
        for (int i = 0; i < output.mass_list.Length; i++)
        {
            total_heat_capacity += output.mass_list[i] / GameController.Address.chemical_table.mole_weight[i] / 1000f
                * GameController.Address.chemical_table.Cp[i];
        }
        total_heat_capacity += amount / GameController.Address.chemical_table.mole_weight[mass_list_index]
             * GameController.Address.chemical_table.Cp[mass_list_index] / 1000f ;

        if (total_heat_capacity > 0)
        {
            output.unit_temperature = totalHeat / total_heat_capacity;
        }
        output.mass_list[mass_list_index] += amount;
        output.curr_flow_rate[mass_list_index] = amount / Time.deltaTime;
    }
    
    public void temperatureControl(Container control_container)
    {
        if (control_container.controll_temperature > 0 && this.is_controlling_temperature)
        {
            // in joule per second
            heat_transfer_rate = custom_control_temp * wall_kappa * specific_surface_area * (control_container.controll_temperature - control_container.unit_temperature) / wall_thickness;
            // The conduction rate through the wall, custom_control_temp × wall_kappa ×
            // specific_surface_area × temperature difference / wall_thickness, is bounded to
            // −1,000,000,000 to 100,000,000. Example: 1 × 10 × 1 × 20 K / 1 m gives 200.
            heat_transfer_rate = Mathf.Clamp(heat_transfer_rate, -10f * 100000000, 100000000);


            totalHeat = 0f;
            for (int i = 0; i < control_container.mass_list.Length; i++)
            {
                totalHeat += control_container.mass_list[i]/
                    GameController.Address.chemical_table.mole_weight[i] / 1000f
                    * GameController.Address.chemical_table.Cp[i] * control_container.unit_temperature;
            }

            total_mass = 0;
            for (int i = 0; i < control_container.mass_list.Length; i++)
            {
                total_mass += this.mass_list[i];
            }
            // The rate is applied per kg of this unit's total mass over the frame time, in the
            // same /1000 scale as the heat sum.
            totalHeat += total_mass * heat_transfer_rate / 1000f * Time.deltaTime;
            
            // power and energy_transfered change only while the unit holds something, so an empty
            // unit keeps its last power value.
            if(curr_volume>0)
            {
                power = Mathf.Abs(total_mass * heat_transfer_rate);
                energy_transfered += power * Time.deltaTime;
            }


            total_heat_capacity = 0f;
            for (int i = 0; i < control_container.mass_list.Length; i++)
            {
                total_heat_capacity += control_container.mass_list[i] /
                    GameController.Address.chemical_table.mole_weight[i] / 1000f
                    * GameController.Address.chemical_table.Cp[i];
            }
            if (total_heat_capacity > 0)
            {
                unit_temperature = totalHeat / total_heat_capacity ;
            }
            else
            {
                unit_temperature = controll_temperature;
            }

        }
        else
        {
            Debug.Log("illegal heat transfer condition");
        }
    }

    public float getCustomTempControl()
    {
        return custom_control_temp ;
    }
    public void setCustomTempControl(float value)
    {
        // Clamp01 keeps the factor in 0..1, the same range as a slider such as the cooler's water
        // valve.
        custom_control_temp = Mathf.Clamp01(value);
    }

}
