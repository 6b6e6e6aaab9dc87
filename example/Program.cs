using System;
using System.Globalization;
using UnityEngine;

// #Program
// Loads the menu and plays the game from typed commands, printing the screen after each.
public static class Program {
  public static void Main() {
    Scenes.Register();
    Player.Load("menu");
    Console.WriteLine(Player.Screen());
    string line;
    while ((line = Console.ReadLine()) != null) {
      string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
      int n = words.Length > 2 && int.TryParse(words[2], out int parsed) ? parsed : 1;
      bool done = words.Length > 1 && (words[0] switch {
        "click" => Player.Click(words[1], n),
        "hover" => Player.Hover(words[1], n),
        "leave" => Player.Leave(words[1], n),
        "wait" => float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && Wait(seconds),
        _ => false
      });
      if (!done) {
        Console.WriteLine($"nothing done for \"{line}\"; commands: click NAME [N], hover NAME [N], leave NAME [N], wait SECONDS");
      }
      Console.WriteLine(Player.Screen());
    }
  }

  static bool Wait(float _seconds) {
    Player.Run(_seconds);
    return true;
  }
}
