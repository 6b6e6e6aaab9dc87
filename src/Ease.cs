// #Ease
// Easing curves on 0..1.
public static class Ease {
  public static float QuadInOut(float _t) {
    // Accelerates over the first half and decelerates over the second.
    return _t < 0.5f ? 2.0f * _t * _t : 1.0f - 2.0f * (1.0f - _t) * (1.0f - _t);
  }
}
