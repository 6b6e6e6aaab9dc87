using UnityEngine;
using UnityEngine.UI;

// #TextDialogUIController
// Shows the text of a text dialog.
public class TextDialogUIController : MonoBehaviour {
  [Header("Internal")]
  public Text text;

  public void SetDialog(TextDialog _dialog) {
    text.text = FindObjectOfType<DialogManager>().TransformToRichText(_dialog.text);
  }
}
