/*
 * Distillation tower unit. Each frame it runs the Container update, then computes a split fraction
 * for each chemical, then calls fluidFlow. Each fraction comes from a 0..1 curve, 0.5 × (1 +
 * erf(...)), evaluated at a speed derived from that chemical's vaporization energy.
 * outputDependOnMain chooses whether the curve value or its complement is stored. erf approximates
 * the error function by linear interpolation in two lookup tables.
 */
using UnityEngine;

//inherited from SapratorController
public class DistillationTowerController : SaperatorController
{
    // Start is called before the first frame update
    void Start()
    {
        containerStart();
        fraction_list = new float[GameController.Address.chemical_table.chemical_list.Length];
    }

    // Update is called once per frame
    void Update()
    {
        containerUpdate();
        calcSpaerateFraction();
        fluidFlow();
    }

    public void calcSpaerateFraction()
    {
        for(int i = 0; i < fraction_list.Length; i++)
        {
            //hard coded constant equation
            float VESC = Mathf.Pow(GameController.Address.chemical_table.vaporization_energy[i]/(GameController.Address.chemical_table.mole_weight[i]*1000f),0.5f);
            if (outputDependOnMain)
            {
                // With outputDependOnMain set, 1 minus the curve value is stored.
                fraction_list[i] = 1-MBDCDF(VESC, unit_temperature, GameController.Address.chemical_table.mole_weight[i]);
            }
            else
            {
                fraction_list[i] = MBDCDF(VESC, unit_temperature, GameController.Address.chemical_table.mole_weight[i]);
            }
        }
    }
    /// <summary>
    /// The result rises with velocity and passes 0.5 where velocity equals velAvg. Both velAvg and
    /// velVar grow with temperature and shrink with molar weight, which is converted here to g/mol.
    /// </summary>
    public float MBDCDF(float velocity, float temperature, float molarWeight_kg_mol)
    {
        float velAvg = 0, velVar;
        float gm_mol = molarWeight_kg_mol * 1000;

        velAvg = Mathf.Pow((66.516f * temperature) / (Mathf.PI * (gm_mol)), 0.5f);
        velVar = Mathf.Pow((8.3145f * temperature) / (gm_mol), 0.5f);
        // citation :::::: Estimation of Molecule Evaporation Rate And Wastege Delta(V)
        return (float)(0.5 * (1 + erf((velocity - velAvg) / velVar)));
    }

    // citation::::                The Enigmatic ERROR FUNCTION
    public static double[] errorFunctionTable_0_1 = new double[] { //index = x*20
        0, 0.056372, 0.1124629, 0.167996, 0.2227026, 0.2763264,
        0.3286268, 0.3793821, 0.4283924, 0.4754817, 0.5204999,
        0.5633234, 0.6038561, 0.6420293, 0.6778012, 0.7111556,
        0.742101, 0.7706681, 0.7969082, 0.8208908, 0.8427008 };
    /// <summary>
    /// Its first entry repeats the last entry of the 0-to-1 table so the two pieces join at x = 1,
    /// and its 26 entries reach x = 3.5.
    /// </summary>
    public static double[] errorFunctionTable_1 = new double[] { //index = 1 + x*10
        0.8427008, 0.8802051, 0.910314, 0.9340079, 0.9522851,
        0.9661051, 0.9763484, 0.9837905, 0.9890905, 0.9927904, 
        0.9953223, 0.9970205, 0.9981372, 0.9988568, 0.9993115,
        0.999593, 0.999764, 0.9998657, 0.999925, 0.9999589,
        0.9999779, 0.9999884, 0.999994, 0.9999969, 0.9999985,
        0.9999993};

    /// <summary>
    /// A negative x is flipped, looked up, and given its sign back. Zero gives 0, and anything at
    /// or above 3.5 gives 1.
    /// </summary>
    public double erf(float x)
    {
        double offset;
        double erfxResult = 0;
        bool isPositive;

        if (x >= 0)
        {
            isPositive = true;
        }
        else
        {
            isPositive = false;
            x = -x;
        }
        if(x>0)
        {
            if(x<1)
            {
                for (int i = 0; i < errorFunctionTable_0_1.Length; i++)
                {
                    // The first i with 20x < i places x between table points i − 1 and i. Example:
                    // x = 0.12 gives 20x = 2.4, so i = 3 and offset 0.02, giving 0.1124629 + 0.4 ×
                    // (0.167996 − 0.1124629) ≈ 0.13468.
                    if( 20*x < i)
                    {
                        offset = x - (i - 1) * 0.05f;
                        erfxResult = errorFunctionTable_0_1[i-1] + ((offset) / 0.05f )* (
                            errorFunctionTable_0_1[i] - errorFunctionTable_0_1[i - 1]);
                        break;
                    }
                }
            }
            else if(x<3.5)
            {
                for (int i = 0; i < errorFunctionTable_1.Length; i++)
                {
                    // An x of exactly 1 stops at i = 1 with offset 0 and returns the first entry.
                    if (x < (1 + i * 0.1))
                    {
                        offset = x - (1 + (i - 1) * 0.1f);
                        erfxResult = errorFunctionTable_1[i - 1] + ((offset) / 0.1f) * (
                            errorFunctionTable_1[i] - errorFunctionTable_1[i - 1]);
                        break;
                    }
                }
            }
            else
            {
                erfxResult = 1.0;
            }
            
        }
        else
        {
            erfxResult = 0;
        }
        if (isPositive)
            return erfxResult;
        else
            return -erfxResult;
    }
    private void OnMouseDown()
    {
        DistillationTower_GUI.Address.openDistillation_Tower_GUI(this);
    }

}
