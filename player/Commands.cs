// The start's typed commands: type, click, key, wait, pause, resume, scene, show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Host
{
    public class Commands
    {
        /// <summary>Runs one command; returns the seconds of frames to run before the next one.</summary>
        public float Run(string line)
        {
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return 0;
            }
            string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string rest = line.Length > words[0].Length ? line.Substring(words[0].Length + 1) : string.Empty;
            lock (PlayerLoop.sync)
            {
                switch (words[0])
                {
                    case "type":
                        Type(words.Length > 1 ? words[1] : string.Empty, words.Length > 2 ? words[2] : string.Empty);
                        return 0;
                    case "click":
                        Click(rest.Trim());
                        return 0;
                    case "key":
                        Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest.Trim()));
                        return 0;
                    case "wait":
                        return float.Parse(rest.Trim(), CultureInfo.InvariantCulture);
                    case "pause":
                        PlayerLoop.Pause(true);
                        return 0;
                    case "resume":
                        PlayerLoop.Pause(false);
                        return 0;
                    case "scene":
                        PlayerLoop.LoadLevel(rest.Trim());
                        return 0;
                    case "show":
                        Console.Write(Show());
                        return 0;
                    case "quit":
                        PlayerLoop.quitRequested = true;
                        return 0;
                }
            }
            Console.WriteLine("? " + line);
            return 0;
        }

        /// <summary>Sets the value of the input on the active object of that name.</summary>
        private static void Type(string objectName, string value)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null)
            {
                Console.WriteLine("? no active input " + objectName);
                return;
            }
            go.GetComponent<UIInput>().value = value;
        }

        /// <summary>A button: calls the public handler of that name on an active script of the scene.</summary>
        private static void Click(string handler)
        {
            foreach (GameObject go in new List<GameObject>(PlayerLoop.sceneObjects))
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
                {
                    MethodInfo method = m.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public, null, System.Type.EmptyTypes, null);
                    if (method != null && m.enabled)
                    {
                        PlayerLoop.Invoke(m, handler, null);
                        return;
                    }
                }
            }
            Console.WriteLine("? no active handler " + handler);
        }

        /// <summary>The screen as text: each active object, indented under its parent, with its label, 3D text, sprite name or input.</summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("== ").Append(PlayerLoop.loadedScene).Append('\n');
            foreach (GameObject go in PlayerLoop.sceneObjects)
            {
                if (go.transform.parent == null)
                {
                    Show(go, 0, sb);
                }
            }
            return sb.ToString();
        }

        private static void Show(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeSelf)
            {
                return;
            }
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (UILabel label in go.GetComponents<UILabel>())
            {
                if (!string.IsNullOrEmpty(label.text))
                {
                    sb.Append(": ").Append(label.text.Replace("\n", " / "));
                }
            }
            foreach (TextMesh mesh in go.GetComponents<TextMesh>())
            {
                if (!string.IsNullOrEmpty(mesh.text))
                {
                    sb.Append(": ").Append(mesh.text);
                }
            }
            foreach (UISprite sprite in go.GetComponents<UISprite>())
            {
                if (!string.IsNullOrEmpty(sprite.spriteName))
                {
                    sb.Append(" <").Append(sprite.spriteName).Append('>');
                }
            }
            foreach (UIInput input in go.GetComponents<UIInput>())
            {
                sb.Append(" [").Append(input.value).Append(']');
            }
            sb.Append('\n');
            foreach (GameObject child in PlayerLoop.sceneObjects)
            {
                if (child.transform.parent == go.transform)
                {
                    Show(child, depth + 1, sb);
                }
            }
        }
    }
}
