// A stand-in for the Unity engine, not Unity: the built-in components the scripts use, with no
// renderer and no sound; what they show or play is told by Player.Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine {
  // #Camera
  // An orthographic camera that turns screen points into world points.
  public class Camera : Behaviour {
    public float orthographicSize = 5.0f;
    public int pixelWidth = 1280, pixelHeight = 720;

    public static Camera main => FindObjectOfType<Camera>();

    public Vector3 ScreenToWorldPoint(Vector3 _point) {
      float unitsPerPixel = 2.0f * orthographicSize / pixelHeight;
      Vector3 position = transform.position;
      return new Vector3(position.x + (_point.x - pixelWidth / 2.0f) * unitsPerPixel, position.y + (_point.y - pixelHeight / 2.0f) * unitsPerPixel, _point.z);
    }
  }

  // #SpriteRenderer
  // Shows a sprite.
  public class SpriteRenderer : Component {
    public Sprite sprite;
  }

  // #Collider2D
  // Makes an object take the mouse.
  public class Collider2D : Behaviour {
  }

  // #AudioSource
  // Plays a clip for its length in game time, while its object is active.
  public class AudioSource : Behaviour {
    public AudioClip clip;
    public float volume = 1.0f;
    float m_endTime = -1.0f;

    public bool isPlaying => gameObject.activeInHierarchy && Time.time < m_endTime;

    public void Play() {
      if (clip != null && gameObject.activeInHierarchy) {
        m_endTime = Time.time + clip.length;
      }
    }
  }
}

namespace UnityEngine.UI {
  // #Text
  // A UI text.
  public class Text : Behaviour {
    public string text = "";
  }

  // #Image
  // A UI image with a colour and a material.
  public class Image : Behaviour {
    public Color color = Color.white;
    public Material material;
  }

  // #Button
  // A UI button; listeners added at run time are not copied with it.
  public class Button : Behaviour {
    public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

    public class ButtonClickedEvent {
      List<Action> m_listeners = new List<Action>();

      public void AddListener(Action _listener) => m_listeners.Add(_listener);

      public void Invoke() => m_listeners.ForEach(_listener => _listener());
    }
  }
}
