using UnityEngine;

// #TwoStatesEatable
// An eatable object that swaps its default state for its eaten state.
public class TwoStatesEatable : Eatable {
  [Header("Internal")]
  public GameObject defaultState;
  public GameObject eatenState;

  public override void Eat() {
    base.Eat();
    defaultState.SetActive(false);
    eatenState.SetActive(true);
  }
}
