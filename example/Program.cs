using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: builds the scene, then runs one command a line from standard input and prints the
/// screen as text. Pixels are of the 1280x720 screen, (0, 0) at the bottom left.
/// </summary>
public static class Commands
{
    static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene.Start();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
        Console.Write(Show());
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    public static void Run(string line)
    {
        string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        Console.WriteLine("> " + string.Join(" ", w));
        switch (w[0])
        {
            case "wait": Engine.Run(Number(w[1])); break;
            case "down": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); Input.SetButton(true); break;
            case "move": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); break;
            case "up": Input.SetButton(false); break;
            case "click": Input.SetButton(true); Engine.Frame(); Input.SetButton(false); Engine.Frame(); break;
            case "set": Set(w[1], w[2], w[3]); break;
            case "show": Console.Write(Show()); break;
            default: Console.WriteLine("commands: wait S, down X Y, move X Y, up, click, set OBJECT FIELD VALUE, show"); break;
        }
    }

    // The inspector: a public field of a component on the named scene object.
    static void Set(string objectName, string fieldName, string value)
    {
        var component = Engine.SceneObjects.Where(o => o.name == objectName)
            .SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => c.GetType().GetField(fieldName) != null);
        if (component == null) { Console.WriteLine("no field " + fieldName + " on an object named " + objectName); return; }
        var field = component.GetType().GetField(fieldName);
        field.SetValue(component, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value, true)
            : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
    }

    static string At(GameObject o) { return string.Format("({0:0.00}, {1:0.00})", o.transform.position.x, o.transform.position.y); }

    public static string Show()
    {
        var s = new StringBuilder();
        var ui = Scene.ui;
        var screens = new[] { ui.titleScreen, ui.tapScreen, ui.playScreen, ui.gameOverScreen };
        var names = new[] { "title", "tap", "play", "game over" };
        s.AppendFormat("time {0:0.00}\n", Time.time);
        s.AppendLine("screen: " + string.Join(", ", names.Where((n, i) => screens[i].activeSelf)));
        s.AppendLine(ui.scoreText.text + " | " + ui.finalScoreText.text);
        s.AppendFormat("shot bar: {0:0.00}\n", Scene.shotBar.slider.value);
        var health = Scene.bossHealth.mSlider;
        s.AppendLine("boss health bar: " + (health.gameObject.activeSelf ? health.value.ToString("0") : "hidden"));
        var player = Scene.globals.mPlayer;
        s.AppendLine("player: " + (player.activeSelf ? "shown at " + At(player) : "hidden"));
        s.AppendFormat("camera size: {0:0.000}\n", Camera.main.orthographicSize);
        var crowd = Engine.SceneObjects.Where(o => o.activeSelf).Select(o => o.GetComponent<NPC>()).Where(n => n != null).ToList();
        s.AppendFormat("spectators: {0} ({1})", crowd.Count,
            string.Join(", ", crowd.GroupBy(n => n.myNPCState).OrderBy(g => g.Key).Select(g => g.Key + " " + g.Count())));
        if (crowd.Count > 0)
            s.AppendFormat(", x from {0:0.00} to {1:0.00}", crowd.Min(n => n.transform.position.x), crowd.Max(n => n.transform.position.x));
        s.AppendFormat("; eater at x {0:0.00}\n", Engine.SceneObjects.First(o => o.tag == "NPCEater").transform.position.x);
        s.AppendLine("placed: " + string.Join(", ", crowd.Where(n => n.gameObject.name.StartsWith("Spectator")).Select(n => string.Format(
            "{0} {1} colour {2:0.00} {3:0.00} {4:0.00} {5:0.00}", n.gameObject.name, n.myNPCState, n.mainSprite.color.r, n.mainSprite.color.g, n.mainSprite.color.b, n.mainSprite.color.a))));
        var shot = Engine.SceneObjects.First(o => o.name == "PlayerShot");
        s.AppendLine("shot: " + (shot.activeSelf && shot.transform.position.x > -50 ? "flying at " + At(shot) : "hidden"));
        var boss = Scene.bossHandler.bossObject;
        Color tint = boss.GetComponent<SpriteRenderer>().color;
        s.AppendLine("boss: " + (boss.activeSelf ? string.Format("shown at {0}, {1}, colour {2:0.00} {3:0.00} {4:0.00}",
            At(boss), Scene.bossHandler.bossAnimator.state, tint.r, tint.g, tint.b) : "hidden"));
        s.AppendFormat("boss patrol at y {0:0.00}\n", Scene.patrol.bc.transform.position.y);
        s.AppendLine("warning: " + Scene.warning.anim.state);
        return s.ToString();
    }
}
