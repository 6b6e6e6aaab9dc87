/*
 * Data that DialogManager reads each time a node is shown: speaker, hunger change, meal, date and
 * shark states, stinger sounds and music choice.
 */
using UnityEngine;

// #Dialog
// Determines base data for all dialogs.
public class Dialog : MonoBehaviour {
  public Character character;
  public int hungerRaise;

  public Eatable meal;
  public string dateState;
  public string sharkState;

  [System.Serializable]
  public class DialogSound {
    public AudioClip sound;
    /// <summary>
    /// Stinger divides this by 100 to get the AudioSource volume.
    /// </summary>
    [Range(0.0f, 100.0f)]
    public float volume = 100.0f;
  }
  public DialogSound[] sounds;

  public bool attackMusic;
}
