// Plays Unity's part for the game: builds its scenes (Scenes.cs) and runs it from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public partial class Host
{
    /// <summary>
    /// Printed after "commands:" whenever the first word is not one of these; the bars separate the
    /// commands.
    /// </summary>
    public const string Commands =
        "click Type.Method [arg] | key E|D|P|F|Escape | touch Object | enter Object | exit Object | fly | land | type Object text | wait seconds | show | quit";

    // The buttons that the scenes give these handlers: a click is refused while none of them is
    // shown and interactable.
    static readonly Dictionary<string, Func<Component, GameObject[]>> Buttons = new Dictionary<string, Func<Component, GameObject[]>>
    {
        { "MainMenu.ChoosePlayer2", c => new[] { ((MainMenu)c).Player2Btn.gameObject } },
        { "MainMenu.ChoosePlayer3", c => new[] { ((MainMenu)c).Player3Btn.gameObject } },
        { "inappurchase.checkToBuy", c => new[] { ((inappurchase)c).BuyBtn } },
        { "inappurchase.play", c => new[] { ((inappurchase)c).playbtn } },
        { "QuestManager.Pause", c => new[] { ((QuestManager)c).pauseBtn.gameObject } },
        { "QuestManager.Resume", c => new[] { ((QuestManager)c).resumeBtn.gameObject } },
        { "NestStatus.repairNest", c => new[] { ((NestStatus)c).NestRepairPrice.transform.parent.gameObject } },
        { "NestStatus.UpgradeNest true", c => new[] { ((NestStatus)c).BuyBtn.gameObject } },
        { "NestStatus.MakeMateHappy false", c => new[] { ((NestStatus)c).RemainingFoodItems.transform.parent.gameObject } },
        { "NestStatus.OpenMateStatus", c => new[] { ((NestStatus)c).MateStatusBtn.gameObject, ((NestStatus)c).MateStatusBtnOnPnl.gameObject } },
    };

    /// <summary>
    /// Set by the quit command or by Application.quitting; the loop in Program.cs stops reading
    /// once it is true.
    /// </summary>
    public bool Quit;

    public Host()
    {
        // Time scale and volume are static engine values, so they are set to normal before any
        // scene exists.
        Time.timeScale = 1f;
        AudioListener.volume = 1f;
        // Each scene name is registered with its builder before the first LoadScene asks for one.
        Engine.RegisterScene("MainMenu", BuildMainMenu);
        Engine.RegisterScene("Loading", BuildLoading);
        Engine.RegisterScene("GamePlay", BuildGamePlay);
        Application.quitting += () => Quit = true;
        Engine.LoadScene("MainMenu");
        // One frame runs at once so the main menu is live before the first command is read.
        Engine.Frame();
    }

    public void Run(string line)
    {
        // At most three words: the third keeps the rest of the line with its spaces, so "type
        // PlayerName Big Bird" sets the text "Big Bird".
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // A scene loaded at the end of the last frame has run its Starts before input reaches it.
        Engine.Starts();
        // arg is the second word and rest the remainder; either is null when the line is shorter.
        string arg = words.Length > 1 ? words[1] : null, rest = words.Length > 2 ? words[2] : null;
        try
        {
            switch (words[0])
            {
                case "click": Click(arg, rest); break;
                // Down in the next frame, up in the one after.
                case "key": CF2Input.Tap((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Frames(1); break;
                // The tap lands on the screen point where the main camera sees the object's
                // position; that camera is found by its MainCamera tag.
                case "touch": Input.Tap(Camera.main.WorldToScreenPoint(Find(arg).transform.position)); break;
                case "enter": Engine.Enter(Find("Eagle"), Find(arg)); break;
                case "exit": Engine.Exit(Find("Eagle"), Find(arg)); break;
                case "fly":
                // Both commands only set airborne; the eagle's isFlying and isGrounded follow it
                // in the frame that runs after the command.
                case "land": Find("Eagle").GetComponent<BaldEagleCharacterScript>().airborne = words[0] == "fly"; break;
                // The text is set directly, and a missing text gives an empty one.
                case "type": Find(arg).GetComponent<Text>().text = rest ?? ""; break;
                // Seconds become fixed steps, one frame each: with a step of 0.02 s, "wait 1.5"
                // runs 75 frames. It returns so no extra frame is added.
                case "wait": Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Time.fixedDeltaTime)); return;
                // show, quit and the usage line also return here, so they run no frame.
                case "show": Console.Write(Show()); return;
                case "quit": Quit = true; return;
                default: Console.WriteLine("commands: " + Commands); return;
            }
        }
        catch (Exception e)
        {
            // A bad key name, an unknown object or a number that doesn't parse ends the command
            // here, and no frame runs.
            Console.WriteLine("error: " + e.Message);
            return;
        }
        // Every other command is followed by one frame; for key this is the frame where the key is
        // up, after the Frames(1) above ran the frame where it is down.
        Frames(1);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    static GameObject Find(string name)
    {
        // A name that Engine.Find does not resolve throws, and Run turns that into an error line.
        return Engine.Find(name) ?? throw new ArgumentException("no object named " + name);
    }

    static void Click(string handler, string arg)
    {
        // The part before the first dot names the type and the part after the last dot the method,
        // so "NestStatus.repairNest" looks for repairNest on NestStatus.
        string[] parts = handler.Split('.');
        Type type = typeof(GamePlay).Assembly.GetType(parts[0]);
        // FindObjectOfType sees only components on objects active in the hierarchy, so a script
        // whose panel is hidden counts as not shown.
        Component target = type == null ? null : (Component)Object.FindObjectOfType(type);
        if (!target)
        {
            Console.WriteLine("refused: no " + parts[0] + " is shown");
            return;
        }
        // The key carries the argument when one is given, so "NestStatus.UpgradeNest true" is
        // checked against BuyBtn while the same handler with false is not checked at all. A listed
        // handler passes if any one of its buttons is active in the hierarchy and has either no
        // Button or an interactable one; handlers not in the table are not checked.
        if (Buttons.TryGetValue(arg == null ? handler : handler + " " + arg, out Func<Component, GameObject[]> buttons)
            && !buttons(target).Any(b => b.activeInHierarchy && (!b.GetComponent<Button>() || b.GetComponent<Button>().interactable)))
        {
            Console.WriteLine("refused: " + handler + " is hidden or not interactable");
            return;
        }
        // Public methods of that name are tried in turn and the first whose parameters fit is
        // called; methods with two or more parameters never fit.
        foreach (MethodInfo method in type.GetMethods().Where(m => m.Name == parts[parts.Length - 1]))
        {
            ParameterInfo[] parameters = method.GetParameters();
            object[] args;
            // No argument fits a method without parameters, or one whose single parameter is
            // optional and then gets its default; an argument fits a single parameter only when
            // Convert gives a value for its type.
            if (parameters.Length == 0 && arg == null) args = null;
            else if (parameters.Length == 1 && arg == null && parameters[0].IsOptional) args = new[] { parameters[0].DefaultValue };
            else if (parameters.Length == 1 && arg != null && Convert(arg, parameters[0].ParameterType) is object value) args = new[] { value };
            else continue;
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); }
            return;
        }
        // Reached when no overload fits, such as an argument given to a method without parameters.
        Console.WriteLine("no handler " + handler + (arg == null ? "" : " " + arg));
    }

    /// <summary>
    /// Only string, bool and int parameters can be filled; text that doesn't parse, or any other
    /// type, gives null and the overload is skipped. bool.TryParse takes "true" or "True";
    /// int.TryParse takes "42" but not "4.2".
    /// </summary>
    static object Convert(string text, Type type)
    {
        if (type == typeof(string)) return text;
        if (type == typeof(bool)) return bool.TryParse(text, out bool b) ? (object)b : null;
        if (type == typeof(int)) return int.TryParse(text, out int i) ? (object)i : null;
        return null;
    }

    /// <summary>The time scale, the slotted quests' progress, the active objects with their texts, fills and interactable flags, the GUI labels, and the saved values.</summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder("scene " + Engine.sceneName + "\n");
        s.Append("time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture) + "\n");
        QuestStatC quests = (QuestStatC)Object.FindObjectOfType(typeof(QuestStatC));
        // Each slotted quest index is paired with its progress entry, as "1=0 2=0 5=0 8=0 9=0" for
        // the game scene's fresh slots; outside the game scene no QuestStatC is active and no line
        // is written.
        if (quests) s.Append("quests " + string.Join(" ", quests.questSlot.Select(i => i + "=" + quests.questProgress[i])) + "\n");
        // Only objects active in the hierarchy are listed, one line each, extended by the parts
        // below for the components each has.
        foreach (GameObject g in Engine.LiveObjects().Where(g => g.activeInHierarchy))
        {
            s.Append("  " + g.name);
            Text text = g.GetComponent<Text>();
            Image image = g.GetComponent<Image>();
            Button button = g.GetComponent<Button>();
            SkinnedMeshRenderer body = g.GetComponent<SkinnedMeshRenderer>();
            if (text) s.Append(" \"" + text.text + "\"");
            // Fill is written with two decimals, as "fill 0.75", followed by the sprite's name
            // when one is set.
            if (image) s.Append(" fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + (image.sprite ? " " + image.sprite.name : ""));
            if (button) s.Append(button.interactable ? " [interactable]" : " [not interactable]");
            // Each material's main texture is written by its name.
            if (body) s.Append(" wearing " + string.Join(", ", body.materials.Select(m => m.mainTexture)));
            s.Append('\n');
        }
        foreach (string label in GUI.labels) s.Append("  label \"" + label + "\"\n");
        s.Append("saved: " + string.Join(", ", PlayerPrefs.All.Select(v => v.Key + "=" + v.Value)) + "\n");
        return s.ToString();
    }
}
