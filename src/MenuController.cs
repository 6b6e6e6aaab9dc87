/*
 * Fades the menu in from black when it opens. The start and credits buttons each fade to black
 * over blackoutFadeTime and then load their scene. m_transitioning makes both buttons do nothing
 * during any fade, the opening fade included, so only one transition can run at a time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class MenuController : MonoBehaviour {
  public Button startGameButton;
  public Button creditsButton;

  bool m_transitioning;

  public float blackoutFadeTime = 1.5f;

  // Start is called before the first frame update.
  void Start() {
    StartCoroutine(OpeningSequence());

    // Without this check, a second click during a fade would start another sequence and another
    // scene load.
    startGameButton.onClick.AddListener(() => {
      if (!m_transitioning) {
        StartCoroutine(StartGameSequence());
      }
    });
    creditsButton.onClick.AddListener(() => {
      if (!m_transitioning) {
        StartCoroutine(StartCreditsSequence());
      }
    });
  }

  private IEnumerator OpeningSequence() {
    m_transitioning = true;
    FindObjectOfType<Blackout>().Trigger(false, blackoutFadeTime);
    yield return new WaitForSeconds(blackoutFadeTime);
    m_transitioning = false;
  }

  private IEnumerator StartGameSequence() {
    m_transitioning = true;
    FindObjectOfType<Blackout>().Trigger(true, blackoutFadeTime);
    yield return new WaitForSeconds(blackoutFadeTime);
    m_transitioning = false;
    // The scene loads only after the wait, when the blackout is fully opaque.
    SceneManager.LoadScene("main");
  }
  private IEnumerator StartCreditsSequence() {
    m_transitioning = true;
    FindObjectOfType<Blackout>().Trigger(true, blackoutFadeTime);
    yield return new WaitForSeconds(blackoutFadeTime);
    m_transitioning = false;
    SceneManager.LoadScene("credits");
  }
}
