// The host's part: builds the objects of the scenes "Garage" and "GamePlay" from the game's real
// classes, with every field the scripts read set, as the engine loads them from the scene files.
// Art is blank: a button is an object named after the method it is wired to.
using System;
using System.Linq;
using TextFx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// Each builder creates one scene's objects and sets the fields of the game's scripts directly;
/// mission places are laid out from Marker so they can be reached by driving in straight lines.
/// </summary>
public static class Scenes {
    /// <summary>
    /// The tag carried by finishes, checkpoints, balls and the helicopter; the arrow's LookatTarget
    /// turns toward the active object with this tag.
    /// </summary>
    public const string Target = "LookAtTarget";
    /// <summary>
    /// Mission numbers, counted from 1, whose environment gets a Timer: mission 12 gets 30 seconds,
    /// the others 60.
    /// </summary>
    static readonly int[] Timed = { 1, 2, 7, 9, 12, 14, 15, 17, 18, 19, 20 };
    /// <summary>
    /// Indexed from 0, so mission n reads Descriptions[n - 1]; mission 12's entry is the
    /// thirty-second one, matching its Timer.
    /// </summary>
    static readonly string[] Descriptions = {
        "Reach the finish before the time runs out.",
        "Pass the checkpoints one by one and reach the finish in time.",
        "Follow the car to the finish; do not fall more than 50 behind.",
        "Follow the racer to the finish; do not fall more than 50 behind.",
        "Race three rivals to the finish.",
        "Escape the chasing car, then go to the safe place.",
        "Reach the finish before the time runs out.",
        "Drive to the finish.",
        "Pass all ten checkpoints, then reach the destination in time.",
        "Stay close to the car until the bar is full.",
        "Follow the car to the finish; do not fall more than 50 behind.",
        "Reach the finish in thirty seconds.",
        "Stay close to the car until the bar is full.",
        "Beat the opponent to the finish in time.",
        "Pass the checkpoints one by one and reach the finish in time.",
        "Pick up every ball.",
        "Reach the target, then go back to the place in time.",
        "Catch the helicopter before the time runs out.",
        "Reach the finish before the time runs out.",
        "Stop for the police, then run from them to the safe place."
    };

    /// <summary>
    /// Commands.Start calls this before loading "Garage", so both names map to their builders
    /// before any load.
    /// </summary>
    public static void Register() {
        SceneManager.Register("Garage", Garage);
        SceneManager.Register("GamePlay", GamePlay);
    }

