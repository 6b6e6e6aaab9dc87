using UnityEngine;
using UnityEngine.UI;

// #ChoiceDialogUIController
// Shows the question of a choice dialog and one element for each choice.
public class ChoiceDialogUIController : MonoBehaviour {
  [Header("Internal")]
  public Text text;
  public Transform choicesParent;
  public ChoiceElementUIController choiceElementPrefab;

  public void SetDialog(ChoiceDialog _dialog, int _hungerLevel) {
    DialogManager dialogManager = FindObjectOfType<DialogManager>();
    text.text = dialogManager.TransformToRichText(_dialog.text);
    for (int i = 0; i < _dialog.choices.Length; i++) {
      ChoiceElementUIController element = Instantiate<ChoiceElementUIController>(choiceElementPrefab);
      element.transform.SetParent(choicesParent, false);
      // The last hunger level choices are shown as the eat option, as DialogManager reads them.
      if (i >= _dialog.choices.Length - _hungerLevel) {
        ChoiceDialog.Choice eatChoice = new ChoiceDialog.Choice();
        eatChoice.text = dialogManager.eatDateText;
        element.InitChoice(eatChoice, i);
      } else {
        element.InitChoice(_dialog.choices[i], i);
      }
    }
  }
}
