using UnityEngine;

// #ChoiceDialog
// Determines dialog with choices (branching of dialog)
public class ChoiceDialog : Dialog {
  [TextArea(3, 10)]
  public string text;

  [System.Serializable]
  public class Choice {
    [TextArea(3, 10)]
    public string text;
    public Dialog next;
  }
  /// <summary>
  /// Choices past Length minus hunger level are shown as the eat option instead.
  /// </summary>
  public Choice[] choices;
}
