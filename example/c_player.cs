// The player's part, one command a line (README.md lists them): the finger, the back key and the
// time that pass, as the engine would get them from the phone, and a look at the scene.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class c_player
{
    // loads the scene and runs its first frame
    public static c_main f_start()
    {
        var main = c_scene.f_build();
        Engine.Frame();
        return main;
    }

    // false once the game has ended
    public static bool f_command(string line)
    {
        // Only the first space splits the line: the command word, then the rest as one argument,
        // trimmed and with its quotes dropped, so tap "col for FireMan" names the whole target.
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1].Trim().Trim('"') : "";
        var hold = arg.Split(' ');
        if (words[0] == "tap")
            f_tap(arg);
        else if (words[0] == "hold" && hold.Length == 2 && (hold[0] == "up" || hold[0] == "down") && f_seconds(hold[1]) > 0)
        {
            // The stub camera turns y 750 or 250 into world y 2.5 or -2.5, the upper or lower half
            // of the screen.
            Input.mousePosition = new Vector3(800, hold[0] == "up" ? 750 : 250, 0);
            f_frames(f_seconds(hold[1]), true);
            // One frame with the finger lifted ends the hold.
            Engine.Frame();
        }
        else if (words[0] == "escape" && arg == "")
        {
            // Escape is pressed for one frame, then a plain frame follows.
            Engine.Frame(escape: true);
            Engine.Frame();
        }
        else if (words[0] == "wait" && f_seconds(arg) > 0)
            f_frames(f_seconds(arg), false);
        else if (words[0] == "look")
            f_look(arg);
        else if (words[0] == "quit" && arg == "")
            return false;
        else if (words[0] != "")
            Engine.screen.WriteLine("unknown command: " + line.Trim());
        // Application.Quit sets Engine.quit, so the game can end after any command, not only after
        // quit.
        return !Engine.quit;
    }

    /// <summary>
    /// Text that is not a number gives 0, which every caller rejects, so "wait soon" ends as an
    /// unknown command.
    /// </summary>
    static double f_seconds(string text) =>
        double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) ? seconds : 0;

    static void f_frames(double seconds, bool finger)
    {
        // The frame count is seconds over deltaTime, rounded: with a deltaTime of 0.02, "wait 1.5"
        // runs 75 frames. The loop stops early once the game quits.
        for (int i = 0; i < Math.Round(seconds / Engine.deltaTime) && !Engine.quit; i++)
            Engine.Frame(finger);
    }

    // a finger down for a frame on the object, then lifted for a frame
    static void f_tap(string name)
    {
        // This takes the first match in creation order among shown objects with a collider. The
        // tap lands on its screen point, where Physics.Raycast takes the front collider, which may
        // belong to another object.
        var target = Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.GetComponent<Collider>() && (o.name == name || o.tag == name));
        if (target == null)
        {
            Engine.screen.WriteLine("nothing to tap: " + name);
            return;
        }
        Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
        Engine.Frame(true);
        Engine.Frame();
    }

    static void f_look(string name)
    {
        if (name == "")
        {
            var targets = Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<Collider>());
            Engine.screen.WriteLine("can tap: " + string.Join(", ", targets.Select(o => o.name == o.tag ? o.name : o.name + " (" + o.tag + ")")));
            return;
        }
        // Shown objects sort ahead of hidden ones, and otherwise keep their order, so a name used
        // in several rooms gives the one on screen.
        var go = Engine.objects.OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => o.name == name);
        if (go == null)
        {
            Engine.screen.WriteLine("nothing named " + name);
            return;
        }
        var line = name + ": at " + go.transform.position + ", scale " + go.transform.localScale + ", rotation "
            + go.transform.localRotation + (go.activeInHierarchy ? ", shown" : ", hidden");
        var sprite = go.GetComponent<SpriteRenderer>();
        if (sprite)
            line += ", sprite " + (sprite.sprite ? sprite.sprite.name : "-") + (sprite.enabled ? " shown" : " hidden");
        var anim = go.GetComponent<Animator>();
        if (anim)
            line += ", animation " + (anim.state == null ? "-" : "\"" + anim.state + "\"");
        Engine.screen.WriteLine(line);
    }
}
