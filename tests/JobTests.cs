using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The game's scripts share static state (each panel's Address, the container table), so the tests
// run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job of the game, through the sample plant and the player's actions.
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

    /// <summary>
    /// What Debug.Log printed while the action ran.
    /// </summary>
    public static string logOf(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    static string format(string text, params object[] values)
    {
        return string.Format(CultureInfo.InvariantCulture, text, values);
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
        Assert.StartsWith("current fund = 10USD | current pressure = " + controller.global_pressure.ToString("0.0")
            + "pa | current Temperature = " + (controller.global_temperature - 273.15f).ToString("0.0")
            + " C | continue time :0 min 2 sec\n", screen);
    }

    [Fact]
    public void ambientDriftEveryChangeTime()
    {
        UnityEngine.Random.InitState(1);
        Plant plant = new Plant();
        plant.load();
        plant.act("run 1");
        float pressure = plant.controller.global_pressure;
        float temperature = plant.controller.global_temperature;
        Assert.NotEqual(101325f, pressure);
        Assert.NotEqual(298.15f, temperature);

        plant.act("run 299");
        Assert.Equal(pressure, plant.controller.global_pressure);
        Assert.Equal(temperature, plant.controller.global_temperature);

        plant.act("run 5");
        Assert.NotEqual(pressure, plant.controller.global_pressure);
        Assert.NotEqual(temperature, plant.controller.global_temperature);
    }

    [Fact]
    public void leaveQuitsTheGame()
    {
        Console.SetIn(new StringReader("quit\nclick Inlet\n"));

        string output = logOf(Plant.Main);

        Assert.True(Application.isQuitting);
        Assert.DoesNotContain("[InletPanel", output);
    }

    [Fact]
    public void unitSetUpAndVolume()
    {
        Plant plant = started();
        foreach (Container unit in plant.units.Values)
        {
            Assert.True(Container.containerTable[unit.containerID]);
            Assert.Equal(3, unit.mass_list.Length);
            Assert.Equal(3, unit.curr_flow_rate.Length);
        }
        ((InletController)plant.units["Inlet"]).valve_ratio = 0;
        Container pipe = plant.units["Pipe"];
        pipe.mass_list = new float[] { 0.882f, 0.997f, 0f };
        pipe.volume_max = 0.0015f;

        string log = logOf(() => plant.frames(1));

        Assert.Equal(0.002f, pipe.curr_volume, 6);
        Assert.Contains("WOW Pipe has exploded !", log);
        plant.controller.chemical_table.is_gas_ideal[0] = true;
        plant.controller.chemical_table.mole_weight[0] = 0.029f;
        plant.controller.global_pressure = 101325f;
        pipe.unit_temperature = 298.15f;
        Assert.Equal(0.8436f, pipe.massArraySumToVolume(new float[] { 1f, 0f, 0f }), 4);
    }

    [Fact]
    public void inletFeedsAtValveRatio()
    {
        Plant plant = started();
        InletController inlet = (InletController)plant.units["Inlet"];
        Container pipe = plant.units["Pipe"];

        plant.act("run 59");

        Assert.Equal(new float[] { 0.3f, 0.15f, 0f }, inlet.getMassFlowRate());
        Assert.Equal(0.3f, inlet.totalConsumption[0], 4);
        Assert.Equal(0.15f, inlet.totalConsumption[1], 4);
        Assert.Equal(0f, inlet.totalConsumption[2]);
        Assert.Equal(0.3f, pipe.curr_flow_rate[0], 4);
        Assert.Equal(353.15f, pipe.unit_temperature, 2);
    }

    [Fact]
    public void inletPanelValveWheel()
    {
        Plant plant = started();
        InletController inlet = (InletController)plant.units["Inlet"];

        string screen = plant.act("click Inlet");
        Assert.Contains("[InletPanel at (100, 300)] thermometer 108.0 deg, level 1.00, valve wheel 0.0 deg\n"
            + "  Volume Flow Rate = 0.49 L/s\n  unit name = Inlet\n  unit temperature = 80.0 Celsius\n", screen);

        screen = plant.act("open 30");
        Assert.Equal(0.75f, inlet.valve_ratio, 4);
        Assert.Contains("valve wheel 50.0 deg", screen);

        screen = plant.act("shut 60");
        Assert.Equal(0.25f, inlet.valve_ratio, 4);
        Assert.Contains("valve wheel 310.0 deg", screen);
    }

    [Fact]
    public void pipeFlowsByGradientAndPanelShowsIt()
    {
        Plant plant = started();
        PipeController pipe = (PipeController)plant.units["Pipe"];
        Container reactor = plant.units["Reactor"];

        string screen = plant.act("click Pipe");

        Assert.Contains("  Volume Flow Rate = 0.49 L/s\n  Output Unit Name : Reactor\n  Unit Name : Pipe\n"
            + "  unit temperature = 80.0 Celsius\n", screen);
        PlayerLoop.runFrame(0.5f);
        pipe.mass_list = new float[] { 1f, 0f, 0f };
        pipe.curr_volume = 0.005f;
        reactor.mass_list = new float[] { 0f, 0f, 0f };
        reactor.curr_volume = 0.005f;
        reactor.unit_temperature = 298.15f;
        pipe.fluidFlow();
        // Gradient 0.5 - 0.1 at flowSpeed 0.5 a second, for half a second.
        Assert.Equal(0.9f, pipe.mass_list[0], 5);
        Assert.Equal(0.1f, reactor.mass_list[0], 5);
        Assert.Equal(pipe.unit_temperature, reactor.unit_temperature, 3);
    }

    [Fact]
    public void reactorMakesProductAndPassesItOn()
    {
        Plant plant = started();
        InletController inlet = (InletController)plant.units["Inlet"];

        plant.act("run 600");

        Assert.True(plant.units["Reactor"].mass_list[2] > 0.1f);
        Assert.True(plant.units["Cooler"].mass_list[2] > 0.01f);
        float fed = inlet.totalConsumption[0] + inlet.totalConsumption[1];
        float held = 0;
        foreach (Container unit in plant.units.Values)
        {
            for (int i = 0; i < 3; i++)
            {
                held += unit.mass_list[i] + (unit is OutletController outlet ? outlet.outlet_accumulations[i] : 0);
            }
        }
        Assert.Equal(fed, held, 2);

        // Half full into an empty cooler at flowSpeed 0.5 a second, for half a second.
        ReactorController reactor = (ReactorController)plant.units["Reactor"];
        PlayerLoop.runFrame(0.5f);
        reactor.mass_list = new float[] { 0f, 0f, 1f };
        reactor.curr_volume = 0.025f;
        plant.units["Cooler"].curr_volume = 0f;
        reactor.fluidFlow();
        Assert.Equal(0.875f, reactor.mass_list[2], 5);
    }

    [Fact]
    public void waterCoolerAndItsPanel()
    {
        Plant plant = started();
        WaterCoolerController cooler = (WaterCoolerController)plant.units["Cooler"];
        plant.act("run 30");
        Assert.Equal(plant.controller.global_temperature, cooler.controll_temperature);

        string screen = plant.act("click Cooler");
        Assert.Contains("  Output Unit Name : \n  Separator\n  Unit Name : Cooler\n  unit temperature = "
            + (cooler.unit_temperature - 273.15f).ToString("0.0") + " Celsius\n", screen);
        Assert.Contains("  Volume Flow Rate = ", screen);
        Assert.Contains(format("level {0:0.00}", cooler.curr_volume / cooler.volume_max), screen);

        plant.act("water 0.2");
        Assert.Equal(0.2f, cooler.getCustomTempControl());
        plant.act("water 1.5");
        Assert.Equal(1f, cooler.getCustomTempControl());
        plant.act("water -0.5");
        Assert.Equal(0f, cooler.getCustomTempControl());
    }

    [Fact]
    public void separatorAndItsPanel()
    {
        Plant plant = started();
        SaperatorController separator = (SaperatorController)plant.units["Separator"];
        plant.act("run 60");

        string screen = plant.act("click Separator");
        Assert.Contains("  Priamry output unit name : Tower\n  Secondary output unit name : Drain\n  unit name = Separator\n"
            + "  unit temperature = " + (separator.unit_temperature - 273.15f).ToString("0.0") + " Celsius\n", screen);
        Assert.Contains(format("level {0:0.00}", separator.curr_volume / separator.volume_max), screen);

        plant.act("split 0.8");
        Assert.Equal(new float[] { 0.8f, 0.8f, 0.8f }, separator.fraction_list);
        plant.act("split 1.5");
        Assert.Equal(1f, separator.volumeFraction);
    }

    [Fact]
    public void distillationTowerAndItsPanel()
    {
        Plant plant = started();
        DistillationTowerController tower = (DistillationTowerController)plant.units["Tower"];
        plant.act("run 600");

        string screen = plant.act("click Tower");

        Assert.Contains("  Priamry output unit name : Vapour\n  Secondary output unit name : Residue\n  Power : "
            + (tower.power / 1000f).ToString("0.0") + " Kj/s\n  Distillation Efficiency : EthyleneOxide : "
            + (tower.fraction_list[0] * 100).ToString("0.0") + "% \n  Water : "
            + (tower.fraction_list[1] * 100).ToString("0.0") + "% \n", screen);
        tower.unit_temperature = 298.15f;
        tower.calcSpaerateFraction();
        Assert.Equal(0.011398f, tower.fraction_list[0], 4);
    }

    [Fact]
    public void towerTemperatureControl()
    {
        Plant plant = started();
        DistillationTowerController tower = (DistillationTowerController)plant.units["Tower"];
        plant.act("run 600");
        plant.act("click Tower");
        Assert.False(plant.temp_control.scrollbar.interactable);

        plant.act("control on");
        Assert.True(tower.is_controlling_temperature);
        Assert.True(plant.temp_control.scrollbar.interactable);
        plant.act("setpoint 0.75");
        Assert.Equal(423.15f, tower.controll_temperature, 2);
        float before = tower.unit_temperature;
        plant.act("run 60");
        Assert.True(tower.unit_temperature > before);
        Assert.True(tower.power > 0);
        Assert.True(tower.energy_transfered > 0);

        plant.act("control off");
        Assert.False(tower.is_controlling_temperature);
    }

    [Fact]
    public void outletExportsAndItsPanel()
    {
        Plant plant = started();
        OutletController drain = (OutletController)plant.units["Drain"];
        Assert.Contains("  EthyleneOxide : 0.0\n", plant.act("click Drain"));
        plant.act("run 3600");

        string screen = plant.act("click Drain");

        Assert.Equal(new float[] { 0f, 0f, 0f }, drain.mass_list);
        float total = drain.outlet_accumulations[0] + drain.outlet_accumulations[1] + drain.outlet_accumulations[2];
        Assert.True(total > 0.5f);
        Assert.Contains("  Total Exported Mass : " + (total / 1000f).ToString("0.0##") + " tons\n  mass fraction : \n"
            + "  EthyleneOxide : " + (drain.outlet_flux_mass_fraction[0] * 100f).ToString("0.0") + "\n", screen);
    }

    [Fact]
    public void gaugesFollowTheUnit()
    {
        Plant plant = started();
        Container pipe = plant.units["Pipe"];
        plant.act("run 120");

        string screen = plant.act("click Pipe");

        Assert.Contains(format("[PipePanel at (300, 300)] thermometer {0:0.0} deg, level {1:0.00}\n",
            180f - 0.9f * (pipe.unit_temperature - 273.15f), pipe.curr_volume / pipe.volume_max), screen);
        Assert.DoesNotContain("level 0.00", screen);
    }

    [Fact]
    public void panelDragAndExit()
    {
        Plant plant = started();
        plant.act("click Pipe");

        Assert.Contains("[PipePanel at (400, 350)]", plant.act("drag 100 50"));
        Assert.Contains("[PipePanel at (450, 380)]", plant.act("drag 150 80"));
        Assert.DoesNotContain("[PipePanel", plant.act("exit"));
    }

    [Fact]
    public void eventTestButtonLogs()
    {
        Plant plant = started();

        Assert.Contains("you triggered me", logOf(() => plant.act("test")));
    }
}
