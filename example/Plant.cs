// The console start: it does Unity's part and no more. It loads the sample plant as a scene and its
// two assets would, runs the player loop at 1/60 s a frame, turns each typed action into the call
// that the player's click makes in Unity, and prints the info bar and the open panels.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Plant
{
    public const float frame_time = 1f / 60f;

    public GameController controller;
    public InformationBar info_bar;
    public EventTest event_test;
    public TempControl_GUI temp_control;
    public readonly Dictionary<string, Container> units = new Dictionary<string, Container>(StringComparer.OrdinalIgnoreCase);
    public readonly List<BASE_GUI> panels = new List<BASE_GUI>();
    // Open panels in the order they were opened; drag and exit act on the last.
    readonly List<BASE_GUI> opened = new List<BASE_GUI>();
    readonly List<GameObject> scene = new List<GameObject>();

    public static void Main()
    {
        Plant plant = new Plant();
        plant.load();
        plant.frames(1);
        Console.Write(plant.screen());
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            Console.Write(plant.act(line));
        }
    }

    /// <summary>
    /// A fresh start of the game: the scene's objects with their inspector values, then each set
    /// active, the game controller first, so that Awake sees its fields set.
    /// </summary>
    public void load()
    {
        PlayerLoop.clear();
        GameController.Address = null;
        INLET_GUI.Address = null;
        Pipe_GUI.Address = null;
        Cooler_GUI.Address = null;
        Saperator_GUI.Address = null;
        DistillationTower_GUI.Address = null;
        OUTLET_GUI.Address = null;
        Application.isQuitting = false;
        Input.leftButtonDown = false;
        Input.mousePosition = new Vector3(0, 0, 0);

        BASIS table = ScriptableObject.CreateInstance<BASIS>();
        table.chemical_list = new string[] { "EthyleneOxide", "Water", "EthyleneGlycol" };
        table.density_list = new float[] { 882f, 997f, 1113f };
        table.mole_weight = new float[] { 0.04405f, 0.01802f, 0.06207f };
        table.is_gas_ideal = new bool[] { false, false, false };
        table.Cp = new float[] { 88f, 75.3f, 149.5f };
        table.vaporization_energy = new float[] { 25500f, 40650f, 65600f };

        Reaction hydration = ScriptableObject.CreateInstance<Reaction>();
        hydration.kr_rate_constant = 0.0001f;
        hydration.stoichiometric_numbers = new float[] { -1, -1, 1 };
        hydration.reaction_orders = new float[] { 1, 1, 0 };
        hydration.is_associated_with_reaction = new bool[] { true, true, false };

        controller = add<GameController>("GameController");
        controller.chemical_table = table;
        controller.flowSpeed = 0.5f;

        InletController inlet = unit<InletController>(0, "Inlet", 1f);
        PipeController pipe = unit<PipeController>(1, "Pipe", 0.01f);
        ReactorController reactor = unit<ReactorController>(2, "Reactor", 0.05f);
        WaterCoolerController cooler = unit<WaterCoolerController>(3, "Cooler", 0.01f);
        SaperatorController separator = unit<SaperatorController>(4, "Separator", 0.02f);
        DistillationTowerController tower = unit<DistillationTowerController>(5, "Tower", 0.05f);
        OutletController drain = unit<OutletController>(6, "Drain", 1f);
        OutletController vapour = unit<OutletController>(7, "Vapour", 1f);
        OutletController residue = unit<OutletController>(8, "Residue", 1f);
        inlet.maximumMassFlowRates = new float[] { 0.6f, 0.3f, 0f };
        inlet.valve_ratio = 0.5f;
        inlet.unit_temperature = 353.15f;
        inlet.outlet = pipe.gameObject;
        pipe.output = reactor;
        reactor.reaction_table = new Reaction[] { hydration };
        reactor.output = cooler.gameObject;
        cooler.output = separator;
        cooler.is_controlling_temperature = true;
        cooler.controll_temperature = 298.15f;
        cooler.wall_kappa = 3000f;
        separator.output_main = tower.gameObject;
        separator.output_sec = drain.gameObject;
        tower.output_main = vapour.gameObject;
        tower.output_sec = residue.gameObject;
        tower.controll_temperature = 373.15f;
        tower.wall_kappa = 3000f;

        INLET_GUI inlet_gui = panel<INLET_GUI>("InletPanel");
        inlet_gui.speed = 0.5f;
        inlet_gui.wheel_speed = 1f;
        inlet_gui.valve_wheel = add<Image>("ValveWheel");
        inlet_gui.unit_VFR = add<InputField>("InletFlow");
        Pipe_GUI pipe_gui = panel<Pipe_GUI>("PipePanel");
        pipe_gui.VFR_gui = add<InputField>("PipeFlow");
        pipe_gui.output_name = add<InputField>("PipeOutput");
        Cooler_GUI cooler_gui = panel<Cooler_GUI>("CoolerPanel");
        cooler_gui.VFR_gui = add<InputField>("CoolerFlow");
        cooler_gui.output_name = add<InputField>("CoolerOutput");
        cooler_gui.water_valve = add<Scrollbar>("WaterValve");
        Saperator_GUI separator_gui = panel<Saperator_GUI>("SeparatorPanel");
        separator_gui.main_fraction_gui = add<Scrollbar>("MainFraction");
        separator_gui.output_main_name_gui = add<InputField>("SeparatorMain");
        separator_gui.output_sec_name_gui = add<InputField>("SeparatorSecondary");
        DistillationTower_GUI tower_gui = panel<DistillationTower_GUI>("TowerPanel");
        tower_gui.output_main_name_gui = add<InputField>("TowerMain");
        tower_gui.output_sec_name_gui = add<InputField>("TowerSecondary");
        tower_gui.power_in_kj_s = add<InputField>("TowerPower");
        tower_gui.main_output_mass_fraction = add<Text>("TowerEfficiency");
        temp_control = add<TempControl_GUI>("TempControl");
        temp_control.is_controlling_temp_gui = add<Toggle>("TempToggle");
        temp_control.scrollbar = add<Scrollbar>("TempScrollbar");
        temp_control.gui = tower_gui;
        temp_control.min_temp_c = 0f;
        temp_control.max_temp_c = 200f;
        temp_control.min_temp_gui = add<Text>("TempMin");
        temp_control.max_temp_gui = add<Text>("TempMax");
        tower_gui.temp_control_gui = temp_control.gameObject;
        OUTLET_GUI outlet_gui = panel<OUTLET_GUI>("OutletPanel");
        outlet_gui.total_mass_accumulation_gui = add<InputField>("Exported");
        outlet_gui.flux_mass_fraction_gui = add<Text>("OutflowFractions");

        info_bar = add<InformationBar>("InformationBar");
        info_bar.money_gui = add<InputField>("Funds");
        info_bar.pressure_gui = add<InputField>("Pressure");
        info_bar.temperature_gui = add<InputField>("Temperature");
        info_bar.time_gui = add<InputField>("PlayTime");
        event_test = add<EventTest>("EventTestButton");

        foreach (GameObject go in scene)
        {
            go.SetActive(true);
        }
    }

    T add<T>(string name) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        scene.Add(go);
        return go.AddComponent<T>();
    }

    T unit<T>(int containerID, string container_name, float volume_max) where T : Container, new()
    {
        T unit = add<T>(container_name);
        unit.containerID = containerID;
        unit.container_name = container_name;
        unit.volume_max = volume_max;
        units.Add(container_name, unit);
        return unit;
    }

    /// <summary>
    /// A panel with its own thermometer (0 to 200 Celsius over 180 to 0 degrees) and level meter,
    /// placed beside the panels before it.
    /// </summary>
    T panel<T>(string name) where T : BASE_GUI, new()
    {
        T gui = add<T>(name);
        gui.gameObject.AddComponent<RectTransform>().position = new Vector3(100 + 200 * panels.Count, 300, 0);
        gui.exit_gui = add<Button>(name + "Exit");
        gui.unit_name = add<InputField>(name + "Unit");
        gui.temperature_InputField = add<InputField>(name + "Temperature");
        ThermalMeter_GUI thermometer = add<ThermalMeter_GUI>(name + "Thermometer");
        thermometer.pointer_center = add<Image>(name + "Pointer").gameObject;
        thermometer.min_temp_c = 0f;
        thermometer.max_temp_C = 200f;
        thermometer.min_z_angle_pointer = 180f;
        thermometer.max_z_angle_pointer = 0f;
        gui.temperature_gui = thermometer.gameObject;
        LiquidLevelMeter_GUI level = add<LiquidLevelMeter_GUI>(name + "Level");
        level.water_img = add<Image>(name + "Water").gameObject;
        level.bottom_y_pos = -50f;
        gui.water_level_meter_gui = level.gameObject;
        panels.Add(gui);
        return gui;
    }

    public void frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.runFrame(frame_time);
        }
    }

    /// <summary>
    /// One action line in, the screen out; each action takes one frame, run, open and shut take N.
    /// </summary>
    public string act(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string action = words.Length > 0 ? words[0] : "";
        float x = 0;
        float y = 0;
        bool numbers = (words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
            && (words.Length < 3 || float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y));
        // A click reaches only the widgets of a panel that is open.
        BASE_GUI needed = action switch
        {
            "open" or "shut" => INLET_GUI.Address,
            "water" => Cooler_GUI.Address,
            "split" => Saperator_GUI.Address,
            "control" or "setpoint" => DistillationTower_GUI.Address,
            _ => null
        };
        if (needed != null && !needed.gameObject.activeSelf)
        {
            return "the " + needed.gameObject.name + " is not open\n";
        }
        int count = 1;
        switch (action)
        {
            case "run" when numbers:
                count = (int)x;
                break;
            case "click" when words.Length == 2:
                if (!units.TryGetValue(words[1], out Container unit))
                {
                    return "no unit named " + words[1] + "\n";
                }
                unit.gameObject.SendMessage("OnMouseDown");
                foreach (BASE_GUI gui in panels)
                {
                    if (gui.gameObject.activeSelf && gui.container == unit)
                    {
                        opened.Remove(gui);
                        opened.Add(gui);
                    }
                }
                break;
            case "open" when numbers:
            case "shut" when numbers:
                Input.leftButtonDown = true;
                for (int i = 0; i < (int)x; i++)
                {
                    if (action == "open")
                    {
                        INLET_GUI.Address.plusAmount();
                    }
                    else
                    {
                        INLET_GUI.Address.minusAmount();
                    }
                    frames(1);
                }
                Input.leftButtonDown = false;
                count = 0;
                break;
            case "water" when numbers:
                Cooler_GUI.Address.water_valve.value = x;
                Cooler_GUI.Address.onWaterValveValueChange();
                break;
            case "split" when numbers:
                Saperator_GUI.Address.main_fraction_gui.value = x;
                Saperator_GUI.Address.onVolumeFractionChange();
                break;
            case "control" when words.Length == 2 && (words[1] == "on" || words[1] == "off"):
                temp_control.is_controlling_temp_gui.isOn = words[1] == "on";
                temp_control.onControlTempToggleChange();
                break;
            case "setpoint" when numbers:
                temp_control.scrollbar.value = x;
                temp_control.setControlTemp();
                break;
            case "drag" when numbers && words.Length == 3:
            case "exit" when words.Length == 1:
                if (opened.Count == 0)
                {
                    return "no panel is open\n";
                }
                BASE_GUI last = opened[opened.Count - 1];
                if (action == "exit")
                {
                    last.exitGUI();
                    opened.Remove(last);
                    break;
                }
                last.custom_Begin_Drag();
                Input.mousePosition = new Vector3(x, y, 0);
                last.custom_On_Drag();
                break;
            case "test" when words.Length == 1:
                event_test.call();
                break;
            case "quit" when words.Length == 1:
                info_bar.Leave();
                break;
            default:
                return "unknown action: " + line + "\n";
        }
        frames(count);
        return screen();
    }

    /// <summary>
    /// The info bar's four texts, then each open panel: its position, gauges and texts.
    /// </summary>
    public string screen()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine(string.Join(" | ", info_bar.money_gui.text, info_bar.pressure_gui.text,
            info_bar.temperature_gui.text, info_bar.time_gui.text));
        foreach (BASE_GUI gui in panels)
        {
            if (!gui.gameObject.activeSelf)
            {
                continue;
            }
            Vector3 at = gui.GetComponent<RectTransform>().position;
            text.Append(string.Format(CultureInfo.InvariantCulture, "[{0} at ({1:0}, {2:0})] thermometer {3:0.0} deg, level {4:0.00}",
                gui.gameObject.name, at.x, at.y,
                gui.temperature_gui.GetComponent<ThermalMeter_GUI>().pointer_center.transform.rotation.eulerAngles.z,
                gui.water_level_meter_gui.GetComponent<LiquidLevelMeter_GUI>().water_img.transform.localScale.y));
            if (gui is INLET_GUI inlet_gui)
            {
                text.Append(string.Format(CultureInfo.InvariantCulture, ", valve wheel {0:0.0} deg",
                    inlet_gui.valve_wheel.transform.rotation.eulerAngles.z));
            }
            text.AppendLine();
            appendTexts(text, gui);
            if (gui is DistillationTower_GUI)
            {
                appendTexts(text, temp_control);
            }
        }
        return text.ToString();
    }

    static void appendTexts(StringBuilder text, MonoBehaviour script)
    {
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            object widget = field.GetValue(script);
            string shown = widget is InputField input ? input.text : widget is Text label ? label.text : null;
            if (shown != null)
            {
                text.AppendLine("  " + shown.TrimEnd('\n').Replace("\n", "\n  "));
            }
        }
    }
}
