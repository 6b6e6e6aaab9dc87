// A stand-in for the Unity engine, not Unity: values, maths, inspector attributes and assets.
using System;
using System.Collections.Generic;

namespace UnityEngine {
  // #Color
  // A colour with alpha.
  public struct Color {
    public float r, g, b, a;
    public static Color black => new Color(0, 0, 0);
    public static Color white => new Color(1, 1, 1);

    public Color(float _r, float _g, float _b, float _a = 1.0f) {
      r = _r;
      g = _g;
      b = _b;
      a = _a;
    }
  }

  // #Vector2
  // A point on the screen.
  public struct Vector2 {
    public float x, y;
    public static Vector2 zero => new Vector2();
  }

  // #Vector3
  // A point in the world.
  public struct Vector3 {
    public float x, y, z;

    public Vector3(float _x, float _y, float _z) {
      x = _x;
      y = _y;
      z = _z;
    }

    public static Vector3 operator +(Vector3 _a, Vector3 _b) => new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
    public static Vector3 operator -(Vector3 _a, Vector3 _b) => new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
  }

  // #Quaternion
  // A rotation, held as its Euler angles.
  public struct Quaternion {
    public Vector3 eulerAngles;

    public static Quaternion Euler(Vector3 _angles) => new Quaternion { eulerAngles = _angles };
  }

  // #Mathf
  // The maths the scripts use.
  public static class Mathf {
    public const float PI = MathF.PI;
    public static float Clamp(float _value, float _min, float _max) => Math.Clamp(_value, _min, _max);
    public static float Clamp01(float _value) => Math.Clamp(_value, 0.0f, 1.0f);
    public static int Max(int _a, int _b) => Math.Max(_a, _b);
    public static float Sin(float _value) => MathF.Sin(_value);
  }

  public class HeaderAttribute : Attribute {
    public HeaderAttribute(string _header) {
    }
  }

  public class TextAreaAttribute : Attribute {
    public TextAreaAttribute(int _minLines, int _maxLines) {
    }
  }

  public class RangeAttribute : Attribute {
    public RangeAttribute(float _min, float _max) {
    }
  }

  // #Sprite
  // A blank image asset, known by its name.
  public class Sprite : Object {
  }

  // #Texture2D
  // A blank texture asset, known by its name.
  public class Texture2D : Object {
  }

  // #AudioClip
  // A silent sound asset with a name and a length in seconds.
  public class AudioClip : Object {
    public float length { get; }

    public AudioClip(string _name, float _length) {
      name = _name;
      length = _length;
    }
  }

  // #Material
  // A shader's named float values.
  public class Material : Object {
    internal Dictionary<string, float> m_floats = new Dictionary<string, float>();

    public void SetFloat(string _name, float _value) => m_floats[_name] = _value;
    public float GetFloat(string _name) => m_floats.GetValueOrDefault(_name);
  }
}
