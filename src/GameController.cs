/*
 * Holds the shared simulation state that other components read through the static Address: money,
 * global pressure and temperature, flowSpeed and the chemical table. Awake keeps the first
 * instance and loads its starting values from chemical_table. Every changeTime seconds, Update
 * nudges pressure and temperature by random steps.
 */
using UnityEngine;

public class GameController : MonoBehaviour{
    [Tooltip("decide mass transfer rate of a mass gradient[f:0~1]")]
    public float flowSpeed;
    public static GameController Address;
    public BASIS chemical_table;


    public float  curr_money= -1;
    public float global_pressure=-1;
    public float global_temperature=-1;

    public float randomScale = 5f;
    public float standardDeviationP=5f;
    public float standardDeviationT=0.04f;
    public float changeTime=5f;
    float timer ;
    float rand;
    float rand2;
    void Awake()
    {
        // A second instance destroys its own GameObject, so Address keeps pointing at the first
        // one.
        if (Address != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Address = this;
            awakeInit();
        }
        
        Container.containerTable=new bool[100];

    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // timer starts at 0, so the first random change happens on the first frame.
        if (timer <= 0)
        {
            randomChangeT_P();
            timer = changeTime;
        }
        else
        {
            timer -= Time.deltaTime;
        }

    }

    void randomChangeT_P()
    {
        rand = (Random.value - 0.5f)*2;
        rand2 = (Random.value - 0.5f)*2;
        // The random term shrinks as pressure drifts from 101325 (its divisor is clamped to
        // 1..99999), while the second term always pulls pressure back toward 101325. For example,
        // at 111325 the pull is -0.0987 times |rand2| times randomScale.
        global_pressure +=  rand* randomScale* (standardDeviationP/Mathf.Clamp(Mathf.Abs(global_pressure-101325),1,99999)
            )+  Mathf.Abs(rand2*randomScale)*((101325-global_pressure)/101325);

        rand = (Random.value - 0.5f) * 2;
        rand2 = (Random.value - 0.5f) * 2;
        // This uses the same scheme as pressure, but around 298.15 and with standardDeviationT.
        global_temperature +=  rand* randomScale*(standardDeviationT / Mathf.Clamp(Mathf.Abs(global_temperature - 298.15f), 1, 99999)
            ) + Mathf.Abs(rand2 * randomScale) * ((298.15f - global_temperature) / 298.15f);
    }

    public void awakeInit()
    {
        curr_money = chemical_table.start_money;
        global_pressure = chemical_table.global_pressure;
        global_temperature = chemical_table.global_temp;

    }

}
