// A stand-in for the Unity engine, not Unity: the host's part, which builds and plays the scenes
// and tells the screen as text, and the engine's statics that depend on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine {
  // #Player
  // Loads the registered scenes, plays frames, sends clicks and hovers, and prints the screen.
  public static class Player {
    internal class Coroutine {
      public MonoBehaviour owner;
      public IEnumerator routine;
      public float resumeTime;
    }

    internal static List<GameObject> s_objects = new List<GameObject>();
    internal static List<GameObject> s_destroyed = new List<GameObject>();
    static List<Coroutine> s_coroutines = new List<Coroutine>();
    static Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
    static List<Component> s_sleeping;
    internal static string s_sceneToLoad;
    static string s_scene;
    static GameObject s_hovered;

    public static void Register(string _scene, Action _builder) {
      s_builders[_scene] = _builder;
    }

    // Every object of the scene goes, then the named scene is built and its components come alive.
    public static void Load(string _scene) {
      s_destroyed.AddRange(s_objects);
      DestroyNow();
      s_coroutines.Clear();
      s_scene = _scene;
      s_sleeping = new List<Component>();
      s_builders[_scene]();
      List<Component> waking = s_sleeping;
      s_sleeping = null;
      foreach (Component component in waking.Where(_component => !_component.gameObject.asset)) {
        ComeAlive(component);
      }
    }

    // Marks an object tree as an asset: never alive, found or shown; only its copies are.
    public static T Asset<T>(T _component) where T : Component {
      _component.gameObject.m_asset = true;
      return _component;
    }

    internal static Component ComeAlive(Component _component) {
      if (s_sleeping != null) {
        s_sleeping.Add(_component);
      } else {
        (_component as MonoBehaviour)?.Send("Awake");
      }
      return _component;
    }

    internal static IEnumerable<GameObject> Tree(GameObject _root) {
      if (!_root.m_active) {
        yield break;
      }
      yield return _root;
      foreach (Transform child in _root.transform) {
        foreach (GameObject inChild in Tree(child.gameObject)) {
          yield return inChild;
        }
      }
    }

    // Active objects of the scene in hierarchy order.
    internal static IEnumerable<GameObject> Active() {
      return s_objects.Where(_object => _object.transform.parent == null && !_object.m_asset).ToList().SelectMany(Tree);
    }

    internal static void Resume(Coroutine _coroutine) {
      if (!_coroutine.routine.MoveNext()) {
        s_coroutines.Remove(_coroutine);
        return;
      }
      var wait = _coroutine.routine.Current as WaitForSeconds;
      _coroutine.resumeTime = Time.time + (wait != null ? wait.m_seconds : Time.deltaTime);
      if (!s_coroutines.Contains(_coroutine)) {
        s_coroutines.Add(_coroutine);
      }
    }

    public static void Run(float _seconds) {
      for (int i = 0; i < Math.Round(_seconds / Time.deltaTime); i++) {
        Frame();
      }
    }

    // Start before the first Update, Update while enabled and active, coroutines, then the end of
    // the frame: destroyed objects go and a requested scene loads.
    static void Frame() {
      Time.s_frame++;
      List<MonoBehaviour> behaviours = Active().SelectMany(_object => _object.m_components).OfType<MonoBehaviour>().ToList();
      foreach (MonoBehaviour behaviour in behaviours.Where(_behaviour => !_behaviour.m_started)) {
        if (behaviour.enabled) {
          behaviour.m_started = true;
          behaviour.Send("Start");
        }
      }
      foreach (MonoBehaviour behaviour in behaviours) {
        if (behaviour.enabled && behaviour.m_started) {
          behaviour.Send("Update");
        }
      }
      foreach (Coroutine coroutine in s_coroutines.ToList()) {
        if (coroutine.owner.m_destroyed) {
          s_coroutines.Remove(coroutine);
        } else if (Time.time >= coroutine.resumeTime - Time.deltaTime / 2) {
          Resume(coroutine);
        }
      }
      DestroyNow();
      if (s_sceneToLoad != null) {
        string scene = s_sceneToLoad;
        s_sceneToLoad = null;
        Load(scene);
      }
    }

    static void DestroyNow() {
      foreach (GameObject destroyed in s_destroyed.Where(_object => _object != null).ToList()) {
        destroyed.transform.SetParent(null);
        Kill(destroyed);
      }
      s_destroyed.Clear();
    }

    static void Kill(GameObject _object) {
      _object.m_destroyed = true;
      _object.m_components.ForEach(_component => _component.m_destroyed = true);
      s_objects.Remove(_object);
      foreach (Transform child in _object.transform) {
        Kill(child.gameObject);
      }
    }

    static GameObject Find(string _name, int _n) {
      return Active().Where(_object => _object.name.Contains(_name)).Skip(_n - 1).FirstOrDefault();
    }

    static bool TakesMouse(GameObject _object) {
      return _object != null && _object.m_components.OfType<Collider2D>().Any(_collider => _collider.enabled);
    }

    static bool Send(GameObject _object, string _message) {
      _object.m_components.OfType<MonoBehaviour>().ToList().ForEach(_behaviour => _behaviour.Send(_message));
      Frame();
      return true;
    }

    // A click invokes a button, else reaches an enabled collider; false when nothing takes it.
    public static bool Click(string _name, int _n = 1) {
      GameObject clicked = Find(_name, _n);
      Button button = clicked?.GetComponent<Button>();
      if (button == null) {
        return TakesMouse(clicked) && Send(clicked, "OnMouseUpAsButton");
      }
      button.onClick.Invoke();
      Frame();
      return true;
    }

    // The mouse is over one object at a time; moving onto another leaves the old one.
    public static bool Hover(string _name, int _n = 1) {
      GameObject hovered = Find(_name, _n);
      if (!TakesMouse(hovered)) {
        return false;
      }
      if (s_hovered != null) {
        Send(s_hovered, "OnMouseExit");
      }
      s_hovered = hovered;
      return Send(hovered, "OnMouseEnter");
    }

    // Leaves the hovered object, even one whose collider went off meanwhile.
    public static bool Leave(string _name, int _n = 1) {
      GameObject left = Find(_name, _n);
      if (left == null || left != s_hovered) {
        return false;
      }
      s_hovered = null;
      return Send(left, "OnMouseExit");
    }

    // The scene, the time, the cursor, then what each active object shows, indented by depth.
    public static string Screen() {
      var screen = new List<string> { $"[{s_scene}] time {Number(Time.time)}s, cursor: {Cursor.s_texture?.name ?? "default"}" };
      foreach (GameObject shown in Active()) {
        // Positions and turns add up along the hierarchy.
        int depth = -1;
        Vector3 position = new Vector3(), turn = new Vector3();
        for (Transform parent = shown.transform; parent != null; parent = parent.parent) {
          depth++;
          position += parent.position;
          turn += parent.rotation.eulerAngles;
        }
        var shows = new List<string>();
        foreach (Component component in shown.m_components) {
          switch (component) {
            case Text text:
              shows.Add($"\"{text.text}\"");
              break;
            case Image image:
              string floats = image.material == null ? "" : string.Concat(image.material.m_floats.Select(_float => $" {_float.Key}={Number(_float.Value)}"));
              shows.Add($"image alpha {Number(image.color.a)}{floats}");
              break;
            case SpriteRenderer renderer when renderer.sprite != null:
              shows.Add($"sprite {renderer.sprite.name} at x {Number(position.x)} turned {Number(turn.z)}");
              break;
            case Button:
              shows.Add("button");
              break;
            case AudioSource source when source.isPlaying:
              shows.Add($"playing {source.clip.name}");
              break;
          }
        }
        // Objects that show nothing are named only when they hold active children.
        if (shows.Count > 0 || shown.transform.m_children.Any(_child => _child.gameObject.m_active)) {
          screen.Add(new string(' ', 2 * depth) + shown.name + ":" + string.Concat(shows.Select(_show => " " + _show)));
        }
      }
      return string.Join("\n", screen);
    }

    static string Number(float _value) {
      return _value.ToString("0.##", CultureInfo.InvariantCulture);
    }
  }

  // #Time
  // Game time, played in fixed steps.
  public static class Time {
    internal static int s_frame;
    public static float deltaTime => 0.02f;
    public static float time => s_frame * deltaTime;
  }

  // #WaitForSeconds
  // Resumes a coroutine after some seconds of game time.
  public class WaitForSeconds {
    internal float m_seconds;

    public WaitForSeconds(float _seconds) {
      m_seconds = _seconds;
    }
  }

  // #Debug
  // Prints the log.
  public static class Debug {
    public static void Log(object _message) => Console.WriteLine("log: " + _message);
    public static void LogWarning(object _message) => Console.WriteLine("warning: " + _message);
    public static void LogError(object _message) => Console.WriteLine("error: " + _message);
  }

  public enum CursorMode {
    Auto
  }

  // #Cursor
  // The mouse cursor's texture; none is the default cursor.
  public static class Cursor {
    internal static Texture2D s_texture;

    public static void SetCursor(Texture2D _texture, Vector2 _hotspot, CursorMode _mode) {
      s_texture = _texture;
    }
  }
}

namespace UnityEngine.SceneManagement {
  // #SceneManager
  // Loads a scene at the end of the frame.
  public static class SceneManager {
    public static void LoadScene(string _scene) {
      Player.s_sceneToLoad = _scene;
    }
  }
}
