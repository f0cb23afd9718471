/*
 * These tests drive a Plant harness through frames, typed commands and direct method calls, and
 * check the numeric rules of containers, reactors, separators, the distillation tower, outlets,
 * global drift, the clock and the gauge widgets. Most tests start from JobTests.started(), fetch
 * units by name from plant.units, overwrite their state, call one method and compare the result to
 * a stated number of decimal places. JobTests.logOf captures the log text written during an
 * action, so tests can assert error messages. Every test builds its own plant.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void containerRejectsTakenOrOutOfRangeIdsAndBadVolumeMax()
    {
        Plant plant = JobTests.started();
        // The duplicate reuses ID 1 and the other takes ID 100; the test expects both to be
        // refused.
        PipeController duplicate = new GameObject("Duplicate").AddComponent<PipeController>();
        duplicate.containerID = 1;
        PipeController beyond = new GameObject("Beyond").AddComponent<PipeController>();
        beyond.containerID = 100;

        // The log is captured only over the first frame, so both error messages are expected
        // there.
        string log = JobTests.logOf(() => plant.frames(1));
        // Masses are set after the first frame; curr_volume must still be 0 after the second
        // frame, so the refused containers do not take part in the volume update.
        duplicate.mass_list[0] = 1f;
        beyond.mass_list[0] = 1f;
        plant.frames(1);

        Assert.Contains("Duplicated ID", log);
        Assert.Contains("container ID index exploded!", log);
        Assert.Equal(0f, duplicate.curr_volume);
        Assert.Equal(0f, beyond.curr_volume);
        Assert.Equal(1f, duplicate.volume_max);
    }

    [Fact]
    public void heatMixingAndWallTemperatureControl()
    {
        Plant plant = JobTests.started();
        Container pipe = plant.units["Pipe"];
        Container drain = plant.units["Drain"];
        // The drain holds 1 kg of component 1 at 300 K. Moving 1 kg of component 2 from the pipe
        // at 400 K should give 336.564 K. That is below the plain average of 350 K, so the mix
        // does not weight the two masses equally.
        drain.mass_list = new float[] { 0f, 1f, 0f };
        drain.unit_temperature = 300f;
        pipe.unit_temperature = 400f;
        pipe.transfetMassWithHeat(drain, 2, 1f);
        Assert.Equal(336.564f, drain.unit_temperature, 2);
        Assert.Equal(1f, drain.mass_list[2]);

        Container tower = plant.units["Tower"];
        tower.mass_list = new float[] { 0f, 1f, 0f };
        // With 0.001 m3 of contents and a 400 K setpoint, one call should add a single frame's
        // energy and warm the tower by about 1.197 K.
        tower.curr_volume = 0.001f;
        tower.unit_temperature = 300f;
        tower.is_controlling_temperature = true;
        tower.controll_temperature = 400f;
        tower.temperatureControl(tower);
        Assert.Equal(301.197f, tower.unit_temperature, 2);
        // 1 kg at 3000 W/(m*K) * 1 m2/kg * 100 K / 1 m; a frame's energy warms 1 kg water by 1.197 K.
        Assert.Equal(300000f, tower.power);
        Assert.Equal(5000f, tower.energy_transfered, 1);

        // A negative setpoint must leave the temperature unchanged and log an error.
        tower.controll_temperature = -1f;
        string log = JobTests.logOf(() => tower.temperatureControl(tower));
        Assert.Equal(301.197f, tower.unit_temperature, 2);
        Assert.Contains("illegal heat transfer condition", log);
    }

    [Fact]
    public void reactionChangesEachMassByItsStoichiometricNumber()
    {
        Plant plant = JobTests.started();
        ReactorController reactor = (ReactorController)plant.units["Reactor"];
        // These mole weights conserve mass: 2 mol of component 0 weigh 0.04 kg, the same as 1 mol
        // of component 1.
        plant.controller.chemical_table.mole_weight = new float[] { 0.02f, 0.04f, 0.03f };
        Reaction dimerisation = ScriptableObject.CreateInstance<Reaction>();
        dimerisation.kr_rate_constant = 0.01f;
        dimerisation.stoichiometric_numbers = new float[] { -2, 1, 0 };
        dimerisation.reaction_orders = new float[] { 1, 0, 0 };
        dimerisation.is_associated_with_reaction = new bool[] { true, true, true };
        reactor.reaction_table = new Reaction[] { dimerisation };
        // Frames run before the state is overwritten, so the later reaction() call acts only on
        // the chosen masses and volume.
        plant.frames(5);
        reactor.mass_list = new float[] { 10f, 0f, 5f };
        reactor.curr_volume = 0.01f;

        reactor.reaction();

        // First order in the reactant: k * (m / M / V) * V * dt moles, times -2 and M.
        Assert.Equal(10f - 2 * 0.01f * 10f * Plant.frame_time, reactor.mass_list[0], 5);
        // Worked numbers: 10 / 0.02 / 0.01 gives 50000 mol/m3. Times k = 0.01 that is 500, and
        // times V = 0.01 it is 5 mol/s. Component 0 loses 2 × 5 × 0.02 = 0.2 kg/s, and component 1
        // gains 5 × 0.04 = 0.2 kg/s, so the total stays 15.
        Assert.Equal(15f, reactor.mass_list[0] + reactor.mass_list[1] + reactor.mass_list[2], 5);
        Assert.Equal(5f, reactor.mass_list[2]);
    }

    [Fact]
    public void arrheniusRateAndMismatchedReactionArrays()
    {
        Plant plant = JobTests.started();
        ReactorController reactor = (ReactorController)plant.units["Reactor"];
        Reaction hydration = reactor.reaction_table[0];
        hydration.is_using_thermal_simulation = true;
        hydration.arrhenius_constant = 1f;
        // An activation energy of R × 300 makes the exponential term exp(-1) at 300 K. With a
        // prefactor of 1 and all orders 0, the rate is exp(-1) mol/m3/s whatever the
        // concentrations are.
        hydration.activation_energy = 8.3145f * 300f;
        hydration.reaction_orders = new float[] { 0, 0, 0 };
        plant.frames(5);
        reactor.unit_temperature = 300f;
        reactor.mass_list = new float[] { 1f, 1f, 0f };
        reactor.curr_volume = 1f;

        reactor.reaction();

        // exp(-1) moles a cubic metre a second, over one frame.
        float moles = 0.367879f * Plant.frame_time;
        // The first two per-mole factors add up to the third, so the mass lost by the two
        // reactants equals the mass gained by the product.
        Assert.Equal(1f - moles * 0.04405f, reactor.mass_list[0], 6);
        Assert.Equal(1f - moles * 0.01802f, reactor.mass_list[1], 6);
        Assert.Equal(moles * 0.06207f, reactor.mass_list[2], 6);
        // Two-entry arrays against three components should make rxn_check report both a length
        // error and a conflict with the controller for reaction 0.
        hydration.reaction_orders = new float[] { 1, 1 };
        hydration.stoichiometric_numbers = new float[] { -1, 1 };
        string log = JobTests.logOf(reactor.rxn_check);
        Assert.Contains("reaction 0 length err.", log);
        Assert.Contains("reaction 0conflict with game controller.", log);
    }

    [Fact]
    public void separatorSplitDrivenByMainOrSecondaryOutput()
    {
        Plant plant = JobTests.started();
        SaperatorController separator = (SaperatorController)plant.units["Separator"];
        Container tower = plant.units["Tower"];
        Container drain = plant.units["Drain"];
        separator.fraction_list = new float[] { 0.7f, 0.7f, 0.7f };
        separator.curr_volume = 0.01f;
        tower.curr_volume = 0.005f;
        drain.curr_volume = 0f;
        // In both modes, one gradient sets the share for both outputs: 0.4 toward the tower when
        // the main output leads, otherwise 0.5 toward the drain.
        foreach (bool dependOnMain in new bool[] { true, false })
        {
            separator.outputDependOnMain = dependOnMain;
            separator.mass_list = new float[] { 10f, 0f, 0f };
            tower.mass_list = new float[] { 0f, 0f, 0f };
            drain.mass_list = new float[] { 0f, 0f, 0f };

            separator.fluidFlow();

            // Gradients: 0.5 - 0.1 toward the tower, 0.5 - 0 toward the drain; flowSpeed 0.5 a second.
            float share = (dependOnMain ? 0.4f : 0.5f) * 0.5f * Plant.frame_time;
            // The main output takes the 0.7 fraction of the full 10 kg. The secondary output then
            // takes 0.3 of what is left after that transfer.
            float main = 10f * 0.7f * share;
            Assert.Equal(main, tower.mass_list[0], 5);
            Assert.Equal((10f - main) * 0.3f * share, drain.mass_list[0], 5);
            // Across the three units the mass must still total 10 kg.
            Assert.Equal(10f, separator.mass_list[0] + tower.mass_list[0] + drain.mass_list[0], 4);
        }
    }

    [Fact]
    public void towerErfTableAndMainShare()
    {
        Plant plant = JobTests.started();
        DistillationTowerController tower = (DistillationTowerController)plant.units["Tower"];
        // erf should match a known value to four places, be odd, interpolate halfway between the
        // table entries either side of 1.65, and saturate at 1 by 3.5.
        Assert.Equal(0.1347, tower.erf(0.12f), 4);
        Assert.Equal(-tower.erf(0.12f), tower.erf(-0.12f));
        Assert.Equal(0.9763484 + 0.5 * (0.9837905 - 0.9763484), tower.erf(1.65f), 5);
        Assert.Equal(1.0, tower.erf(3.5f));

        tower.unit_temperature = 298.15f;
        tower.calcSpaerateFraction();
        float main_share = tower.fraction_list[0];
        // Switching which output leads should turn the first fraction into its complement.
        tower.outputDependOnMain = false;
        tower.calcSpaerateFraction();
        Assert.Equal(1f - main_share, tower.fraction_list[0], 5);
    }

    [Fact]
    public void outletAccumulatesAndFractions()
    {
        Plant plant = JobTests.started();
        OutletController drain = (OutletController)plant.units["Drain"];
        // Masses of 1 and 3 kg give flux fractions of 0.25 and 0.75.
        drain.mass_list = new float[] { 1f, 3f, 0f };
        drain.fluidFlow();
        Assert.Equal(new float[] { 0.25f, 0.75f, 0f }, drain.outlet_flux_mass_fraction);

        drain.mass_list = new float[] { 0f, 0f, 4f };
        // The second call adds 4 kg of component 2. Accumulations sum over both calls to 1, 3 and
        // 4. The flux fraction reflects only the latest call, and calcMassFraction divides the
        // accumulations by their total of 8.
        drain.fluidFlow();
        drain.calcMassFraction();

        Assert.Equal(new float[] { 1f, 3f, 4f }, drain.outlet_accumulations);
        Assert.Equal(new float[] { 0f, 0f, 1f }, drain.outlet_flux_mass_fraction);
        Assert.Equal(new float[] { 0.125f, 0.375f, 0.5f }, drain.outlet_mass_fraction);
    }

    [Fact]
    public void driftPullsBackTowardStandardConditions()
    {
        // A fixed seed keeps the random drift repeatable. Values set far below and far above
        // normal must each move back toward normal within one frame.
        UnityEngine.Random.InitState(2);
        Plant plant = new Plant();
        plant.load();
        plant.controller.changeTime = 0;
        plant.controller.global_pressure = 1000f;
        plant.controller.global_temperature = 100f;
        plant.frames(1);
        Assert.True(plant.controller.global_pressure > 1000f);
        Assert.True(plant.controller.global_temperature > 100f);

        plant.controller.global_pressure = 200000f;
        plant.controller.global_temperature = 500f;
        plant.frames(1);
        Assert.True(plant.controller.global_pressure < 200000f);
        Assert.True(plant.controller.global_temperature < 500f);
    }

    [Fact]
    public void clockRollsOverToTheNextMinute()
    {
        Plant plant = JobTests.started();
        // From 59.99 s, one more frame should carry the clock into minute 1; the expected text has
        // nothing between "min" and "sec".
        plant.info_bar.time_sec = 59.99f;

        string screen = plant.act("run 1");

        Assert.Contains("continue time :1 min  sec", screen);
    }

    [Fact]
    public void thermometerPinnedAtEndsAndLevelMeterScale()
    {
        Plant plant = JobTests.started();
        ThermalMeter_GUI thermometer = Pipe_GUI.Address.temperature_gui.GetComponent<ThermalMeter_GUI>();
        Transform pointer = thermometer.pointer_center.transform;
        // 100 points at 90 degrees, 250 at 0 and -20 at 180, so readings at the scale ends stop at
        // those angles.
        thermometer.setTemp(100f);
        Assert.Equal(90f, pointer.rotation.eulerAngles.z, 3);
        thermometer.setTemp(250f);
        Assert.Equal(0f, pointer.rotation.eulerAngles.z, 3);
        thermometer.setTemp(-20f);
        Assert.Equal(180f, pointer.rotation.eulerAngles.z, 3);

        LiquidLevelMeter_GUI level = Pipe_GUI.Address.water_level_meter_gui.GetComponent<LiquidLevelMeter_GUI>();
        // A quarter fill scales the image to 0.25 and moves it to -37.5, which equals -(1 - 0.25)
        // × 50.
        level.setFillRatio(0.25f);
        Assert.Equal(0.25f, level.water_img.transform.localScale.y);
        Assert.Equal(-37.5f, level.water_img.transform.localPosition.y);
    }

    [Fact]
    public void openingTowerPanelMapsKelvinBackToScrollbar()
    {
        Plant plant = JobTests.started();
        Container tower = plant.units["Tower"];
        tower.is_controlling_temperature = true;
        // 323.15 K is 50 °C, and the scrollbar is expected to read 0.25.
        tower.controll_temperature = 323.15f;

        plant.act("click Tower");

        Assert.True(plant.temp_control.is_controlling_temp_gui.isOn);
        Assert.Equal(0.25f, plant.temp_control.scrollbar.value, 4);
    }

    [Fact]
    public void valveWheelStopsAtEitherEnd()
    {
        Plant plant = JobTests.started();
        InletController inlet = (InletController)plant.units["Inlet"];
        plant.act("click Inlet");

        // Opening by 70 should clamp the valve ratio to 1. A further open must not turn the wheel,
        // and shutting by 200 should clamp the ratio to 0.
        plant.act("open 70");
        Assert.Equal(1f, inlet.valve_ratio);
        float wheel = INLET_GUI.Address.valve_wheel.transform.rotation.eulerAngles.z;
        plant.act("open 10");
        Assert.Equal(wheel, INLET_GUI.Address.valve_wheel.transform.rotation.eulerAngles.z);

        plant.act("shut 200");
        Assert.Equal(0f, inlet.valve_ratio);
    }
}
