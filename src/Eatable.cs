/*
 * Lets an object be eaten once. The first Eat flashes the red blackout, lowers hunger by
 * hungerDecrease and turns off its colliders and shaking; later calls do nothing.
 */
using UnityEngine;

// #Eatable
// Gives behaviour that you can eat something.
public class Eatable : MonoBehaviour {
  public int hungerDecrease = 1;
  bool m_eaten;

  public virtual void Eat() {
    if (m_eaten) {
      return;
    }

    DialogManager dialogManager = FindObjectOfType<DialogManager>();
    // An instant jump to full followed by a 0.3 s fade out makes a short red flash.
    dialogManager.redBlackout.Trigger(true, 0.0f);
    dialogManager.redBlackout.Trigger(false, 0.3f);
    dialogManager.ModifyHunger(-hungerDecrease);
    m_eaten = true;

    // Disable colliders.
    foreach (Collider2D col in GetComponentsInChildren<Collider2D>()) {
      col.enabled = false;
    }

    // Disable shakyness.
    Shaky shaky = GetComponent<Shaky>();
    if (shaky) {
      shaky.enabled = false;
    }
  }
}
