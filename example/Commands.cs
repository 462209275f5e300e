/*
 * Parses one space-separated command line and drives the game from it. The first word picks a case
 * in Execute, and the later words are parsed by the small helpers as pad numbers, control or key
 * names, object names and numbers. The pad, button, stick and key commands set pad controls or
 * keys. press, key, touch and part also call Engine.Step so scripts see the change. send calls
 * methods on an object's behaviours by reflection, while list and show print the scene tree and
 * one object's components and fields. A missing word throws IndexOutOfRangeException, and a bad
 * number or enum name throws from its parser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Runs one typed command: pads, buttons and sticks, keys, time, messages, contacts, and an
/// inspector.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Instance members of any access. Send uses it for methods and FieldsOf uses it for fields, so
    /// static members are never found.
    /// </summary>
    private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Highest number used in a pad name since the device list was last empty.
    /// </summary>
    private static int _padCount;

    public static void Execute(string line)
    {
        // RemoveEmptyEntries treats a run of spaces as one separator and turns a blank line into
        // an empty array.
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (a.FirstOrDefault())
        {
            // An empty or all-space line has no first word and does nothing.
            case null:
                break;
            case "pads":
                // Names go on counting past unplugged pads and start again at Pad1 when none is left.
                _padCount = InputManager.Devices.Count == 0 ? 0 : _padCount;
                // Example: with Pad1 and Pad2 attached, "pads 2" adds Pad3 and Pad4. A count of
                // zero or less adds nothing.
                for (int i = int.Parse(a[1]); i > 0; i--)
                {
                    InputManager.AttachDevice(new InputDevice("Pad" + ++_padCount));
                }
                break;
            case "unplug":
                // Pad numbers are positions in InputManager.Devices, not the digit in a pad's
                // name, and the two can differ once a pad has been unplugged.
                InputManager.DetachDevice(Pad(int.Parse(a[1])));
                break;
            case "press":
                // Down for one frame, then up for one, so a second press is seen as a new one.
                SetControl(a[1], a[2], 1);
                Engine.Step();
                SetControl(a[1], a[2], 0);
                Engine.Step();
                break;
            // hold and release only set the value and run no step, so scripts see it on the next
            // step that a later command runs.
            case "hold":
                SetControl(a[1], a[2], 1);
                break;
            case "release":
                SetControl(a[1], a[2], 0);
                break;
            case "stick":
                // Any word other than left picks the right stick.
                var stick = (a[2] == "left" ? "Left" : "Right") + "Stick";
                float x = Number(a[3]), y = Number(a[4]);
                // Each signed axis is split into two half-axis controls, and at most one of the
                // two is non-zero: x = -0.5 gives StickRight 0 and StickLeft 0.5. Like hold, stick
                // runs no step.
                SetControl(a[1], stick + "Right", Math.Max(x, 0));
                SetControl(a[1], stick + "Left", Math.Max(-x, 0));
                SetControl(a[1], stick + "Up", Math.Max(y, 0));
                SetControl(a[1], stick + "Down", Math.Max(-y, 0));
                break;
            case "key":
                // Key names match KeyCode ignoring case, so space and Space both work.
                Engine.PressKey(Enum.Parse<KeyCode>(a[1], true));
                Engine.Step();
                break;
            case "wait":
                Engine.Run(Number(a[1]));
                break;
            case "send":
                // There is at most one argument, always passed as a float. Without it, only
                // methods with no parameters match.
                Send(Get(a[1]), a[2], a.Length > 3 ? new object[] { Number(a[3]) } : new object[0]);
                break;
            case "touch":
                Engine.BeginContact(Get(a[1]), Get(a[2]));
                Engine.Step();
                break;
            case "part":
                Engine.EndContact(Get(a[1]), Get(a[2]));
                Engine.Step();
                break;
            case "list":
                Console.WriteLine(SceneManager.GetActiveScene().name + ": Game.State " + Game.State + ", Round " + Game.Round + ", Time.timeScale " + Time.timeScale);
                foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
                {
                    List(root.transform, "");
                }
                break;
            case "show":
                Show(Get(a[1]));
                break;
            default:
                Console.WriteLine("commands: pads N | unplug P | press|hold|release P CONTROL | stick P left|right X Y | key KEY"
                    + " | wait SECONDS | send OBJECT METHOD [NUMBER] | touch|part A B | list | show OBJECT");
                break;
        }
    }

    /// <summary>
    /// The first live scene object of that name, active ones first; null when there is none.
    /// </summary>
    public static GameObject Find(string name)
    {
        // OrderBy is stable and false sorts before true, so active objects come first and ties
        // keep the order of Engine.Objects.
        return Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
    }

    /// <summary>
    /// The p-th attached pad, counted from 1.
    /// </summary>
    public static InputDevice Pad(int p)
    {
        // Throws when p is below 1 or above the number of attached devices.
        return InputManager.Devices[p - 1];
    }

    private static GameObject Get(string name)
    {
        // Unlike Find, a missing name throws and so ends the command.
        return Find(name) ?? throw new ArgumentException("no object " + name);
    }

    private static float Number(string text)
    {
        // The invariant culture makes the dot the decimal mark whatever the machine's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static void SetControl(string pad, string control, float value)
    {
        // Control names match InputControlType ignoring case, so action1 finds Action1.
        Pad(int.Parse(pad)).GetControl(Enum.Parse<InputControlType>(control, true)).SetValue(value);
    }

    private static IEnumerable<T> Own<T>(GameObject go) where T : Component
    {
        // Passing true makes inactive objects count. The filter keeps only components on go itself
        // and drops those on its children.
        return go.GetComponentsInChildren<T>(true).Where(c => c.gameObject == go);
    }

    private static void Send(GameObject go, string method, object[] args)
    {
        var called = 0;
        foreach (var behaviour in Own<MonoBehaviour>(go))
        {
            // On each behaviour this takes the first method with that name and parameter count. It
            // finds private methods declared on the behaviour's own type and public or protected
            // inherited ones. Overloads with the same count are not told apart by parameter type.
            var m = behaviour.GetType().GetMethods(Fields).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m != null)
            {
                // DoNotWrapExceptions lets the called method's exception surface as itself instead
                // of inside TargetInvocationException. Every behaviour with a match is called, so
                // one send can run several methods.
                m.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
                called++;
            }
        }
        if (called == 0)
        {
            Console.WriteLine("no " + method + " on " + go.name);
        }
    }

    private static void List(Transform t, string indent)
    {
        // Only activeSelf is shown, so a child of an inactive parent is not marked inactive.
        Console.WriteLine(indent + t.gameObject.name + (t.gameObject.activeSelf ? "" : " (inactive)"));
        // Enumerating a Transform yields its direct children, so the recursion prints the tree
        // depth-first and indents each level by two more spaces.
        foreach (Transform child in t)
        {
            List(child, indent + "  ");
        }
    }

    private static void Show(GameObject go)
    {
        Console.WriteLine(go.name + " active=" + go.activeSelf + " position=" + go.transform.position + " rotation=" + go.transform.eulerAngles);
        // Transform is skipped because its position and rotation are printed on the line above.
        foreach (var c in Own<Component>(go).Where(c => !(c is Transform)))
        {
            Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b ? " enabled=" + b.enabled : ""));
            foreach (var f in FieldsOf(c.GetType()))
            {
                Console.WriteLine("    " + Name(f) + " = " + Format(f.GetValue(c), true));
            }
        }
    }

    private static IEnumerable<FieldInfo> FieldsOf(Type type)
    {
        // The walk climbs the base classes and stops at the engine's own base types, so only
        // script fields are listed. DeclaredOnly keeps each field from appearing again at every
        // level below the one that declares it.
        for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
        {
            foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
            {
                yield return f;
            }
        }
    }

    private static string Name(FieldInfo f)
    {
        // An auto-property's backing field shows as the property.
        return f.Name.Split('>')[0].TrimStart('<');
    }

    /// <summary>
    /// Objects by name (a field's own asset, such as a mixer or mesh, with its fields), collections
    /// as [a, b], plain structs field by field.
    /// </summary>
    private static string Format(object value, bool expand = false)
    {
        switch (value)
        {
            case null:
                return "null";
            case Object o:
                // !o is true for a destroyed Unity object, so it prints null. Only one level is
                // expanded, because Members calls Format without expand. GameObjects and
                // components always print by name alone.
                return !o ? "null" : expand && !(o is GameObject) && !(o is Component) && FieldsOf(o.GetType()).Any() ? o.name + " " + Members(o) : o.name;
            case string s:
                return s;
            // The string case must come before IEnumerable, or a string would print as a list of
            // its characters.
            case IEnumerable e:
                return "[" + string.Join(", ", e.Cast<object>().Select(x => Format(x))) + "]";
        }
        var type = value.GetType();
        // A struct that does not override ToString prints its type name, which this test catches
        // and replaces with its fields, e.g. {a=1, b=2}. Numbers, enums and structs with their own
        // ToString use the invariant culture.
        return type.IsValueType && value.ToString() == type.ToString() ? Members(value) : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    private static string Members(object value)
    {
        return "{" + string.Join(", ", FieldsOf(value.GetType()).Select(f => Name(f) + "=" + Format(f.GetValue(value)))) + "}";
    }
}
