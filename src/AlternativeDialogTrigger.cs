using UnityEngine;

// @AlternativeDialogTrigger
public class AlternativeDialogTrigger : MonoBehaviour {
  public Dialog dialog;
  DialogManager m_dialogManager;

  void Start() {
    m_dialogManager = FindObjectOfType<DialogManager>();
  }

  private void OnMouseEnter() {
    // Each enter pushes and each exit pops, so the two must stay paired for the teeth cursor count
    // to balance.
    FindObjectOfType<TeethMouseController>().PushVisible();
  }

  private void OnMouseExit() {
    FindObjectOfType<TeethMouseController>().PopVisible();
  }

  private void OnMouseUpAsButton() {
    // A click never replaces a side dialog that is already open; it must be closed first. Nor does
    // it open one once the game is ending.
    if (dialog != null && m_dialogManager.GetAlternativeDialog() == null && !m_dialogManager.IsEnded()) {
      m_dialogManager.SetAlternativeDialog(dialog);
    }
  }
}
