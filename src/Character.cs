/*
 * Holds a speaker's name and the color of its dialog panel.
 */
using UnityEngine;

// @Character
public class Character : MonoBehaviour {
  public string name;
  public Color color;
}
