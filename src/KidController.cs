/*
 * An edible kid that walks sideways in steps. Every rythm seconds it moves displacement units and
 * shows the next running frame. It freezes while a side dialog is open and is destroyed once it
 * leaves the screen horizontally. Eating it swaps in the dead sprite and stops all movement.
 */
using UnityEngine;

// #KidController
// Controls behaviour of one kid and their death.
public class KidController : Eatable {
  public Sprite[] frames;
  DialogManager m_dialogManager;

  public SpriteRenderer runningObject;
  public SpriteRenderer deadObject;

  public float displacement = 5.0f;
  public float rythm = 1.5f;
  public bool goingRight = true;

  bool m_dead;
  int m_frameIndex;
  float m_timer;

  // Lifetime.

  void Start() {
    m_dialogManager = FindObjectOfType<DialogManager>();

    // flip if goes right
    Vector3 scale = transform.localScale;
    // A negative x scale mirrors the sprite so that it faces right.
    if (goingRight) {
      scale.x = -1.0f;
    } else {
      scale.x = 1.0f;
    }
    transform.localScale = scale;
  }

  void Update() {
    if (m_dead) {
      return;
    }
    if (m_dialogManager.GetAlternativeDialog() != null) {
      return;
    }

    // flip if goes right
    Vector3 scale = transform.localScale;
    if (goingRight) {
      scale.x = -1.0f;
    } else {
      scale.x = 1.0f;
    }
    transform.localScale = scale;

    m_timer += Time.deltaTime;
    // The loop catches up on long frames: with rythm 1.5 and a timer of 3.2, it takes two steps
    // and keeps 0.2.
    while (m_timer > rythm) {
      m_timer -= rythm;
      float dir = goingRight ? 1.0f : -1.0f;
      dir *= displacement;
      transform.position += new Vector3(dir, 0, 0);
      // frames must not be empty, because the index wraps modulo its length.
      m_frameIndex = (m_frameIndex + 1) % frames.Length;
      runningObject.sprite = frames[m_frameIndex];
    }
    // These are the world x positions of the left and right screen edges.
    float minX = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
    float maxX = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth, 0, 0)).x;
    if (transform.position.x < minX || transform.position.x > maxX) {
      Destroy(gameObject);
    }
  }

  public override void Eat() {
    // Once the kid is dead, Eat returns before the sprite swap can run again.
    if (m_dead) {
      return;
    }
    base.Eat();
    runningObject.gameObject.SetActive(false);
    deadObject.gameObject.SetActive(true);
    m_dead = true;
  }
}
