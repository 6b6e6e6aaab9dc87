/*
 * SetState works like the date's: it shows the child named by the state, or defaultState when the
 * state is empty. Update watches the manager's hunger level. When the level changes, it shows the
 * hungerStates entry at that index, hides the rest and plays that entry's sound through a new
 * stinger.
 */
using UnityEngine;

// #SharkController
// Determines states of shark.
public class SharkController : MonoBehaviour {
  public GameObject defaultState;
  public GameObject[] hungerStates;
  public AudioClip[] hungerSounds;
   /// <summary>
   /// This starts at 0, so nothing changes until the manager's level first differs from 0.
   /// </summary>
   int m_hungerLevel;
  DialogManager m_dialogManager;

  public void SetState(string _state) {
    foreach (Transform tr in transform) {
      if (tr.name == _state) {
        tr.gameObject.SetActive(true);
      } else {
        tr.gameObject.SetActive(false);
      }
    }
    if (_state == string.Empty) {
      defaultState.SetActive(true);
    }
  }

  void Awake() {
    // Found in Awake so that the reference is ready before any Update runs.
    m_dialogManager = FindObjectOfType<DialogManager>();
  }

  void Start() {
    SetState(string.Empty);
  }

  void Update() {
    if (m_dialogManager.GetHungerLevel() != m_hungerLevel) {
      m_hungerLevel = m_dialogManager.GetHungerLevel();
      // hungerSounds must be at least as long as hungerStates, since both are read with the same
      // index. A level beyond the last index hides every state.
      for (int i = 0; i < hungerStates.Length; i++) {
        if (i == m_hungerLevel) {
          hungerStates[i].SetActive(true);
          Stinger stinger = Instantiate<Stinger>(m_dialogManager.stingerPrefab);
          if (hungerSounds[i] != null) {
            stinger.SetAudioClip(hungerSounds[i], 100.0f);
          }
        } else {
          hungerStates[i].SetActive(false);
        }
      }
    }
  }
}
