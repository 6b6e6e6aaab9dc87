using UnityEngine;
using UnityEngine.UI;

// #DialogPanelController
// Colours the dialog panel in the speaker's colour.
public class DialogPanelController : MonoBehaviour {
  public void SetColor(Color _color) {
    GetComponent<Image>().color = _color;
  }
}
