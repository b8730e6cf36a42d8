// Does the host's part for the scripts in src/, in place of the engine's scenes and player loop:
// builds the scenes "Menu" and "Level 1" in code from plain boxes and plays them one frame after
// another from typed lines.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The script that drives the player: TestDeplacement, Movetest or DeplacementCharacter.</summary>
    public static string Controller = "TestDeplacement";
    /// <summary>
    /// Maps each root object to the line last printed or recorded for it, so Show prints a root
    /// only when its position or clip text changes; entries are never removed.
    /// </summary>
    static readonly Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();

    /// <summary>
    /// Runs before the first use of any static member of Program, so reading or setting
    /// Program.Controller is enough to fill Host.Scenes before Host.Load is called.
    /// </summary>
    static Program()
    {
        // The menu scene is one object holding MenuButtons, with no boxes.
        Host.Scenes["Menu"] = () => new GameObject("Menu").AddComponent<MenuButtons>();
        Host.Scenes["Level 1"] = Level1;
    }

    public static void Main(string[] args)
    {
        // Any argument other than Movetest or DeplacementCharacter falls through to the
        // TestDeplacement branch of Level1.
        if (args.Length > 0) Controller = args[0];
        Host.Load("Menu");
        // Stops at the end of input or once a frame has called Application.Quit; each typed line
        // plays its frames, and the state is then printed once.
        for (string line; !Host.Quit && (line = Console.ReadLine()) != null;)
        {
            Step(line);
            Show();
        }
    }

    /// <summary>Runs one typed line: "click LABEL", or the keys held, then optionally xN for N frames.</summary>
    public static void Step(string line)
    {
        if (line.StartsWith("click "))
        {
            // "click Start the game" plays one frame with no keys held and the label "Start the
            // game", the trimmed text after the six characters of "click ".
            Host.Frame(new KeyCode[0], line.Substring(6).Trim());
            return;
        }
        // An empty line gives no words, so it plays one frame with nothing held.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A last word of x followed by digits sets the frame count and is dropped from the keys:
        // "LeftShift W x10" holds LeftShift and W for 10 frames, and "x50" alone plays 50 frames
        // with nothing held.
        if (words.LastOrDefault() is ['x', .. var count] && int.TryParse(count, out int frames)) words = words[..^1];
        else frames = 1;
        // A word that names no KeyCode, in any letter case, makes Enum.Parse throw.
        var keys = words.Select(w => Enum.Parse<KeyCode>(w, true)).ToList();
        // A frame that sets Host.Quit ends the run early, and the remaining frames are not played.
        for (int i = 0; i < frames && !Host.Quit; i++) Host.Frame(keys);
    }

    /// <summary>Prints the scene, the active texts, the buttons and each object that moved or changed its clip.</summary>
    static void Show()
    {
        Console.WriteLine($"[{Host.Scene}]");
        foreach (var text in Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Text>()))
            if (text != null && text.text != "") Console.WriteLine(text.text);
        if (Host.Buttons.Count > 0) Console.WriteLine("buttons: " + string.Join(" | ", Host.Buttons));
        // True right after a scene load, when every object is new: their states are then recorded
        // but not printed, so a load does not list every object.
        bool fresh = !Host.Objects.Any(shown.ContainsKey);
        foreach (var root in Host.Objects.Where(o => o.transform.parent == null).ToList())
        {
            var p = root.transform.position;
            // The first non-null clip among the Animations of the root and its descendants, in
            // Host.Objects order; for the player this is Perso's clip, and for Porte its own.
            var clip = Host.Objects.Where(o => o.transform.root == root.transform).Select(o => o.GetComponent<Animation>()?.playing).FirstOrDefault(c => c != null);
            var state = $"{root.name} ({p.x:0.00}, {p.y:0.00}, {p.z:0.00}) {clip}";
            // Also printed for a root first seen after the scene began, such as a copy made by
            // Instantiate, since it has no earlier state.
            if (!fresh && shown.GetValueOrDefault(root) != state) Console.WriteLine(state);
            shown[root] = state;
        }
    }

    static void Level1()
    {
        // GameOver starts hidden, so Show skips it and GameObject.Find cannot reach it; Victory
        // goes only to TestDeplacement.
        var texts = new[] { "GameOver", "Timer", "Deaths", "Victory" }.Select(n => new GameObject(n).AddComponent<Text>()).ToArray();
        texts[0].text = "Game Over";
        texts[0].gameObject.SetActive(false);
        var camera = new GameObject("Main Camera").AddComponent<CameraController>();
        camera.gameOverText = texts[0];
        camera.timer = texts[1];
        camera.nbdeath = texts[2];

        var player = new GameObject("Cyborg");
        // The controller is two units tall and centred here, so its bottom at y = 28 rests on the
        // first Floor tile, which spans z from 70 to 86.
        player.transform.position = new Vector3(18, 29, 77);
        player.AddComponent<CharacterController>();
        // Children keep local offsets, so Cible stays 3 above and 6 behind the player and Cible2 1
        // above as the player turns; Perso's Animation is the one handed to the controller.
        var anim = Child(player, "Perso", 0, 0, 0).AddComponent<Animation>();
        Child(player, "Cible", 0, 3, -6);
        Child(player, "Cible2", 0, 1, 0);
        if (Controller == "Movetest")
        {
            var move = player.AddComponent<Movetest>();
            (move.speed, move.speedRun, move.speedRotate, move.anim) = (5, 10, 90, anim);
        }
        else if (Controller == "DeplacementCharacter")
        {
            var move = player.AddComponent<DeplacementCharacter>();
            (move.speed, move.speedRun, move.speedRotate, move.speedJump, move.anim) = (5, 10, 90, 20, anim);
        }
        else
        {
            // Only this controller gets gravity, the player object itself and the Victory text.
            var move = player.AddComponent<TestDeplacement>();
            (move.speed, move.speedRun, move.speedRotate, move.gravity, move.speedJump) = (5, 10, 90, 20, 8);
            (move.anim, move.Cyborg, move.victory) = (anim, player, texts[3]);
        }
        new GameObject("Teleporter").AddComponent<Teleporter>();

        // The lane, from the respawn point towards +z; floors' tops are at y = 28.
        Tile("Floor", 70, 16);
        Tile("InversionT", 86, 2, "InversionT");
        Tile("Floor", 88, 2);
        Tile("InversionF", 90, 2, "InversionF");
        Tile("Floor", 92, 4);
        var plate = Tile("PlateDown", 96, 2).AddComponent<PlateDown>();
        plate.spawnee = plate.gameObject;
        Tile("Floor", 98, 4);
        var trap = Tile("Trap", 102, 2, "trapped");
        trap.AddComponent<TrapPlate>();
        trap.AddComponent<Animation>();
        Tile("Floor", 104, 4);
        // The panel is parented to an empty Porte root at the origin with no rotation, so it keeps
        // the world position Box gave it, and Show reports the door's clip under Porte.
        var door = new GameObject("Porte");
        door.AddComponent<Animation>();
        var panel = Tile("Door", 108, 2, "DoorTrapped");
        panel.transform.parent = door.transform;
        panel.AddComponent<Porte>();
        Tile("Floor", 110, 4);
        Tile("T1", 114, 2);

        // Around the teleport destinations: the other pads, none under a destination, and the end.
        Box("Floor", 18.5f, 27.5f, 767, 21, 1, 50);
        var pads = new[] { "T1bis", "T2", "T2bis", "T3", "T3bis", "T4", "T4bis", "T5", "T5bis", "End" };
        // Ten pads at x 17.5 and z 748, 752 and so on up to 784 for End, the only one tagged End;
        // their tops are at 28, like the floor.
        for (int i = 0; i < pads.Length; i++) Box(pads[i], 17.5f, 27.5f, 748 + 4 * i, 1, 1, 1, pads[i] == "End" ? "End" : "Untagged");
        // Spans y -10 to 0 and z -70 to 930, so a fall from the lane or from the teleport area
        // lands on this dead-tagged box.
        Box("Void", 18, -5, 430, 400, 10, 1000, "dead");

        // Off the lane.
        Box("Lift", 30, 23, 77, 3, 1, 3).AddComponent<MovePlate>();
        Box("Slider", 40, 27.5f, 90, 3, 1, 3).AddComponent<MovePlate2>();
        Box("Stepper", 40, 27.5f, 100, 3, 1, 3).AddComponent<NewBehaviourScript>();
        Box("Sphere", 70, 29, 80, 1, 1, 1).AddComponent<SphereDeplacement>();
        // The wall at z 95.5 lies ahead of the sphere at z 80; the two side walls at x 59.5 and
        // 80.5 span z 65 to 95, and only the east one is tagged Rebound2.
        Box("Wall", 70, 29, 95.5f, 21, 3, 1, "Rebound");
        Box("Wall", 59.5f, 29, 80, 1, 3, 30, "Rebound");
        Box("Wall", 80.5f, 29, 80, 1, 3, 30, "Rebound2");
    }

    static GameObject Child(GameObject parent, string name, float x, float y, float z)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(x, y, z);
        return child;
    }

    /// <summary>
    /// A tile spans x 16 to 20 and z from z to z + length: Tile("Floor", 70, 16) is centred at z
    /// 78, and the calls above leave no gaps from 70 to 116.
    /// </summary>
    static GameObject Tile(string name, float z, float length, string tag = "Untagged") => Box(name, 18, 27.5f, z + length / 2, 4, 1, length, tag);

    static GameObject Box(string name, float x, float y, float z, float width, float height, float depth, string tag = "Untagged")
    {
        var box = new GameObject(name) { tag = tag };
        box.transform.position = new Vector3(x, y, z);
        box.transform.localScale = new Vector3(width, height, depth);
        // Every box gets a BoxCollider, so the character controller stands on it or is stopped by
        // it, and the host sends collisions for it.
        box.AddComponent<BoxCollider>();
        return box;
    }
}
