/*
 * Drives the game from text commands. The constructor watches for quitting, registers the scene
 * builders and loads "Boot". Run splits each line into words and maps it onto UI controls, which
 * are looked up by object name through FindObjectsOfType. Wait advances time by calling
 * PlayerLoop.RunFrame. Drag and Release share the _dragged field, so a drag sequence starts with
 * the first drag after a release and ends at the next release. Show prints a tree of transforms,
 * each with a Describe summary of what its components display.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part: starts the game in the Boot scene, runs its frames and passes a player's
/// typed commands to its controls.
/// </summary>
public class Host
{
    /// <summary>
    /// The behaviour that the current drag sequence acts on. It is null between sequences, set by
    /// the first Drag, and cleared by Release.
    /// </summary>
    private MonoBehaviour _dragged;

    public Host()
    {
        // Once quitting fires, Wait stops running frames and Program's read loop ends.
        Application.quitting += () => Quit = true;
        // Register maps "Boot" to its builder through PlayerLoop.RegisterScene, so it has to run
        // before the scene is loaded by name.
        Scenes.Register();
        SceneManager.LoadScene("Boot");
    }

    public bool Quit { get; private set; }

    /// <summary>
    /// Runs one command: wait, click, slide, drag, release, key escape or show.
    /// </summary>
    public void Run(string line)
    {
        // RemoveEmptyEntries makes repeated spaces harmless. A blank line yields no words, so
        // FirstOrDefault gives null and the line is ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            // The when guards check word counts. A known command with the wrong number of
            // arguments falls through to default: a bare "wait" prints "Unknown command: wait".
            case "wait" when words.Length == 2:
                Wait(Number(words[1]));
                break;
            case "click" when words.Length == 2:
                Click(words[1]);
                break;
            case "slide" when words.Length == 3:
                Slide(words[1], Number(words[2]));
                break;
            case "drag" when words.Length == 3:
                Drag(new Vector2(Number(words[1]), Number(words[2])));
                break;
            case "release":
                Release();
                break;
            case "key" when words.Length == 2 && words[1] == "escape":
                Input.Hold(KeyCode.Escape);
                // Escape is held, then one frame step runs so that scripts see the key during that
                // frame.
                Wait(PlayerLoop.FrameStep);
                break;
            case "show":
                // A bare "show" prints every root object, and "show Name" prints the first
                // transform with that name.
                Show(words.Length > 1 ? words[1] : null);
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    public void Wait(float seconds)
    {
        // The frame count is seconds divided by the step, rounded with Math.Round's banker's
        // rounding, so 2.5 steps run 2 frames. Quit is checked before every frame.
        for (int frame = 0; frame < Math.Round(seconds / PlayerLoop.FrameStep) && !Quit; frame++)
        {
            PlayerLoop.RunFrame();
        }
    }

    private static float Number(string word)
    {
        // The invariant culture makes "0.5" parse the same on every machine. A word that is not a
        // number throws FormatException out of Run.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static T Active<T>(string name) where T : Component
    {
        // Returns the first component whose object has this name, or null. With duplicate names,
        // the order FindObjectsOfType yields decides which one is used.
        return Object.FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault(control => control.name == name);
    }

    private static void Click(string name)
    {
        // Buttons are searched before toggles, so a button wins when both share a name.
        Selectable control = Active<Button>(name) ?? (Selectable)Active<Toggle>(name);
        if (control == null)
        {
            Console.WriteLine("No active button or toggle " + name);
        }
        else if (!control.interactable)
        {
            Console.WriteLine(name + " is not interactable");
        }
        else if (control is Button button)
        {
            // Listeners are invoked directly, with no pointer events.
            button.onClick.Invoke();
        }
        else
        {
            ((Toggle)control).isOn = !((Toggle)control).isOn;
        }
    }

    private static void Slide(string name, float value)
    {
        Slider slider = Active<Slider>(name);
        // Both are looked up, and a slider wins when a slider and a dropdown share the name.
        Dropdown dropdown = Active<Dropdown>(name);
        if (slider != null)
        {
            slider.value = value;
        }
        else if (dropdown != null)
        {
            // The cast truncates toward zero, so "slide Handed 1.9" selects option 1.
            dropdown.value = (int)value;
        }
        else
        {
            Console.WriteLine("No active slider or dropdown " + name);
        }
    }

    /// <summary>
    /// The finger goes down on the first drag, then moves to the point.
    /// </summary>
    private void Drag(Vector2 point)
    {
        PointerEventData pointer = new PointerEventData { position = point };
        // Only the first drag after a release searches for a target, and every later drag reuses
        // it.
        if (_dragged == null)
        {
            // The target is the first IDragHandler found, wherever it is, not the one under the
            // point. Pointer-down is sent only if that behaviour also implements
            // IPointerDownHandler.
            _dragged = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().FirstOrDefault(b => b is IDragHandler);
            (_dragged as IPointerDownHandler)?.OnPointerDown(pointer);
        }
        (_dragged as IDragHandler)?.OnDrag(pointer);
    }

    private void Release()
    {
        (_dragged as IPointerUpHandler)?.OnPointerUp(new PointerEventData());
        // With nothing dragged, Release does nothing beyond this. Clearing the field makes the
        // next Drag search again.
        _dragged = null;
    }

    /// <summary>
    /// One line per active object, indented by depth, with what a player sees of it.
    /// </summary>
    private static void Show(string name)
    {
        Transform[] active = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().ToArray();
        // With a name, Take(1) keeps only the first match, even when several objects share that
        // name.
        Transform[] tops = name == null ? active.Where(t => t.parent == null).ToArray() : active.Where(t => t.name == name).Take(1).ToArray();
        // When nothing matches and no name was given, the message ends after "object ".
        if (tops.Length == 0)
        {
            Console.WriteLine("No active object " + name);
        }
        foreach (Transform top in tops)
        {
            Show(top, 0);
        }
    }

    private static void Show(Transform transform, int depth)
    {
        // Each level of depth indents by two spaces.
        Console.WriteLine(new string(' ', 2 * depth) + transform.name + Describe(transform.gameObject));
        foreach (Transform child in transform)
        {
            // Children whose own activeSelf is false are skipped along with their whole subtree.
            if (child.gameObject.activeSelf)
            {
                Show(child, depth + 1);
            }
        }
    }

    private static string Describe(GameObject gameObject)
    {
        List<string> parts = new List<string>();
        Text text = gameObject.GetComponent<Text>();
        Image image = gameObject.GetComponent<Image>();
        Slider slider = gameObject.GetComponent<Slider>();
        Dropdown dropdown = gameObject.GetComponent<Dropdown>();
        Toggle toggle = gameObject.GetComponent<Toggle>();
        Selectable selectable = gameObject.GetComponent<Selectable>();
        Camera camera = gameObject.GetComponent<Camera>();
        Animation animation = gameObject.GetComponent<Animation>();
        if (text != null)
        {
            // Newlines are escaped so that each object stays on one output line.
            parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
        }
        if (image != null)
        {
            parts.Add(Format("fill {0:0.00} {1}{2} at {3}", image.fillAmount, image.color,
                image.sprite != null ? " sprite " + image.sprite.name : "", image.rectTransform.screenPosition));
        }
        if (slider != null)
        {
            parts.Add(Format("value {0} of {1}..{2}", slider.value, slider.minValue, slider.maxValue));
        }
        if (dropdown != null)
        {
            parts.Add("value " + dropdown.value);
        }
        if (toggle != null)
        {
            parts.Add(toggle.isOn ? "on" : "off");
        }
        if (selectable != null && !selectable.interactable)
        {
            parts.Add("not interactable");
        }
        if (camera != null)
        {
            // A mask of -1 has all 32 bits set. Otherwise each set bit is named with LayerToName
            // and joined by "+": a mask of 1 << 9 prints "Gun" with the names from
            // Scenes.Register.
            string mask = camera.cullingMask == -1 ? "everything"
                : string.Join("+", Enumerable.Range(0, 32).Where(l => (camera.cullingMask & (1 << l)) != 0).Select(LayerMask.LayerToName));
            parts.Add(Format("camera {0} fov {1:0.0} shows {2} at {3}", camera.enabled ? "on" : "off", camera.fieldOfView, mask, camera.transform.position));
        }
        // Only the player and enemies report their position and rotation.
        if (gameObject.GetComponent<MoveController>() != null || gameObject.GetComponent<Enemy>() != null)
        {
            parts.Add(Format("at {0} rotation {1}", gameObject.transform.position, gameObject.transform.rotation.eulerAngles));
        }
        if (animation != null && animation.playing != null)
        {
            parts.Add("plays " + animation.playing);
        }
        // With no parts the line is just the name. Otherwise the parts follow ": ", separated by
        // commas.
        return parts.Count == 0 ? "" : ": " + string.Join(", ", parts);
    }

    private static string Format(string format, params object[] values)
    {
        // Formatting with the invariant culture keeps decimal points as dots whatever the
        // machine's culture.
        return string.Format(CultureInfo.InvariantCulture, format, values);
    }
}
