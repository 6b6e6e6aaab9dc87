/*
 * A one-shot sound object. SetAudioClip sets the clip, scales the 0..100 volume to 0..1 and plays
 * it, and Update destroys the object once the source is no longer playing.
 */
using UnityEngine;

// #Stinger
// Plays all sounds without hastle.
public class Stinger : MonoBehaviour {
  AudioSource m_audioSource;

  // Public.

  public void SetAudioClip(AudioClip _audioClip, float _volume) {
    m_audioSource.clip = _audioClip;
    m_audioSource.volume = _volume / 100.0f;
    m_audioSource.Play();
  }

  // Lifetime.

  void Awake() {
    m_audioSource = GetComponent<AudioSource>();
  }

  private void Update() {
    if (!m_audioSource.isPlaying) {
      Destroy(gameObject);
    }
  }
}
