using UnityEngine;

// #TextDialog
// Determines dialog as a single panel with text that lead to other dialog.
public class TextDialog : Dialog {
  [TextArea(3, 10)]
  public string text;
  /// <summary>
  /// In the main flow a null next ends the game.
  /// </summary>
  public Dialog next;
}
