/*
 * Fades the credits scene in from black when it starts. GoToMenu fades back to black and loads the
 * menu scene, and both fades use blackoutFadeTime.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsMenuController : MonoBehaviour {
  bool m_transitioning;

  public float blackoutFadeTime = 1.5f;

  // Start is called before the first frame update.
  public void Start() {
    StartCoroutine(OpeningSequence());
  }

  // Click on menu button.
  public void GoToMenu() {
    StartCoroutine(FadeToMenu());
  }

  private IEnumerator OpeningSequence() {
    m_transitioning = true;
    FindObjectOfType<Blackout>().Trigger(false, blackoutFadeTime);
    yield return new WaitForSeconds(blackoutFadeTime);
    m_transitioning = false;
  }

  private IEnumerator FadeToMenu() {
    m_transitioning = true;
    FindObjectOfType<Blackout>().Trigger(true, blackoutFadeTime);
    yield return new WaitForSeconds(blackoutFadeTime);
    m_transitioning = false;
    // The load waits out the fade, so the switch happens on a fully black screen.
    SceneManager.LoadScene("menu");
  }
}
