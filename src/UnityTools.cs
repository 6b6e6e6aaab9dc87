using UnityEngine;

// #UnityTools
// Helpers for the hierarchy.
public static class UnityTools {
  public static void DestroyAllChildren(Transform _parent) {
    foreach (Transform child in _parent) {
      Object.Destroy(child.gameObject);
    }
  }
}
