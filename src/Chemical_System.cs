/*
 * Two editor-created asset types. BASIS holds the chemical table as parallel arrays indexed by
 * chemical position, plus starting money and global conditions. Reaction holds per-chemical
 * coefficients for one reaction.
 */
using UnityEngine;
//ScriptableObject
//this file is for chemical calculation

[CreateAssetMenu(fileName = "Basis", menuName = "ScriptableObjects/Basis", order = 2)]
public class BASIS : ScriptableObject
{
    /// <summary>
    /// Its length sets the number of chemicals. Containers size their per-chemical arrays from it
    /// and read the other arrays here at the same position, so each of those lists needs at least
    /// this many entries.
    /// </summary>
    [Tooltip("name of chemicals")]
    public string[] chemical_list;
    [Tooltip("density of chemicals in kg/m3")]
    public float[] density_list;
    [Tooltip("weight per mole of chemical in kg/mole")]            
    public float[] mole_weight;
    [Tooltip("determine if the chemical acts like ideal gas")]
    public bool[] is_gas_ideal;
    [Tooltip("constant isbaric heat capacity in J/(mol*k)")]
    public float[] Cp;
    [Tooltip("minimum energy to make molecule leave it's surface")]
    public float[] vaporization_energy;
    [Tooltip("not yet")]
    public float[] Kappa;
    [Tooltip("not yet")]
    public float[] Mu;

    [Tooltip("money in 1000* USD")]
    public float start_money = 10;

    /// <summary>
    /// 101325 Pa is one standard atmosphere.
    /// </summary>
    [Tooltip("global absolute pressure in pa or N/m^2")]
    public float global_pressure = 101325f;

    /// <summary>
    /// 298.15 K is 25 °C.
    /// </summary>
    [Tooltip("global Temperature in Kelvin")]
    public float global_temp = 298.15f;

}

[CreateAssetMenu(fileName = "Reaction", menuName = "ScriptableObjects/Reaction", order = 1)]
public class Reaction :ScriptableObject
{
    
    public float kr_rate_constant; // rate controller

    [Tooltip("switch arrhenius equation calculation")]
    public bool is_using_thermal_simulation;
    public float arrhenius_constant;
    [Tooltip("activation energy in Joule")]
    public float activation_energy; //in joule
    [Tooltip("negative number for reactant , positive number for product ")]
    public float[] stoichiometric_numbers;
    public float[] reaction_orders;
    public bool[] is_associated_with_reaction;

}
