/*
 * Drives the game from a text console: Start registers the scenes and loads the loading scene, and
 * Main reads commands on a background thread while the main thread steps frames. After each
 * command Main prints the active objects under MainCanvas. Execute turns a command into one of
 * four things: a wait, a carousel drag, a back key, or a call of a parameterless public method on
 * the n-th shown component of a game type. Find and Screen both walk Shown, which visits
 * MainCanvas descendants depth-first and skips inactive subtrees, so a tap index counts in the
 * same order as the printed list. RealTime decides whether Run sleeps between frames.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Shapes2D;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FourPics.Player
{
    /// <summary>
    /// Unity's part for the game's scripts: it loads the first scene, runs the frames, turns
    /// typed commands into taps and prints the screen as text.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Thirty frames per game second; as milliseconds it truncates to 33, the sleep and poll
        /// time used below.
        /// </summary>
        private const float FrameTime = 1f / 30f;

        /// <summary>
        /// When true, Run sleeps a frame's length after each frame so game time keeps pace with the
        /// clock; when false, frames run back to back.
        /// </summary>
        public static bool RealTime { get; set; }

        public static void Main()
        {
            RealTime = true;
            Start();
            var lines = new BlockingCollection<string>();
            // Console.ReadLine blocks, so a background thread feeds the queue while the main
            // thread keeps stepping frames; IsBackground lets the process end while that read is
            // still waiting.
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                // Marks the end of input, so the loop below stops once the queue is drained.
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            // Waits at most 300 frames, ten seconds of game time, for a NavigationManager to
            // report a screen, then lets one more second run before the first print.
            for (int i = 0; i < 300 && CurrentScreen() == ScreenName.NotSet; i++)
            {
                Run(FrameTime);
            }
            Run(1f);
            Console.Write(Screen());

            // IsCompleted turns true only after input has ended and every queued line has been
            // taken.
            while (!Engine.QuitRequested && !lines.IsCompleted)
            {
                // Waits up to 33 ms for a line; with none, one frame runs so the game keeps moving
                // between commands.
                if (lines.TryTake(out var command, (int)(FrameTime * 1000)))
                {
                    var error = Execute(command);
                    if (error != null)
                    {
                        Console.WriteLine(error);
                        // On an error no time passes and the screen is not printed again.
                        continue;
                    }
                    Run(1f);
                    if (!Engine.QuitRequested)
                    {
                        Console.Write(Screen());
                    }
                }
                else
                {
                    Engine.RunFrame(FrameTime);
                }
            }
        }

        public static void Start()
        {
            Engine.SetScreenSize(1080, 1920);
            Scenes.Register();
            Engine.LoadScene("loading");
        }

        public static void Run(float seconds)
        {
            // Steps in whole frames, so 1 second gives about 30 frames and a zero or negative
            // length runs none; stops early once the game asks to quit.
            for (float time = 0; time < seconds && !Engine.QuitRequested; time += FrameTime)
            {
                Engine.RunFrame(FrameTime);
                if (RealTime)
                {
                    Thread.Sleep((int)(FrameTime * 1000));
                }
            }
        }

        /// <summary>
        /// Runs one typed command; returns what went wrong, or null.
        /// </summary>
        public static string Execute(string command)
        {
            // Split on spaces with empty parts dropped, so "wait   2" still has two words; an
            // empty command has none and ends as unknown.
            var words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length == 2 && words[0] == "wait")
                {
                    // Invariant culture: "wait 0.5" runs half a second, about 15 frames, whatever
                    // the machine's locale; a bad number throws and the catch reports it.
                    Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return null;
                }
                if (words.Length == 2 && words[0] == "drag")
                {
                    // Only the first shown InfinityScroller is dragged.
                    var scroller = Find(typeof(InfinityScroller), 0) as InfinityScroller;
                    if (scroller == null)
                    {
                        return "no carousel on the screen";
                    }
                    // The number is a horizontal delta, as in "drag -300"; begin, drag, one frame,
                    // end replays a single gesture carrying that one delta.
                    var drag = new PointerEventData { delta = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), 0) };
                    scroller.OnBeginDrag(drag);
                    scroller.OnDrag(drag);
                    Engine.RunFrame(FrameTime);
                    scroller.OnEndDrag(drag);
                    return null;
                }
                if (words.Length == 1 && words[0] == "back")
                {
                    // Back is passed to Engine as a release of the Escape key.
                    Engine.ReleaseKey(KeyCode.Escape);
                    return null;
                }

                // Tap form Type[index].Method: "AlbumItem[1].OnClick" gives type AlbumItem, index
                // 1 and method OnClick; without brackets the index is 0.
                var tap = Regex.Match(command.Trim(), @"^(\w+)(?:\[(\d+)\])?\.(\w+)$");
                // The type is looked up by name in the FourPics namespace of the game's assembly;
                // a failed match or an unknown name is reported as an unknown command.
                var type = tap.Success ? typeof(Initializer).Assembly.GetType("FourPics." + tap.Groups[1].Value) : null;
                if (type == null)
                {
                    return "unknown command: " + command;
                }
                var target = Find(type, tap.Groups[2].Success ? int.Parse(tap.Groups[2].Value) : 0);
                // Only a public instance method with no parameters is found.
                var method = type.GetMethod(tap.Groups[3].Value, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
                if (target == null || method == null)
                {
                    return "nothing on the screen answers " + command;
                }
                method.Invoke(target, null);
                return null;
            }
            catch (Exception exception)
            {
                // Invoke wraps the game's exception, so the inner one is reported; the full trace
                // goes to standard error and the short message to the caller.
                var error = exception is TargetInvocationException ? exception.InnerException : exception;
                Console.Error.WriteLine(error);
                return command + " failed: " + error.Message;
            }
        }

        /// <summary>
        /// The current screen's name, then every active object under the canvas with what it
        /// shows.
        /// </summary>
        public static string Screen()
        {
            var text = new StringBuilder().Append("Screen: ").AppendLine(CurrentScreen().ToString());
            foreach (var gameObject in Shown())
            {
                int depth = 0;
                // Counts the ancestors between the object and the root: a direct child of
                // MainCanvas gets depth 0 and its child depth 1, indented two spaces per level.
                // Shown yields nothing outside MainCanvas, so parent is never null here.
                for (var parent = gameObject.transform.parent; parent.parent != null; parent = parent.parent)
                {
                    depth++;
                }
                text.Append(' ', depth * 2).Append(gameObject.name);
                var label = gameObject.GetComponent<Text>();
                if (label != null)
                {
                    text.Append(" \"").Append(label.text).Append('"');
                }
                var image = gameObject.GetComponent<Image>();
                if (image != null)
                {
                    // A missing sprite prints as empty brackets; the color is added only when it
                    // is not white.
                    text.Append(" [").Append(image.sprite == null ? "" : image.sprite.name).Append(']');
                    if (image.color != Color.white)
                    {
                        text.Append(' ').Append(image.color);
                    }
                }
                var shape = gameObject.GetComponent<Shape>();
                if (shape != null)
                {
                    // A Shape shows its fill texture name in braces, and "outlined" when
                    // outlineSize is above zero.
                    text.Append(" {").Append(shape.settings.fillTexture == null ? "" : shape.settings.fillTexture.name).Append('}');
                    if (shape.settings.outlineSize > 0)
                    {
                        text.Append(" outlined");
                    }
                }
                text.AppendLine();
            }
            return text.ToString();
        }

        public static ScreenName CurrentScreen()
        {
            var navigationManager = UnityEngine.Object.FindObjectOfType<NavigationManager>();
            // NotSet until a NavigationManager exists, which the main scene creates.
            return navigationManager == null ? ScreenName.NotSet : navigationManager.CurrentScreenName;
        }

        /// <summary>
        /// The n-th active component of the type under the canvas, in hierarchy order.
        /// </summary>
        public static Component Find(Type type, int index)
        {
            foreach (var gameObject in Shown())
            {
                var component = gameObject.GetComponent(type);
                // Post-decrement counts index down over each match, so index 1 skips the first
                // match and returns the second; a negative index or too few matches gives null.
                if (component != null && index-- == 0)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// MainCanvas itself is not yielded, only its descendants; every root with that name is
        /// walked.
        /// </summary>
        private static IEnumerable<GameObject> Shown()
        {
            foreach (var root in Engine.Roots)
            {
                if (root.name == "MainCanvas")
                {
                    for (int i = 0; i < root.transform.childCount; i++)
                    {
                        foreach (var gameObject in Active(root.transform.GetChild(i)))
                        {
                            yield return gameObject;
                        }
                    }
                }
            }
        }

        private static IEnumerable<GameObject> Active(Transform transform)
        {
            // An inactive object hides its whole subtree, whatever its children's own flags.
            if (!transform.gameObject.activeSelf)
            {
                yield break;
            }
            // Parent before children, with children in order.
            yield return transform.gameObject;
            for (int i = 0; i < transform.childCount; i++)
            {
                foreach (var gameObject in Active(transform.GetChild(i)))
                {
                    yield return gameObject;
                }
            }
        }
    }
}
