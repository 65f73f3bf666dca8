// The start's typed commands: type, click, key, wait, pause, resume, scene, show, and the shot input: aim, spin,
// power, place, pocket, shoot.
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
                        KeyCode key;
                        if (Enum.TryParse(rest.Trim(), out key))
                        {
                            Input.Press(key);
                            return 0;
                        }
                        break;
                    case "wait":
                        float seconds;
                        if (float.TryParse(rest.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        {
                            return seconds;
                        }
                        break;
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
                    case "aim":
                    case "spin":
                    case "power":
                    case "place":
                    case "pocket":
                    case "shoot":
                        double[] numbers = Numbers(rest);
                        if (numbers != null && numbers.Length >= (words[0] == "spin" || words[0] == "place" ? 2 : words[0] == "shoot" ? 0 : 1) && Shot(words[0], numbers))
                        {
                            return 0;
                        }
                        break;
                }
            }
            Console.WriteLine("? " + line);
            return 0;
        }

        /// <summary>The numbers of a shot command, or null when one is not a number.</summary>
        private static double[] Numbers(string text)
        {
            string[] words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            double[] numbers = new double[words.Length];
            for (int i = 0; i < words.Length; i++)
            {
                if (!double.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
                {
                    return null;
                }
            }
            return numbers;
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

        /// <summary>The cue held back by "power", let go by "shoot".</summary>
        private static GameObject held;

        /// <summary>
        /// The shot input, as touches on the table's pieces: aim (degrees, 0 along +x, 90 towards the rack: a touch on
        /// the table that far from the cue ball), spin (x y in ball radii: a touch on the hit point), power (0..1: the
        /// cue at the side pulled back and held), place (x y in metres: the cue ball in hand dragged there), pocket
        /// (1..6: a tap on the pocket), shoot (the held cue let go).
        /// </summary>
        private static bool Shot(string what, double[] a)
        {
            if (ClientMoveBall.current == null || !ClientMoveBall.current.gameObject.activeInHierarchy)
            {
                return false;
            }
            Vector3 cue = ClientMoveBall.Ball[0].transform.position;
            switch (what)
            {
                case "aim":
                    double r = a[0] * Math.PI / 180;
                    return Touch(typeof(ClientClickManager), false, new Vector3(cue.x + ClientClickManager.CUR_MAGNITUDE * (float)Math.Cos(r), cue.y + ClientClickManager.CUR_MAGNITUDE * (float)Math.Sin(r), 0f));
                case "spin":
                    Vector3 h = Piece(typeof(HitPoint))?.transform.position ?? Vector3.zero;
                    return Touch(typeof(HitPoint), false, new Vector3(h.x + HitPoint.RADIUS * (float)a[0], h.y + HitPoint.RADIUS * (float)a[1], 0f));
                case "power":
                    Vector3 s = Piece(typeof(Stick))?.transform.position ?? Vector3.zero;
                    return Touch(typeof(Stick), true, s, new Vector3(s.x, s.y - Stick.LENGTH * (float)a[0], 0f));
                case "place":
                    return Touch(typeof(EightBallMoveCueBall), false, cue, new Vector3((float)(a[0] * 10 + 1.25), (float)(a[1] * 10), 0f));
                case "pocket":
                    return Touch(typeof(CallHole), false, CallHole.hole((int)a[0]));
                default:
                    if (held == null)
                    {
                        return false;
                    }
                    Send(held, "OnMouseUp");
                    held = null;
                    return true;
            }
        }

        private static MonoBehaviour Piece(Type type)
        {
            foreach (GameObject go in new List<GameObject>(PlayerLoop.sceneObjects))
            {
                foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
                {
                    if (type.IsInstanceOfType(m) && go.activeInHierarchy)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        /// <summary>A touch on the piece's object, as Unity delivers it: down at the first point, dragged through the rest, up (unless held), a frame each.</summary>
        private static bool Touch(Type type, bool hold, params Vector3[] points)
        {
            MonoBehaviour piece = Piece(type);
            if (piece == null)
            {
                return false;
            }
            for (int i = 0; i < points.Length; i++)
            {
                Input.Touch(points[i]);
                Send(piece.gameObject, i == 0 ? "OnMouseDown" : "OnMouseDrag");
            }
            if (hold)
            {
                held = piece.gameObject;
            }
            else
            {
                Send(piece.gameObject, "OnMouseUp");
            }
            return true;
        }

        private static void Send(GameObject go, string message)
        {
            foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
            {
                PlayerLoop.Invoke(m, message, null);
            }
            PlayerLoop.Frame();
        }

        /// <summary>The screen as text: each active object, indented under its parent, with its label, 3D text, sprite name or input, then in a game the balls and the cue.</summary>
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
            if (ClientMoveBall.current != null && ClientMoveBall.current.gameObject.activeInHierarchy)
            {
                // The table: each ball's place in metres (x across, y along the cloth) or its pocket, then the cue.
                for (int i = 0; i < 16; i++)
                {
                    AssemblyCSharp.myProgram.ballinfo b = AssemblyCSharp.myProgram.balls.ball[i];
                    sb.Append("ball ").Append(i).Append(b.in_game != 0 ? string.Format(CultureInfo.InvariantCulture, ": {0:0.0000} {1:0.0000}", b.r.x, b.r.y) : ": pocketed").Append('\n');
                }
                sb.Append(string.Format(CultureInfo.InvariantCulture, "cue: aim {0:0.0} spin {1:0.00} {2:0.00} power {3:0.00}{4}\n", ClientClickManager.alpha * 180 / Math.PI, HitPoint.hitx,
                    HitPoint.hity, Stick.power, ClientMoveBall.shoted ? " (balls rolling)" : string.Empty));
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
