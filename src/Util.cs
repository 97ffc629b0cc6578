/// <summary>
/// Float range checks with optional inclusive bounds.
/// </summary>
public class Util {
  public static bool Between(float value, float min, float max) {
    // Both bounds are exclusive, so Between(5, 5, 10) is false.
    return BetweenInclusive(value, min, max, false, false);
  }

  /// <summary>
  /// Example: BetweenInclusive(10, 5, 10, false, true) is true, since 5 &lt; 10 and 10 &lt;= 10; a
  /// min above max always gives false.
  /// </summary>
  public static bool BetweenInclusive(float value, float min, float max, bool includeMin, bool includeMax) {
    bool minSatisfied = includeMin ? (min <= value) : (min < value);
    bool maxSatisfied = includeMax ? (value <= max) : (value < max);
    return minSatisfied && maxSatisfied;
  }
}
