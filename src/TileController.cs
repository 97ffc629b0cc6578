/*
 * Shows one of three sprite layers of a tile depending on the player's current mode, fading them
 * with DOTween and turning the tile's collider on only when the active mode's layer is marked
 * visible. Each frame it either retries finding the tagged player or compares the player's state
 * with the last state it handled. Fades start only when that state changes, so tweens are not
 * restarted every frame. Transitional states match no case and leave the tile as it was.
 */
using DG.Tweening;
using UnityEngine;

public class TileController : MonoBehaviour {
  /// <summary>
  /// Per-mode flags: the matching renderer fades in and the collider turns on only when its flag is
  /// set.
  /// </summary>
  [Header("Visibility statuses")]
  [SerializeField]
  private bool highModeVisibile;
  [SerializeField]
  private bool normalModeVisible;
  [SerializeField]
  private bool lowModeVisible;

  [Header("Renderers")]
  [SerializeField]
  private SpriteRenderer highModeRenderer;
  [SerializeField]
  private SpriteRenderer normalModeRenderer;
  [SerializeField]
  private SpriteRenderer lowModeRenderer;

  [Header("Config")]
  [SerializeField]
  private float fadeSpeedInSeconds;

  private PlayerController playerController;
  /// <summary>
  /// Starts at the enum default, DEEP_SLEEP, so a player already in DEEP_SLEEP triggers no fade
  /// until its state changes.
  /// </summary>
  private PlayerState prevState;

  private Collider2D localCollider;

  private void Awake() {
    if (highModeRenderer == null) {
      Debug.LogError("TileController -> Start -> highModeRenderer reference is null. Maybe you forgot to add it from editor?");
      // Disabling the component stops Update, so ExecuteLogic never reaches a missing renderer.
      enabled = false;
    }

    if (normalModeRenderer == null) {
      Debug.LogError("TileController -> Start -> normalModeRenderer reference is null. Maybe you forgot to add it from editor?");
      enabled = false;
    }

    if (lowModeRenderer == null) {
      Debug.LogError("TileController -> Start -> lowModeRenderer reference is null. Maybe you forgot to add it from editor?");
      enabled = false;
    }

    localCollider = GetComponent<Collider2D>();
  }

  private void Start() {
    FindPlayer();
  }

  private void Update() {
    if (playerController == null) {
      FindPlayer();
    } else {
      ExecuteLogic();
    }
  }

  private void FindPlayer() {
    GameObject playerGameObject = GameObject.FindGameObjectWithTag("Player");
    playerController = playerGameObject != null ? playerGameObject.GetComponent<PlayerController>() : null;

    if (playerController == null) {
      Debug.Log("Waiting for player to spawn...");
    }
  }

  private void ExecuteLogic() {
    PlayerState state = playerController.State;

    // DEEP_SLEEP_TO_LUCID and LUCID_TO_NIGHTMARE match no case, so during them the tile keeps its
    // last fade and collider state.
    switch (state) {
      case PlayerState.DEEP_SLEEP:
        if (prevState != state) {
          if (lowModeVisible) {
            lowModeRenderer.DOFade(1.0f, fadeSpeedInSeconds);
            localCollider.enabled = true;
          } else {
            lowModeRenderer.DOFade(0.0f, fadeSpeedInSeconds);
            localCollider.enabled = false;
          }

          // The other two layers always fade out, whatever their flags.
          normalModeRenderer.DOFade(0.0f, fadeSpeedInSeconds);
          highModeRenderer.DOFade(0.0f, fadeSpeedInSeconds);

          prevState = state;
        }
        break;
      case PlayerState.LUCID:
        if (prevState != state) {
          if (normalModeVisible) {
            normalModeRenderer.DOFade(1.0f, fadeSpeedInSeconds);
            localCollider.enabled = true;
          } else {
            normalModeRenderer.DOFade(0.0f, fadeSpeedInSeconds);
            localCollider.enabled = false;
          }

          lowModeRenderer.DOFade(0.0f, fadeSpeedInSeconds);
          highModeRenderer.DOFade(0.0f, fadeSpeedInSeconds);

          prevState = state;
        }
        break;
      case PlayerState.NIGHTMARE:
        if (prevState != state) {
          if (highModeVisibile) {
            highModeRenderer.DOFade(1.0f, fadeSpeedInSeconds);
            localCollider.enabled = true;
          } else {
            highModeRenderer.DOFade(0.0f, fadeSpeedInSeconds);
            localCollider.enabled = false;
          }

          lowModeRenderer.DOFade(0.0f, fadeSpeedInSeconds);
          normalModeRenderer.DOFade(0.0f, fadeSpeedInSeconds);

          prevState = state;
        }
        break;
    }
  }

}