    /// <summary>
    /// The parent is set before the active flag, so an object added active under a hidden panel is
    /// still not active in the hierarchy until the panel is shown.
    /// </summary>
    static GameObject Add(string name, GameObject parent = null, bool active = true) {
        var go = new GameObject(name);
        if (parent != null) {
            go.transform.SetParent(parent.transform);
        }
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "") {
        var label = Add(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Fill(string name, GameObject parent) {
        var image = Add(name, parent).AddComponent<Image>();
        // Bars start empty; the Image setter clamps any later value to 0..1.
        image.fillAmount = 0;
        return image;
    }

    /// <summary>
    /// A button is only an empty object named after a method; Commands.Tap finds it by that name
    /// and calls the method of the same name on the scene's script.
    /// </summary>
    static GameObject[] Buttons(GameObject parent, params string[] methods) {
        return methods.Select(m => Add(m, parent)).ToArray();
    }

    static GameObject[] Stars(GameObject parent) {
        // The three star objects start hidden.
        return new[] { "1 star", "2 stars", "3 stars" }.Select(s => Add(s, parent, false)).ToArray();
    }

    static void Box(GameObject go, float x, float y, float z) {
        // BoxCollider.Overlaps treats these as axis-aligned boxes centred on the position,
        // ignoring rotation.
        go.AddComponent<BoxCollider>().size = new Vector3(x, y, z);
    }

    static void Garage() {
        var canvas = Add("Canvas");
        var m = canvas.AddComponent<Menu_handler>();
        // Fifteen vehicles, Vehicle 1 to Vehicle 15, all hidden, in the order of m.Player from
        // index 0.
        m.Player = Enumerable.Range(1, 15).Select(i => Add("Vehicle " + i, canvas, false)).ToArray();
        m.Loading_Start = Label("Splash", canvas, "Loading...").gameObject;
        m.Main_menupanel = Add("Main menu", canvas);
        Add("MainMenu_to_VehicleSelec", m.Main_menupanel);
        var sound = Add("Sound_Change", m.Main_menupanel);
        m.Sound_on = Add("Sound on", sound);
        m.Sound_off = Add("Sound off", sound);
        Buttons(m.Main_menupanel, "RateUs", "More_Games", "Quit");
        // Vehicle selection starts hidden, so Previous, Next, Play and Purchase_vehical cannot be
        // tapped until it is shown.
        m.vehicle_selection_panel = Add("Vehicle selection", canvas, false);
        Buttons(m.vehicle_selection_panel, "Previous", "Next");
        m.play_btn = Add("Play", m.vehicle_selection_panel);
        m.lock_btn = Add("Purchase_vehical", m.vehicle_selection_panel);
        m.Price_text = Label("Price", m.lock_btn);
        Add("VehicleSelec_to_MainMenu", m.vehicle_selection_panel);
        m.cash_text = Label("Cash", canvas);
        m.not_enough_cash = Label("Not enough cash", canvas, "Not enough cash").gameObject;
        // The quit panel starts hidden, so its Quit_Yes and Quit buttons cannot be tapped until it
        // is shown.
        m.Quit_Panel = Add("Quit panel", canvas, false);
        Buttons(m.Quit_Panel, "Quit_Yes", "Quit");
        m.loading_Bar = Add("Loading bar", canvas);
        m.fillingBar = Fill("Bar", m.loading_Bar);
        m.fillingBar2 = Fill("Bar glow", m.loading_Bar);
        m.FillPercent = Label("Percent", m.loading_Bar);
        m.ins_text = Add("Hint", canvas);
        m.ins_text.AddComponent<TextFxUGUI>();
        // The camera sits outside Canvas, so show never prints it; scripts reach its AudioSource
        // through the MainCamera tag, and PlayOneShot prints each sound while the listener's
        // volume is above 0.
        m.Camera_obj = Add("Main Camera");
        m.Camera_obj.tag = "MainCamera";
        m.Camera_obj.AddComponent<AudioSource>();
        m.Click = new AudioClip("click");
        // IAS_Manager sets its static Instance in Awake; each scene builds its own.
        Add("IAS_Manager").AddComponent<IAS_Manager>();
    }

    /// <summary>Mission markers stand on a circle, so a straight drive between two passes no other.</summary>
    public static Vector3 Marker(int n) {
        // Twenty markers 18 degrees apart on a circle of radius 600 around the origin: marker 1 at
        // (0, 0, 600), marker 6 at (600, 0, 0), marker 11 at (0, 0, -600); neighbours are about
        // 188 apart.
        var a = (n - 1) * Math.PI / 10;
        return new Vector3((float)(600 * Math.Sin(a)), 0, (float)(600 * Math.Cos(a)));
    }

    static void GamePlay() {
        var canvas = Add("Canvas");
        var c = canvas.AddComponent<canvas_handler>();
        var hud = c.GamePlay = Add("GamePlay", canvas);
        c.speed_text = Label("Speed", hud);
        // Pause_Resume exists both here and on the pause panel; Tap takes the first active object
        // of that name.
        Buttons(hud, "Pause_Resume", "ResetCar", "respawn_for_FallingInWater");
        // One set of mission HUD objects is shared by all twenty environments; all but the road
        // lights start hidden.
        var ui = new Hud {
            distance = Add("Distance", hud, false),
            maxDistance = Add("Max distance", hud, false),
            bar = Add("Bar", hud, false),
            instruction = Add("Instruction", hud, false),
            counter = Add("Checkpoints", hud, false),
            lights = Add("Road lights")
        };
        Label("Value", ui.distance);
        Label("Value", ui.maxDistance);
        Label("Label", ui.maxDistance);
        Fill("Fill", ui.bar);
        Add("Text", ui.instruction).AddComponent<TextFxUGUI>();
        Label("Value", ui.counter);
        Label("Label", ui.counter);
        c.minimap = Add("Minimap", canvas);
        c.Car_customize_btn = Add("Car_customize", canvas);
        c.mission_Assign_panel = Add("Briefing", canvas, false);
        var box = Add("Briefing box", c.mission_Assign_panel);
        Buttons(box, "Abort", "Go");
        c.mission_no_text = Label("Mission", box);
        c.Mission_des_text = Add("Description", box).AddComponent<TextFxUGUI>();
        c.stars_MAssign = Stars(box);
        c.M_complete_Panel = Add("Mission complete", canvas, false);
        c.stars = Stars(c.M_complete_Panel);
        c.cash_on_MC = Label("Won", c.M_complete_Panel);
        Add("Continue", c.M_complete_Panel);
        c.M_failed_Panel = Add("Mission failed", canvas, false);
        Buttons(c.M_failed_Panel, "Continue", "Restart_Mission");
        c.Pause_Panel = Add("Pause", canvas, false);
        Add("Pause_Resume", c.Pause_Panel);
        c.respawn_for_pausebtn = Add("respawn_for_Pause", c.Pause_Panel);
        // The quality label sits under the Check_Camera button inside the pause panel.
        c.camera_status = Label("Quality", Add("Check_Camera", c.Pause_Panel));
        Add("Back_to_Garage", c.Pause_Panel);
        c.Quit_Panel = Add("Quit panel", canvas, false);
        Buttons(c.Quit_Panel, "Quit_Yes", "Quit");
        c.Rate_us_popup_panel = Add("Rate us", canvas);
        Buttons(Add("Ask", c.Rate_us_popup_panel), "Rate_us_popup_yes", "Rate_us_popup_NoThanks");
        Buttons(Add("Rate", c.Rate_us_popup_panel), "RateUs", "close_Rate_us_popup");
        c.loading_advert_panel = Add("Loading ad", canvas, false);
        c.blackScreen = Add("Black screen", canvas, false);
        c.FuelEndPanel = Add("Fuel end", canvas, false);

        var camera = Add("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<RCC_Camera>();
        camera.AddComponent<AudioSource>();
        // The Camera component is two levels down: Main Camera, then Pivot, then Camera.
        Add("Camera", Add("Pivot", camera)).AddComponent<Camera>();
        // The arrow starts hidden and outside Canvas; once shown, its LookatTarget looks for the
        // active LookAtTarget object whenever it has none.
        c.Arrow = Add("Arrow", null, false);
        c.Arrow.AddComponent<LookatTarget>();
        c.position_to_creat = Add("Spawn point").transform;
        // Fifteen cars, Car 1 to Car 15, each built by Car and passed through Engine.Prefab.
        c.Player_to_creat = Enumerable.Range(1, 15).Select(i => Car("Car " + i)).ToArray();
        c.M_AssignObj_Parent = Add("Mission markers");
        // Marker n gets mission_Assign_no n - 1, counted from 0, while Mission_handler and
        // Distance_calculator get n, counted from 1. With a 2 x 1.5 x 4 car collider and an 8 x 4
        // x 8 marker, Overlaps holds when the centres differ by under 5 in x, 2.75 in y and 6 in
        // z.
        c.M_Assign_obj = Enumerable.Range(1, 20).Select(n => {
            var marker = Add("mission " + n, c.M_AssignObj_Parent);
            marker.transform.position = Marker(n);
            marker.AddComponent<mission_assign>().mission_Assign_no = n - 1;
            Box(marker, 8, 4, 8);
            return marker;
        }).ToArray();
        // Environments are built inactive; a Timer's countdown is reset to time_limit each time
        // its environment is enabled.
        c.mission_environment = Enumerable.Range(1, 20).Select(n => Environment(n, ui)).ToArray();
        c.MC_sound = new AudioClip("mission complete");
        c.MF_sound = new AudioClip("mission failed");
        c.MAssign_sound = new AudioClip("mission assign");
        c.btn_click = new AudioClip("click");
        c.Mission_description_string = Descriptions;
        Add("IAS_Manager").AddComponent<IAS_Manager>();
    }

    /// <summary>The shared mission UI and road lights that each Distance_calculator is given.</summary>
    class Hud {
        public GameObject distance, maxDistance, bar, instruction, counter, lights;
    }

    /// <summary>A car of the city, its controller and AI off until a mission starts them.</summary>
    static GameObject Driver(GameObject car) {
        car.AddComponent<RCC_CarControllerV3>().enabled = false;
        car.AddComponent<RCC_AICarController>().enabled = false;
        return car;
    }

    /// <summary>A checkpoint or ball: the arrow's target, picked up by driving into it.</summary>
    static GameObject Checkpoint(GameObject point, float size) {
        // The Target tag lets the arrow find it.
        point.tag = Target;
        point.AddComponent<checkPoint_course>();
        point.AddComponent<MeshRenderer>();
        // The box is size x 4 x size: 6 wide for checkpoints, 4 for balls.
        Box(point, size, 4, size);
        return point;
    }

    static GameObject Car(string name) {
        var car = Add(name);
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<Rigidbody>();
        var body = Add("Player collider", car);
        // Drive finds the player's car through this tag and then takes its root.
        body.tag = "Player_Collider";
        // The collider is on the child, not on the car's root.
        Box(body, 2, 1.5f, 4);
        return Engine.Prefab(car);
    }

    /// <summary>
    /// "mission N environment": what mission N's scripts look for, laid out ahead of its marker,
    /// away from the circle of markers.
    /// </summary>
    static GameObject Environment(int n, Hud ui) {
        // Built inactive, named "mission N environment", with its parts as children unless a part
        // names another parent.
        var env = Add("mission " + n + " environment", null, false);
        // Markers lie at radius 600, so this is the unit vector from the origin out through marker
        // n.
        var outward = Marker(n) / 600;
        GameObject Part(string name, float ahead, float side = 0, GameObject parent = null) {
            var part = Add(name, parent ?? env);
            // ahead moves outward and side along the level perpendicular (outward.z, 0,
            // -outward.x); for mission 1 outward is (0, 0, 1), so Part("x", 100, 8) lands at (8,
            // 0, 700).
            part.transform.position = Marker(n) + outward * ahead + new Vector3(outward.z, 0, -outward.x) * side;
            return part;
        }
        GameObject Finish(string name, float ahead, float side = 0, GameObject parent = null) {
            var finish = Part(name, ahead, side, parent);
            // A finish is tagged as the arrow's target with a 10 x 4 x 10 box.
            finish.tag = Target;
            Box(finish, 10, 4, 10);
            finish.AddComponent<Mission_handler>().mission_no = n;
            return finish;
        }
        GameObject Opponent(string name, bool car, int children = 0) {
            // Every opponent stands 25 ahead of the marker.
            var opponent = Part(name, 25);
            if (car) {
                // A car opponent gets a disabled controller and AI driver; any other gets a
                // disabled spline mover.
                Driver(opponent);
            }
            else {
                opponent.AddComponent<SWS.splineMove>().enabled = false;
            }
            for (var i = 1; i <= children; i++) {
                // The last child is named "lights" and the ones before it "part 1", "part 2" and
                // so on: the police's seven are part 1 to part 6 and lights.
                Add(i < children ? "part " + i : "lights", opponent);
            }
            return opponent;
        }
        Distance_calculator Calculator(string name, float ahead) {
            var trigger = Part(name, ahead);
            Box(trigger, 10, 4, 10);
            var d = trigger.AddComponent<Distance_calculator>();
            d.Mission_no = n;
            // Every calculator is given the same HUD objects, so all missions write to one
            // distance, bar and instruction display.
            d.distance_text = ui.distance;
            d.max_dist_text = ui.maxDistance;
            d.Bar = ui.bar;
            d.ins_Text = ui.instruction;
            d.RoadLights = ui.lights;
            return d;
        }

        if (Timed.Contains(n)) {
            // The Timer sits on the environment itself.
            env.AddComponent<Timer>().time_limit = n == 12 ? 30 : 60;
        }
        // Missions 1, 7, 8, 12 and 19 reach the default case: a single finish 100 ahead.
        switch (n) {
            case 2: case 9: case 15:
                var h = env.AddComponent<Handle_checkPoint>();
                h.CP_counter = ui.counter;
                h.ins_text = ui.instruction;
                // Ten checkpoints from 25 to 160 ahead, 8 to alternating sides: checkpoint 1 at 25
                // ahead, side -8; checkpoint 10 at 160 ahead, side 8. The finish is at 200.
                h.CheckPoints = Enumerable.Range(1, 10).Select(k => Checkpoint(Part("checkpoint " + k, 10 + 15 * k, k % 2 == 0 ? 8 : -8), 6)).ToArray();
                Finish("finish", 200);
                break;
            case 3: case 4: case 11: case 10: case 13: case 14:
                // The opponent is a car for missions 4, 10 and 14 and a spline mover for 3, 11 and
                // 13.
                Calculator("start", 20).opponent = Opponent("opponent", n == 4 || n == 10 || n == 14);
                // Missions 10 and 13 have no finish.
                if (n != 10 && n != 13) {
                    Finish("finish", 150);
                }
                break;
            case 5:
                // Three rivals 25 ahead at sides -8, 8 and 16, each with a body and a box the size
                // of the player's collider.
                Calculator("start", 20).RaceCars = new[] { -8, 8, 16 }.Select((side, i) => {
                    var rival = Driver(Part("rival " + (i + 1), 25, side));
                    rival.AddComponent<Rigidbody>();
                    Box(rival, 2, 1.5f, 4);
                    return rival;
                }).ToArray();
                Finish("finish", 150);
                break;
            case 6: case 20:
                // Mission 6 has an opponent with no children and an EndPoint 300 ahead; mission
                // 20's trigger is "police stop", with a police car of seven children and an
                // EndPoint 400 ahead.
                var chase = Calculator(n == 6 ? "start" : "police stop", 20);
                chase.opponent = Opponent(n == 6 ? "opponent" : "police", true, n == 6 ? 0 : 7);
                chase.EndPoint = Finish("EndPoint", n == 6 ? 300 : 400);
                break;
            case 16:
                // Balls_creatrot sits on the environment, so the balls it instantiates become its
                // children; the five points run 20 to 100 ahead on alternating sides.
                var balls = env.AddComponent<Balls_creatrot>();
                balls.Ball = Checkpoint(Engine.Prefab(Add("ball")), 4);
                balls.points = Enumerable.Range(1, 5).Select(k => Part("point " + k, 20 * k, k % 2 == 0 ? 8 : -8).transform).ToArray();
                balls.Pickup_Clip = new AudioClip("pickup");
                break;
            case 17:
                // The target trigger is 60 ahead, and the place finish, 5 ahead and 20 to the
                // side, is made a child of the opponent car.
                var target = Calculator("target", 60);
                target.opponent = Opponent("opponent", true);
                Finish("place", 5, 20, target.opponent);
                break;
            case 18:
                var heli = Calculator("start", 20).opponent = Opponent("helicopter", false);
                // The helicopter is shifted from 25 to 100 ahead and is itself tagged as the
                // arrow's target.
                heli.transform.position += outward * 75;
                heli.tag = Target;
                var rotate = heli.AddComponent<Heli_rotate>();
                rotate.main_rotor = Add("main rotor", heli);
                rotate.back_rotor = Add("tail rotor", heli);
                var wreck = Engine.Prefab(Add("wreck"));
                wreck.AddComponent<Rigidbody>();
                // The heli body finish sits at the helicopter's spot as its child; the wreck
                // prefab with a body goes to that finish's Destroyed_heli.
                Finish("heli body", 100, 0, heli).GetComponent<Mission_handler>().Destroyed_heli = wreck;
                break;
            default:
                Finish("finish", 100);
                break;
        }
        return env;
    }
}
