/*
 * Shows the child whose name equals the requested state and hides every other one. An empty state
 * shows defaultState, and a name that matches no child hides them all.
 */
using UnityEngine;

// #DateController
// Controls active and disabled states of date.
public class DateController : MonoBehaviour {
  public GameObject defaultState;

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

  void Start() {
    SetState(string.Empty);
  }
}
