using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void reactionChangesEachMassByItsStoichiometricNumber()
    {
        Plant plant = JobTests.started();
        ReactorController reactor = (ReactorController)plant.units["Reactor"];
        plant.controller.chemical_table.mole_weight = new float[] { 0.02f, 0.04f, 0.03f };
        Reaction dimerisation = ScriptableObject.CreateInstance<Reaction>();
        dimerisation.kr_rate_constant = 0.01f;
        dimerisation.stoichiometric_numbers = new float[] { -2, 1, 0 };
        dimerisation.reaction_orders = new float[] { 0, 0, 0 };
        dimerisation.is_associated_with_reaction = new bool[] { true, true, true };
        reactor.reaction_table = new Reaction[] { dimerisation };
        plant.frames(5);
        reactor.mass_list = new float[] { 10f, 0f, 5f };

        reactor.reaction();

        Assert.Equal(10f - 2 * 0.01f * 0.02f, reactor.mass_list[0], 5);
        Assert.Equal(15f, reactor.mass_list[0] + reactor.mass_list[1] + reactor.mass_list[2], 5);
        Assert.Equal(5f, reactor.mass_list[2]);
    }
}
