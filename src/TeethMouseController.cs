using UnityEngine;

// #TeethMouseController
// Shows the teeth as the mouse cursor while anything eatable is hovered.
public class TeethMouseController : MonoBehaviour {
  public Texture2D teeth;

  int m_visibleCount;

  public void PushVisible() {
    m_visibleCount++;
    UpdateCursor();
  }

  public void PopVisible() {
    m_visibleCount--;
    UpdateCursor();
  }

  void UpdateCursor() {
    // A null texture restores the default cursor.
    Cursor.SetCursor(m_visibleCount > 0 ? teeth : null, Vector2.zero, CursorMode.Auto);
  }
}
