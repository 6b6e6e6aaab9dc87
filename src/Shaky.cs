/*
 * Rocks the object between its starting rotation plus and minus amplitude degrees about z, jumping
 * to the other side every rythm seconds; flip sets which side comes first.
 */
using UnityEngine;

// #Shaky
// Unites phisics with art.
public class Shaky : MonoBehaviour {
  public float rythm = 1.0f;
  public float amplitude = 10.0f;
  public bool flip;

  Vector3 m_baseRotation;
  float m_timer;

  void Start() {
    // The base is taken once, so the swings stay centred on the rotation the object starts with.
    m_baseRotation = transform.rotation.eulerAngles;
  }

  void Update() {
    m_timer += Time.deltaTime;
    while (m_timer > rythm) {
      m_timer -= rythm;
      if (flip) {
        transform.rotation = Quaternion.Euler(m_baseRotation - new Vector3(0, 0, amplitude));
      } else {
        transform.rotation = Quaternion.Euler(m_baseRotation + new Vector3(0, 0, amplitude));
      }
      flip = !flip;
    }
  }
}
