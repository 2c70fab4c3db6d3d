// The host's part: it builds the two levels in code as the engine would load their scenes, runs
// frames, hands typed input to the scripts and plays the parts of the game outside src/.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Seconds of game time per frame. The "wait S" command runs S divided by this, rounded,
    /// frames, so "wait 1" runs 50 frames.
    /// </summary>
    public const float dt = 0.02f;
    /// <summary>
    /// BuildMenu and BuildBattle fill these as each level is built, so that State can report on the
    /// parts after the engine has built them.
    /// </summary>
    public static GameObject menuAudio, player, heli, heli2, gunBullet, hitTarget, crate;
    public static PlayerRotation playerRotation;
    public static PlayerProperties playerProperties;

    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        // The loop ends when a script calls Application.Quit, which sets Engine.quit, or when
        // input runs out.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>
    /// Sets the screen, loads level 0 and runs its first frame.
    /// </summary>
    public static string Start()
    {
        // Reset clears the scene, coroutines, pending destroys and prefs, and sets quit to false,
        // so a repeated Start begins from nothing.
        Engine.Reset();
        Screen.width = 1920;
        Screen.height = 1080;
        Engine.levels = new Action[] { BuildMenu, BuildBattle };
        // LoadLevel only marks the level. The engine builds it at the end of the first frame, and
        // its behaviours get Awake, Start and Update only in the second frame, so two frames run
        // before the state is read.
        Application.LoadLevel(0);
        Frames(2);
        return State();
    }

    /// <summary>
    /// Runs one command: a frame with its input, then one more so that what it set takes effect.
    /// </summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word after the command is parsed as an invariant-culture number, so "1.5" reads
        // the same in any locale. A word that does not parse, such as "on", becomes 0.
        var numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : 0).ToArray();
        var on = words.Length > 1 && words[1] == "on";
        // An empty line gives null here and falls through to the default, which returns the usage
        // text and runs no frame.
        switch (words.FirstOrDefault())
        {
            case "tap":
                // The point is in GUI space, with its origin at the top left. During the next
                // frame's OnGUI, any button whose rect holds this point counts as pressed.
                GUI.click = new Vector2(numbers[0], numbers[1]);
                break;
            case "back":
                Input.keys.Add(KeyCode.Escape);
                break;
            case "drag":
                Input.touches.Add(new Touch { position = new Vector2(numbers[0], numbers[1]), deltaPosition = new Vector2(numbers[2], numbers[3]) });
                break;
            case "wait":
                // This branch returns at once, without the two extra frames that the other
                // commands get.
                Frames((int)Math.Round(numbers[0] / dt));
                return State();
            case "hit":
                // The bullet receives OnCollisionEnter with the object of that name as the thing
                // it struck.
                gunBullet.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find(words[1]) });
                break;
            case "attack":
                // Both flags follow the same on/off word.
                HeliInstantiate.isRotateTowardsPlayer = HeliGunController.isWait = on;
                break;
            case "pause":
                playerRotation.isPause = on;
                break;
            case "orb":
                OrbController.isFire = on;
                break;
            default:
                return "commands: tap X Y, back, drag X Y DX DY, wait S, hit NAME, attack on|off, pause on|off, orb on|off";
        }
        // The input is read in the first frame and cleared at its end. The second frame lets what
        // the input started, such as coroutines due no earlier than the next frame, show before
        // State reads it.
        Frames(2);
        return State();
    }

    static void Frames(int count)
    {
        for (var i = 0; i < count && !Engine.quit; i++)
        {
            Engine.Frame(dt);
        }
    }

    public static string State()
    {
        if (Application.loadedLevel == 0)
        {
            return $"menu: music {PlayerPrefs.GetString("MusicOn")}, MenuAudio {On(menuAudio)}, sound {PlayerPrefs.GetString("SoundOn")}, "
                + $"volume {AudioListener.volume}, quit dialog {(MainMenu.isQuit ? "on" : "off")}";
        }
        // The heli's sound is looked up under its muzzle flash and heli2's under its Gun, which
        // matches where BuildBattle puts each one.
        return $"battle: heli flash {On(heli, "Gun/muzzleFlash")} sound {On(heli, "Gun/muzzleFlash/HeliGunSound")}, "
            + $"bullet {On(gunBullet)} at {gunBullet.transform.position}; heli2 flash {On(heli2, "Gun/muzzleFlash")} sound {On(heli2, "Gun/HeliGunSound")}; "
            + $"player {player.transform.rotation} health {playerProperties.playerHealth}; Crate {On(crate)}, HitTarget {On(hitTarget)}, "
            + $"explosion {On(GameObject.Find("Explosion(Clone)"))}";
    }

    static string On(GameObject part, string path = null)
    {
        // A missing part reads "off". When a path is given, the child found at that path under
        // part is checked instead of part itself.
        return part && (path == null ? part : part.transform.Find(path).gameObject).activeSelf ? "on" : "off";
    }

    static void BuildMenu()
    {
        var menu = new GameObject("Menu").AddComponent<MainMenu>();
        menu.mySkin = new GUISkin();
        menu.MenuAudio = menuAudio = new GameObject("MenuAudio");
    }

    static void BuildBattle()
    {
        player = Part("Player", null, new Vector3(0, 1, 0));
        playerRotation = player.AddComponent<PlayerRotation>();
        player.AddComponent<MouseLock>().SPlayerRotation = playerRotation;
        playerProperties = player.AddComponent<PlayerProperties>();
        playerProperties.SPlayerRotation = playerRotation;
        player.AddComponent<Rigidbody>();

        // This helicopter faces the player, 100 units down its z axis.
        heli = Part("Heli", null, new Vector3(0, 10, 100));
        // A 180-degree turn about y points the heli's z axis from z = 100 back towards the player
        // near the origin.
        heli.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
        var gun = heli.AddComponent<HeliGunController>();
        gun.backFan = Part("BackFan", heli);
        gun.topfan = Part("TopFan", heli);
        gun.heliMuzzelFlash = Part("muzzleFlash", Part("Gun", heli));
        Part("HeliGunSound", gun.heliMuzzelFlash);
        gunBullet = Part("Bullet", null, new Vector3(0, 15, 100));
        // The single bullet starts inactive and serves as both the gun's prefab and its live
        // bullet; heli2 gets the same object. Its Rigidbody makes Engine.Frame move it by velocity
        // times dt.
        gunBullet.SetActive(false);
        gunBullet.AddComponent<Rigidbody>();
        gun.prefebgunBullet = gun.gunBullet = gunBullet;
        gun.targetPoint = player;
        var shot = gunBullet.AddComponent<bullet>();
        hitTarget = Part("HitTarget", null, new Vector3(0, 0, 20));
        shot.hitTarget = hitTarget.transform;
        // The explosion template waits 100 units below the ground.
        shot.prefebExplosion = Part("Explosion", null, new Vector3(0, -100, 0));

        heli2 = Part("Heli2", null, new Vector3(40, 10, 100));
        var wings = heli2.AddComponent<HeliMainWingSpin>();
        wings.backFan = Part("BackFan", heli2);
        wings.topfan = Part("TopFan", heli2);
        var gun2 = Part("Gun", heli2);
        wings.heliMuzzelFlash = Part("muzzleFlash", gun2);
        // Unlike on heli, heli2's sound sits on its Gun, not under the flash.
        Part("HeliGunSound", gun2);
        wings.gunBullet = gunBullet;
        wings.targetPoint = player;
        wings.SPlayerRotation = playerRotation;

        crate = Part("Crate", null, new Vector3(0, 0, 20));
        crate.tag = "Container";
    }

    /// <summary>
    /// A part at its parent's position, or at the given one.
    /// </summary>
    static GameObject Part(string name, GameObject parent, Vector3 position = default)
    {
        var part = new GameObject(name);
        part.transform.parent = parent?.transform;
        // A child starts at its parent's world position. The position argument only counts for
        // parts without a parent, and defaults to the origin.
        part.transform.position = parent ? parent.transform.position : position;
        return part;
    }
}
