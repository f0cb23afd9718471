/*
 * Splits its contents between two containers. For each chemical, the fraction_list share goes to
 * output_main and the remainder to output_sec. The rate is driven by the fill-ratio gradient
 * toward whichever output outputDependOnMain selects. Each Update runs setSpecificFractionRate
 * after fluidFlow, so a new volumeFraction first affects flow on the next frame. In the first
 * frame fraction_list is still all zeros, so only output_sec receives mass.
 */
using UnityEngine;

public class SaperatorController : Container
{
    public GameObject output_main;
    public GameObject output_sec;

    [Tooltip("if selected it will export product based on volume gradient between output_main and 'this'")]
    public bool outputDependOnMain = true;
    [Tooltip("volume fraction of main output")]
   public float volumeFraction =0.5f;
    [Tooltip("fraction of chemical to exit from output_main ,from 0 to 1.")]
    public float [] fraction_list;
    public float mass_gradient_main;
    public float mass_gradient_sec;
    float transfer_main;
    float transfer_sec;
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
        fluidFlow();
        setSpecificFractionRate();
    }

    public void fluidFlow() {
        // Both outputs must carry a Container, or nothing leaves this frame.
        if (output_main.GetComponent<Container>() != null&& output_sec.GetComponent<Container>() != null)
        {
            mass_gradient_main = curr_volume / volume_max - output_main.GetComponent<Container>().curr_volume / output_main.GetComponent<Container>().volume_max;
            mass_gradient_sec = curr_volume / volume_max - output_sec.GetComponent<Container>().curr_volume / output_sec.GetComponent<Container>().volume_max;

            for (int i = 0; i < GameController.Address.chemical_table.chemical_list.Length; i++)
            {
                //main output driven
                if (outputDependOnMain&& mass_gradient_main > 0)
                {
                   
                    // The main share is fraction_list[i] of the mass; e.g. 10 kg, fraction 0.7,
                    // gradient 0.2, flowSpeed 1 moves 1.4 kg a second.
                    transfer_main = mass_list[i] * fraction_list[i] * mass_gradient_main * GameController.Address.flowSpeed * Time.deltaTime;
                    // On overdraw the main transfer falls back to the whole main share of the
                    // chemical.
                    if (mass_list[i] - transfer_main <= 0)
                    {
                        transfer_main = mass_list[i]*fraction_list[i];
                    }
                    transfetMassWithHeat(output_main.GetComponent<Container>(), i, transfer_main);
                    mass_list[i] -= transfer_main;

                    // The secondary share is computed from the mass left after the main transfer.
                    // Continuing the example above, 8.6 remains and the secondary transfer is 8.6
                    // × 0.3 × 0.2 = 0.516 per second.
                    transfer_sec = mass_list[i] * (1-fraction_list[i]) * mass_gradient_main * GameController.Address.flowSpeed * Time.deltaTime;
                    if (mass_list[i] - transfer_sec <= 0)
                    {
                        transfer_sec = mass_list[i] * (1 - fraction_list[i]);
                    }
                    transfetMassWithHeat(output_sec.GetComponent<Container>(), i, transfer_sec);
                    mass_list[i] -= transfer_sec;

                }

                //sec output driven
                else if (mass_gradient_sec > 0&&!outputDependOnMain)
                {
                    // This mirrors the main-driven branch, with mass_gradient_sec as the driving
                    // gradient.
                    transfer_main = mass_list[i] * fraction_list[i] * mass_gradient_sec * GameController.Address.flowSpeed * Time.deltaTime;
                    if (mass_list[i] - transfer_main <= 0)
                    {
                        transfer_main = mass_list[i] * fraction_list[i];
                    }
                    transfetMassWithHeat(output_main.GetComponent<Container>(), i, transfer_main);
                    mass_list[i] -= transfer_main;
                    transfer_sec = mass_list[i] * (1 - fraction_list[i]) * mass_gradient_sec * GameController.Address.flowSpeed * Time.deltaTime;
                    if (mass_list[i] - transfer_sec <= 0)
                    {
                        transfer_sec = mass_list[i] * (1 - fraction_list[i]);
                    }
                    transfetMassWithHeat(output_sec.GetComponent<Container>(), i, transfer_sec);
                    mass_list[i] -= transfer_sec;

                }
            }

        }
    }

    float[] ones_1dim(int length)
    {
        // Builds a new array of the given length with every entry set to 1.
        float[] v=new float [length];
        for (int i = 0; i < length; i++)
        {
            v[i] = 1;
        }
        return v;
    }



    public void setVolumeFractionRate(float fraction)
    {
        // Clamping keeps the fraction in 0..1; for example, 1.4 becomes 1.
        volumeFraction = Mathf.Clamp01(fraction);
    }
    void setSpecificFractionRate()
    {

        for (int i = 0; i < fraction_list.Length; i++)
        {
            // Every chemical gets the same fraction, which overwrites any per-chemical values set
            // elsewhere.
            fraction_list[i] = Mathf.Clamp01(volumeFraction);

        }
    }
    private void OnMouseDown()
    {
        Saperator_GUI.Address.openSaperator_GUI(this);
    }

}
