/*
 * Moves each chemical from this container to output at a rate set by how much fuller, relative to
 * its capacity, this container is than output. When output is as full or fuller, nothing flows.
 */
using UnityEngine;

public class PipeController : Container
{

    public Container output;
    protected float mass_gradient;
    protected float transfer_mass;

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
    }

    public void fluidFlow()
    {
        if (output != null)
        {
            // The gradient is the difference of fill ratios. For example, 0.8 here and 0.5 in
            // output gives 0.3.
            mass_gradient = curr_volume / volume_max - output.GetComponent<Container>().curr_volume / output.GetComponent<Container>().volume_max;
            for (int i = 0; i < GameController.Address.chemical_table.chemical_list.Length; i++)
            {
                if (mass_gradient > 0)
                {
                    // e.g. 10 kg, gradient 0.3, flowSpeed 0.5 moves 1.5 kg a second.
                    transfer_mass = mass_list[i] * mass_gradient * GameController.Address.flowSpeed * Time.deltaTime;
                    // Capping the transfer at the remaining mass keeps mass_list from going
                    // negative when a long frame would overdraw it.
                    if (mass_list[i]- transfer_mass <=0)
                    {
                        transfer_mass = mass_list[i];
                    }
                    transfetMassWithHeat(output.GetComponent<Container>(), i, transfer_mass);
                    mass_list[i] -=transfer_mass;
                }
            }

        }
    }


    private void OnMouseDown()
    {
        Pipe_GUI.Address.openPipeGUI(this);
    }
}
