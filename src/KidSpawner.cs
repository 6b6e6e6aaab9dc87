/*
 * Counts time only while no kid exists, then spawns one kid every rythm seconds. Each kid gets the
 * start dialog for clicks and is set as the meal of the meal dialog. The spawn point and the
 * walking direction both come from one flag, which flips after each spawn.
 */
using UnityEngine;

// #KidSpawner
// Controls kids.
public class KidSpawner : MonoBehaviour {
  public KidController kidPrefab;

  public Transform leftSpawningPoint;
  public Transform rightSpawningPoint;

  public float rythm = 5.0f;

  public Blackout redBlackout;

  public Dialog kidDialogStart;
  public Dialog kidDialogMeal;

  float m_timer;
  bool m_flip;

  // Lifetime.

  void Start() {
  }

  void Update() {
    // The timer is paused while a kid exists, so the next spawn needs rythm seconds with no kid
    // present.
    if (FindObjectOfType<KidController>() != null) {
      return;
    }

    m_timer += Time.deltaTime;
    while (m_timer > rythm) {
      m_timer -= rythm;

      KidController kid = Instantiate<KidController>(kidPrefab);
      kid.transform.position = m_flip ? rightSpawningPoint.transform.position : leftSpawningPoint.transform.position;
      kid.goingRight = m_flip;
      kid.GetComponent<AlternativeDialogTrigger>().dialog = kidDialogStart;
      // The meal dialog always points at the newest kid, so eating through it eats that kid.
      kidDialogMeal.meal = kid;

      m_flip = !m_flip;
    }
  }
}
