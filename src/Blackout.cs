/*
 * Drives the alpha of one image toward opaque or transparent in the chosen color. Trigger sets a
 * direction and speed, and Update moves the progress value, clamps it to 0..1 and eases it into
 * the alpha.
 */
using UnityEngine;
using UnityEngine.UI;

// #Blackout
// Fades in or out a blackout image.
public class Blackout : MonoBehaviour {
  [Header("Internal")]
  public Image blackout;

  [Header("Settings")]
  public bool defaultState = true;
  public Color color = Color.black;

  float m_t, m_speed;

  // Public.

  public void Trigger(bool _enabled, float _time) {
    if (_time == 0.0f) {
      Color newColor = color;
      newColor.a = _enabled ? 1.0f : 0.0f;
      blackout.color = newColor;
      m_speed = _enabled ? 1.0f : -1.0f;
      m_t = newColor.a;
    } else {
      // The speed covers the whole 0..1 range in _time seconds, counted from the current progress:
      // with _time 1.5 the rate is about 0.67 per second, so a fade that starts halfway done ends
      // in 0.75 s.
      m_speed = (_enabled ? 1.0f : -1.0f) / _time;
    }
  }

  // Lifetime.

  private void Awake() {
    Trigger(defaultState, 0.0f);
  }

  private void Update() {
    m_t += m_speed * Time.deltaTime;
    m_t = Mathf.Clamp01(m_t);
    Color newColor = color;
    newColor.a = Ease.QuadInOut(m_t);
    blackout.color = newColor;
  }
}
