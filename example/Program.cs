// The start: registers the game's scenes with the engine stand-in, loads MainMenu and plays it from
// commands typed one a line on standard input (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

const float Frame = 1f / 60f;
Scenes.Register();
Engine.Load("MainMenu");
Console.WriteLine(Status());
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    var console = Console.Out;
    var printed = new StringWriter();
    Console.SetOut(printed);
    string reply;
    try { reply = Run(words); }
    catch (Exception e) { reply = $"{words[0]}: {(e is TargetInvocationException t ? t.InnerException : e).Message}"; }
    Console.SetOut(console);
    Console.WriteLine(Status());
    Console.Write(printed);
    if (reply.Length > 0) Console.WriteLine(reply);
}

static string Status() => $"[{SceneManager.GetActiveScene().name} {Time.time:F2}]";

static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

static string Run(string[] words)
{
    switch (words[0])
    {
        case "click":
        case "rclick":
            Input.PressMouseButton(words[0] == "click" ? 0 : 1);
            goto case "mouse";
        case "mouse":
            Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0f);
            Engine.Step(Frame);
            return "";
        case "key":
            Input.PressKey(Enum.Parse<KeyCode>(words[1], true));
            Engine.Step(Frame);
            return "";
        case "press":
            var reply = Press(words[1], words.Length > 2 ? words[2] : null);
            Engine.Step(Frame);
            return reply;
        case "wait":
            Engine.Run(Number(words[1]));
            return "";
        case "load":
            Engine.Load(words[1]);
            return "";
        case "list":
            return string.Join("\n", Engine.Active().Select(o => $"{o.name} {o.transform.position}"));
        case "show":
            return Show(string.Join(" ", words.Skip(1)));
        default:
            return $"unknown command: {words[0]} (click, rclick, mouse, key, press, wait, load, list, show)";
    }
}

/// <summary>A UI button or slider: the public method on the active behaviour that has it.</summary>
static string Press(string method, string value)
{
    foreach (var b in Engine.Active().SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled))
    {
        var m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
        if (m == null) continue;
        var parameters = m.GetParameters();
        m.Invoke(b, parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
        return "";
    }
    return $"no active behaviour has {method}";
}

/// <summary>The object and the public fields of each of its components, as the inspector lists them.</summary>
static string Show(string name)
{
    var o = GameObject.Find(name);
    if (o == null) return $"no active object named {name}";
    var text = $"{o.name} active={o.activeSelf} position={o.transform.position} scale={o.transform.localScale}";
    foreach (var c in o.GetComponents<Component>().Where(c => !(c is Transform)))
        text += $"\n  {c.GetType().Name}: " + string.Join(", ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType != typeof(UnityEngine.Object)).Select(f => $"{f.Name}={Format(f.GetValue(c))}"));
    return text;
}

static string Format(object value) => value switch
{
    null => "none",
    string s => $"\"{s}\"",
    float f => f.ToString("0.##", CultureInfo.InvariantCulture),
    LayerMask m => $"mask {m.value}",
    GameObject g => g.name,
    Component c => c.gameObject.name,
    UnityEngine.Object u => u.name,
    IDictionary d => "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => $"{k}={Format(d[k])}")) + "}",
    IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
    _ => value.ToString(),
};
