// The host: does the Unity editor's part, building the menu and level scenes, and turns typed commands into clicks, keys, time and contacts.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Loads the menu, then reads one command per line until input ends or quit; each acting
    /// command gets one frame so its effects settle before the next line.
    /// </summary>
    static void Main()
    {
        // Invariant culture makes wait parse "0.02" and makes show print "volume 0.01" with a dot
        // on any locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Index 0 is the menu and 1 to 10 are level1 to level10; LoadLevel by name looks names up
        // in this table.
        PlayerLoop.levels = new string[11];
        PlayerLoop.levels[0] = "mainmenu";
        for (int i = 1; i <= 10; i++)
        {
            PlayerLoop.levels[i] = "level" + i;
        }
        PlayerLoop.buildLevel = Build;
        // LoadLevel only queues index 0; this Frame builds the menu at its end and runs Start, but
        // no Update yet.
        Application.LoadLevel(0);
        PlayerLoop.Frame();

        string line;
        float seconds = 0;
        while ((line = Console.ReadLine()) != null && line != "quit")
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (word.FirstOrDefault())
            {
                case null:
                    continue;
                case "show":
                    Show();
                    continue;
                // Runs round(seconds / frameTime) frames, so 4.9 s is 245 frames at 0.02 s; a
                // missing or bad number falls through to the unknown-command message.
                case "wait" when word.Length == 2 && float.TryParse(word[1], out seconds):
                    for (int i = 0; i < Math.Round(seconds / PlayerLoop.frameTime); i++)
                    {
                        PlayerLoop.Frame();
                    }
                    continue;
                case "click" when word.Length == 3:
                    Click(Find(word[1]), word[2]);
                    break;
                // The parse in the guard stores the key; the frame below lets Update read it, then
                // Frame resets it to None, so a key lasts one frame.
                case "key" when word.Length == 2 && Enum.TryParse(word[1], out PlayerLoop.key):
                    break;
                case "enter" when word.Length == 2:
                // Both labels share one body: the player is one side of every contact, and word[0]
                // picks the message.
                case "exit" when word.Length == 2:
                    GameObject player = Find("player"), other = Find(word[1]);
                    if (player != null && other != null)
                    {
                        PlayerLoop.Touch(player, other, word[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit");
                    }
                    break;
                default:
                    Console.WriteLine("unknown command " + line);
                    break;
            }
            // Reached by every command that breaks out of the switch, unknown ones included; show,
            // wait and blank lines continue past it.
            PlayerLoop.Frame();
        }
    }

    static void Build(int level)
    {
        if (level == 0)
        {
            mainmenu menu = new GameObject("menu").AddComponent<mainmenu>();
            // Listed names start inactive; every other null GameObject or Text field gets a new
            // object named after the field.
            Wire(menu, "quitdialog", "helpdialog", "levelselection", "rickshaselection", "loading", "settingdiag", "rickshaw2", "rickshawlock", "prev", "soundOff");
            new GameObject("showroom").AddComponent<rotate>().mid = menu.rickshaw1;
            menu.rickshaw1.AddComponent<tyre>().wheelTransform = new GameObject[] { new GameObject("wheel1"), new GameObject("wheel2"), new GameObject("wheel3") };
            return;
        }
        gameplan game = new GameObject("player").AddComponent<gameplan>();
        Wire(game, "lvlcom1", "pausepanel", "lvlfail", "cam2", "cam3");
        // RPB's check for vehicle depends on this tag on the player.
        game.gameObject.tag = "vehicle";
        game.idleman.tag = "male";
        game.idlefemale.tag = "female";
        game.idlefemale2.tag = "female2";
        game.idlemale2.tag = "male2";
        GameObject[] targets = { game.target1, game.target2, game.target3, game.target4, game.target5 };
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].tag = "Target" + (i + 1);
            targets[i].AddComponent<Collider>();
        }
        game.endpoint.AddComponent<RPB>();

        GameObject traffic = new GameObject("traffic");
        traffic.AddComponent<AudioSource>();
        GameObject horn = new GameObject("horn");
        // Because horn sits under traffic, a GetComponentInParent lookup from horn reaches
        // traffic's AudioSource.
        horn.transform.parent = traffic.transform;
        horn.AddComponent<horan>();

        GameObject walker = new GameObject("walker");
        SWS.splineMove path = walker.AddComponent<SWS.splineMove>();
        // The 59 points on a radius-10 circle lie about 1.06 apart; at speed 2 a frame moves 0.04,
        // so each leg takes 27 frames and 3 s of walking ends just past waypoint 5.
        path.waypoints = new Vector3[59];
        for (int i = 0; i < path.waypoints.Length; i++)
        {
            double angle = 2 * Math.PI * i / path.waypoints.Length;
            path.waypoints[i] = new Vector3((float)Math.Cos(angle) * 10, 0, (float)Math.Sin(angle) * 10);
        }
        path.speed = 2;
        TrafficAIReverse ai = walker.AddComponent<TrafficAIReverse>();
        ai.obj = ai.walk = path;

        foreach (GameObject o in new[] { game.idleman, game.idlefemale, game.idlefemale2, game.idlemale2, walker })
        {
            o.AddComponent<Animation>();
        }
        // Touch does nothing unless both sides have an enabled Collider, so every object a contact
        // command can name gets one, the player included.
        foreach (GameObject o in new[] { game.gameObject, game.idleman, game.idlefemale, game.idlefemale2, game.idlemale2, game.endpoint, horn, walker })
        {
            o.AddComponent<Collider>();
        }
    }

    /// <summary>
    /// Fills only fields that are still null, so values the script set itself survive; fields of
    /// other types are left alone.
    /// </summary>
    static void Wire(MonoBehaviour script, params string[] hidden)
    {
        foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
        {
            if (field.FieldType == typeof(GameObject))
            {
                GameObject o = new GameObject(field.Name);
                o.SetActive(!hidden.Contains(field.Name));
                field.SetValue(script, o);
            }
            if (field.FieldType == typeof(Text))
            {
                field.SetValue(script, new GameObject(field.Name).AddComponent<Text>());
            }
        }
    }

    static GameObject Find(string name)
    {
        // Takes the first match in creation order; with no match it prints a notice and returns
        // null, which Click and enter/exit then skip.
        GameObject found = PlayerLoop.objects.Find(o => o.name == name);
        if (found == null)
        {
            Console.WriteLine("unknown object " + name);
        }
        return found;
    }

    static void Click(GameObject target, string method)
    {
        if (target == null)
        {
            return;
        }
        // Scripts are tried in the order they were added, and only the first with a public
        // parameterless method of that name is called.
        foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>())
        {
            MethodInfo found = script.GetType().GetMethod(method, Type.EmptyTypes);
            if (found != null)
            {
                found.Invoke(script, null);
                return;
            }
        }
        Console.WriteLine("unknown method " + method);
    }

    static void Show()
    {
        foreach (GameObject o in PlayerLoop.objects)
        {
            string line = o.name + ": " + (o.activeSelf ? "on" : "off");
            foreach (Component c in o.components)
            {
                if (c is Text text && text.text != null)
                {
                    line += " text " + text.text;
                }
                if (c is Animation animation)
                {
                    line += (animation.clip != null ? " animation " + animation.clip : "") + (animation.enabled ? "" : " animation stopped");
                }
                if (c is AudioSource audio && audio.isPlaying)
                {
                    line += " audio playing";
                }
                if (c is Collider collider && !collider.enabled)
                {
                    line += " collider off";
                }
                if (c is SWS.splineMove walk)
                {
                    line += " waypoint " + walk.currentPoint + " position " + o.transform.position;
                }
            }
            if (o.transform.eulerAngles.magnitude > 0)
            {
                line += " rotation " + o.transform.eulerAngles;
            }
            Console.WriteLine(line);
        }
        // The tests cut the output after this line, which always starts with level; prefs print
        // sorted by key.
        Console.WriteLine("level " + Application.loadedLevel + " timeScale " + Time.timeScale + " volume " + AudioListener.volume
            + " prefs " + string.Join(" ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
    }
}
