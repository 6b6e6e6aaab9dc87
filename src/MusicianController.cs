using UnityEngine;

// #MusicianController
// Determines special behaviour of one musican.
public class MusicianController : TwoStatesEatable {
  public GameObject pianoLoop;

  // @overriden
  public override void Eat() {
    // The base handles hunger and state; this adds stopping the piano loop.
    base.Eat();
    pianoLoop.SetActive(false);
  }
}
