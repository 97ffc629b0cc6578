/// <summary>
/// Player modes; TileController reacts only to the three even-valued ones.
/// </summary>
public enum PlayerState {
  DEEP_SLEEP = 0,
  DEEP_SLEEP_TO_LUCID = 1,
  LUCID = 2,
  LUCID_TO_NIGHTMARE = 3,
  NIGHTMARE = 4
}
