// Stand-in for the Unity player, the host program: it boots the first scene (a GameObject carrying McLauncher),
// runs frames, takes typed input (taps on NGUI widgets, EasyTouch gestures, text) and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace UnityPlayer
{
    public sealed class Player
    {
        private readonly TextWriter output;

        public Player(TextWriter output)
        {
            this.output = output;
        }

        public bool Quit { get; private set; }

        /// <summary>
        /// Loads the first scene: the root objects listed in Resources/Scene/scene_launcher, one of them carrying McLauncher.
        /// </summary>
        public void Boot(string resources = null, string data = null)
        {
            if (resources != null)
            {
                Resources.RootPath = resources;
            }
            if (data != null)
            {
                Application.persistentDataPath = data;
            }
            System.Reflection.Assembly.Load("Assembly-CSharp");
            var scene = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scene/scene_launcher"));
            foreach (Transform root in scene.transform.Cast<Transform>().ToList())
            {
                root.SetParent(null);
            }
            UnityEngine.Object.Destroy(scene);
        }

        /// <summary>
        /// Runs game time at 30 frames a second (FrameHost waits on real time only while network requests are pending).
        /// </summary>
        public void Run(float seconds)
        {
            FrameHost.Run(seconds);
            Quit = FrameHost.QuitRequested;
        }

        public void Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return;
            }
            string arg = words.Length > 1 ? words[1] : null;
            string rest = words.Length > 2 ? words[2] : string.Empty;
            switch (words[0])
            {
                case "run":
                    Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "click":
                    NguiHost.Click(Require(arg));
                    break;
                case "input":
                    Require(arg).GetComponent<UIInput>().value = rest;
                    break;
                case "select":
                    Require(arg).GetComponent<UIPopupList>().value = rest;
                    break;
                case "slide":
                    Require(arg).GetComponent<UISlider>().value = float.Parse(rest, CultureInfo.InvariantCulture);
                    break;
                case "tap":
                    GameObject tapped = Require(arg);
                    Input.mousePosition = ScreenPoint(tapped);
                    EasyTouchHost.Tap(tapped, ScreenPoint(tapped));
                    break;
                case "swipe":
                    GameObject swiped = arg == "-" ? null : Require(arg);   // "-": a swipe on empty space, from the screen's corner
                    string[] delta = rest.Split(' ');
                    EasyTouchHost.Swipe(swiped, swiped == null ? Vector2.zero : ScreenPoint(swiped), new Vector2(
                        float.Parse(delta[0], CultureInfo.InvariantCulture), float.Parse(delta[1], CultureInfo.InvariantCulture)));
                    break;
                case "drag":
                    // a swipe from one 3D object onto the screen point of another, as a finger drags one part onto the next
                    GameObject dragged = Require(arg);
                    EasyTouchHost.Swipe(dragged, ScreenPoint(dragged), ScreenPoint(Require(rest)) - ScreenPoint(dragged));
                    break;
                case "screen":
                    PrintScreen();
                    break;
                case "quit":
                    FrameHost.ApplicationQuit();
                    Quit = true;
                    break;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        /// <summary>
        /// An active object by name, or by path below a root ("root/child/leaf"); the newest when several match.
        /// "PATH#N": the Nth active child (from 1) named as the path's last part, e.g. the cells of a grid; "PATH#N/CHILD" a child of that one.
        /// </summary>
        public static GameObject Find(string nameOrPath)
        {
            int hash = nameOrPath.LastIndexOf('#');
            int slash = nameOrPath.LastIndexOf('/');
            if (hash > 0 && hash < slash)
            {
                // "PATH#N/CHILD": a child below the Nth cell
                int next = nameOrPath.IndexOf('/', hash);
                Transform below = Find(nameOrPath.Substring(0, next))?.transform.Find(nameOrPath.Substring(next + 1));
                return below != null && below.gameObject.activeInHierarchy ? below.gameObject : null;
            }
            if (hash > slash && slash > 0)
            {
                string name = nameOrPath.Substring(slash + 1, hash - slash - 1);
                return Find(nameOrPath.Substring(0, slash))?.transform.Cast<Transform>().Select(t => t.gameObject)
                    .Where(go => go.name == name && go.activeInHierarchy).ElementAtOrDefault(int.Parse(nameOrPath.Substring(hash + 1)) - 1);
            }
            string[] parts = nameOrPath.Split(new[] { '/' }, 2);
            var found = ActiveObjects().Where(go => go.name == parts[0]);
            if (parts.Length > 1)
            {
                found = found.Select(go => go.transform.Find(parts[1])).Where(t => t != null).Select(t => t.gameObject);
            }
            return found.LastOrDefault(go => go.activeInHierarchy);
        }

        private static GameObject Require(string nameOrPath)
        {
            GameObject go = Find(nameOrPath);
            if (go == null)
            {
                throw new InvalidOperationException("no active object " + nameOrPath);
            }
            return go;
        }

        private static IEnumerable<GameObject> ActiveObjects()
        {
            return UnityEngine.Object.FindObjectsOfType<GameObject>();
        }

        private static Vector2 ScreenPoint(GameObject go)
        {
            Camera camera = Camera.main;
            return camera == null ? new Vector2(Screen.width / 2f, Screen.height / 2f) : (Vector2)camera.WorldToScreenPoint(go.transform.position);
        }

        /// <summary>
        /// Each active root with its active views and widgets: images, labels with their text, buttons, toggles, inputs.
        /// </summary>
        public void PrintScreen()
        {
            foreach (GameObject root in ActiveObjects().Where(go => go.transform.parent == null))
            {
                var lines = new List<string>();
                Collect(root.transform, root.name, lines);
                if (lines.Count == 0)
                {
                    continue;
                }
                output.WriteLine("[" + root.name + "]");
                lines.ForEach(output.WriteLine);
            }
        }

        private static void Collect(Transform node, string path, List<string> lines)
        {
            GameObject go = node.gameObject;
            if (go.GetComponent<UIPanel>() != null)
            {
                lines.Add("  view   " + path);
            }
            var texture = go.GetComponent<UITexture>();
            if (texture != null && texture.mainTexture != null)
            {
                lines.Add("  image  " + path + " = " + texture.mainTexture.name);
            }
            var label = go.GetComponent<UILabel>();
            if (label != null && !string.IsNullOrEmpty(label.text))
            {
                lines.Add("  label  " + path + " = " + label.text.Replace("\n", "\\n"));
            }
            if (go.GetComponent<UIButton>() != null)
            {
                lines.Add("  button " + path);
            }
            var toggle = go.GetComponent<UIToggle>();
            if (toggle != null)
            {
                lines.Add("  toggle " + path + " = " + (toggle.value ? "on" : "off"));
            }
            var input = go.GetComponent<UIInput>();
            if (input != null)
            {
                lines.Add("  input  " + path + " = " + input.value);
            }
            for (int i = 0; i < node.childCount; i++)
            {
                Transform child = node.GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    Collect(child, path + "/" + child.name, lines);
                }
            }
        }
    }
}
