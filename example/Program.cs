// The start: a console program that does the Unity engine's part for this game. It registers the
// seven scenes, loads the main menu and runs frames as the player types one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Game
    {
        // An argument names the scene to start in, as pressing Play in that scene in the editor.
        static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : "S1_MainMenu");
            string line;
            while (!Host.Quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Do(line);
            }
        }

        // Registers the scenes in build order, loads the given one (the main menu by default) and
        // runs its first frame.
        public static void Start(string scene = "S1_MainMenu")
        {
            Host.Reset();
            SceneBuilder.Register();
            Application.LoadLevel(scene);
            Host.Run(2 / 60f);
        }

        // Runs one typed command.
        public static void Do(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "press":
                    GameObject pressed = GameObject.Find(arg);
                    Button button = pressed ? pressed.GetComponent<Button>() : null;
                    if (button && button.enabled) button.onClick.Invoke();
                    else Console.WriteLine("No active, enabled button " + arg);
                    Host.Frame();
                    break;
                case "key":
                    KeyCode key;
                    if (!Enum.TryParse(arg, out key)) { Console.WriteLine("No key " + arg); break; }
                    Input.SetKey(key, true);
                    Host.Frame();
                    Input.SetKey(key, false);
                    break;
                case "fire":
                    Input.SetMouseButton(0, true);
                    Host.Run(Seconds(arg));
                    Input.SetMouseButton(0, false);
                    break;
                case "aim":
                    GameObject player = GameObject.FindGameObjectWithTag("Player");
                    GameObject target = GameObject.Find(arg);
                    if (player && target) player.transform.LookAt(target.transform);
                    else Console.WriteLine("Cannot aim at " + arg);
                    break;
                case "wait":
                    Host.Run(Seconds(arg));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("Commands: press NAME, key NAME, fire SECONDS, aim NAME, wait SECONDS, show, quit");
                    break;
            }
        }

        static float Seconds(string arg)
        {
            float seconds;
            return float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) ? seconds : 0;
        }

        // Prints the scene, its tree of active objects, the GUI boxes and the PlayerPrefs.
        static void Show()
        {
            Console.WriteLine("Scene " + Application.loadedLevelName);
            foreach (GameObject root in Host.Roots) Show(root.transform, 1);
            foreach (Rect box in Host.Boxes) Console.WriteLine("GUI box at " + box.x + ", " + box.y + " size " + box.width + " x " + box.height);
            Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
        }

        static void Show(Transform t, int depth)
        {
            if (!t.gameObject.activeSelf) return;
            string line = new string(' ', depth * 2) + t.name;
            if (t.tag != "Untagged") line += " [" + t.tag + "]";
            Text text = t.GetComponent<Text>();
            if (text) line += " \"" + text.text + "\"";
            Image image = t.GetComponent<Image>();
            if (image) line += " fill " + image.fillAmount + " colour " + image.color;
            Button button = t.GetComponent<Button>();
            if (button) line += button.enabled ? " (button)" : " (button off)";
            Console.WriteLine(line);
            for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
        }
    }
}
