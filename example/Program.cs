// The host, in Unity's place: loads "Main_Menu", then plays one typed command a line until `quit`,
// printing after each the current scene and what a player sees or hears of its active objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
Engine.Load("Main_Menu");
Show();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var shown = Shown();
    if (words.Length == 2 && words[0] == "click" && int.TryParse(words[1], out int n) && n >= 1 && n <= shown.Count)
        Scenes.Click(shown[n - 1]);
    else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds))
        Engine.Run(seconds);
    else
    {
        Console.WriteLine("commands: click N (N from the listing) | wait S (seconds) | quit");
        continue;
    }
    Show();
}

// The listing: the scene's active objects, numbered from 1 by Show and by `click N`.
static List<GameObject> Shown() => Engine.Objects.Where(o => o.activeInHierarchy).ToList();

static void Show()
{
    Console.WriteLine("== " + Engine.SceneName);
    int n = 0;
    foreach (var o in Shown())
    {
        var seen = new List<string> { o.name };
        var text = o.GetComponent<TextMesh>()?.text ?? o.GetComponent<Text>()?.text;
        if (text != null) seen.Add($"\"{text}\"");
        var sprite = o.GetComponent<SpriteRenderer>()?.sprite;
        var at = o.transform.position;
        if (sprite != null) seen.Add($"{sprite.name} at ({at.x:0.0#}, {at.y:0.0#}), y angle {o.transform.eulerAngles.y:0.0}");
        var animator = o.GetComponent<Animator>();
        if (animator?.State != null) seen.Add("playing " + animator.State);
        if (animator != null) seen.AddRange(animator.Bools.Select(b => $"{b.Key}={b.Value}"));
        var played = o.GetComponent<AudioSource>()?.Played;
        if (played != null) seen.Add("sound " + played.name);
        Console.WriteLine($"{++n,3} {string.Join(", ", seen)}");
    }
}
