using System.Globalization;
using UnityEngine;
using Xunit;

// The game's scripts share static state (each panel's Address, the container table), so the tests
// run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of JOBS.md, through the sample plant and the player's actions.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The sample plant after its first frame, as the start leaves it before the first action.
    /// </summary>
    public static Plant started()
    {
        Plant plant = new Plant();
        plant.load();
        plant.frames(1);
        return plant;
    }

    [Fact]
    public void startAndInfoBar()
    {
        Plant plant = new Plant();
        plant.load();
        Assert.Equal(10f, plant.controller.curr_money);
        Assert.Equal(101325f, plant.controller.global_pressure);
        Assert.Equal(298.15f, plant.controller.global_temperature);

        string screen = plant.act("run 100");

        GameController controller = plant.controller;
        Assert.StartsWith(string.Format(CultureInfo.InvariantCulture,
            "current fund = 10USD | current pressure = {0:0.0}pa | current Temperature = {1:0.0} C | continue time :0 min 2 sec\n",
            controller.global_pressure, controller.global_temperature - 273.15f), screen);
    }
}
