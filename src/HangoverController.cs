/*
 * Toggled by a debug button, this sets the text blur. When it is on, the amplitude climbs at
 * amplitudeAcc per second up to maxAmplitude, and a sine wave adds ±amplitudeDelta. When it is
 * off, the amplitude falls to zero and the sine term is zero.
 */
using UnityEngine;
using UnityEngine.UI;

// #HangoverController
// Controls the whole mechanic.
public class HangoverController : MonoBehaviour {
  [Header("Internal")]
  public TextBlurController textBlur;

  [Header("Debug")]
  public Button debugButton;

  public float maxAmplitude = 2.0f;
  public float amplitudeAcc = 20.0f;
  public float amplitudeDelta = 0.5f;
  public float phase = 2.0f;

  float m_startTime;
  float m_amplitude;
  bool m_enabled;

  // Lifetime.

  private void SetHangoverEnabled(bool _value) {
    if (m_enabled == _value) {
      return;
    }
    m_enabled = _value;

    if (m_enabled) {
      // Resetting the start time makes each new run of the wave begin at sine zero.
      m_startTime = Time.time;
    }
  }

  private void Start() {
    debugButton.onClick.AddListener(() => { SetHangoverEnabled(!m_enabled); });
  }

  private void Update() {
    // Button text. 
    debugButton.GetComponentInChildren<Text>().text = "Toggle Hangover: " + (m_enabled ? "On" : "Off");

    // Increase or decrease amplitude.
    if (m_enabled) {
      m_amplitude += amplitudeAcc * Time.deltaTime;
    } else {
      m_amplitude -= amplitudeAcc * Time.deltaTime;
    }
    // With the defaults (acc 20, max 2), the full amplitude is reached in 0.1 s.
    m_amplitude = Mathf.Clamp(m_amplitude, 0.0f, maxAmplitude);

    // Move blur from side to side by some constant.
    float value = 0.0f;
    if (m_enabled) {
      // One cycle lasts phase seconds: with phase 2, at 0.5 s the angle is π/2, and the blur
      // becomes amplitude + amplitudeDelta.
      value = ((Time.time - m_startTime) / phase) * Mathf.PI * 2.0f;
    }

    // Put value of blurriness.
    textBlur.blurValue = m_amplitude + Mathf.Sin(value) * amplitudeDelta;
  }
}
