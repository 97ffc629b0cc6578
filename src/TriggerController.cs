/*
 * Keeps the target objects inactive until anything enters this trigger, then activates them.
 */
using UnityEngine;

public class TriggerController : MonoBehaviour {
  [SerializeField]
  private GameObject[] targets;

  new private BoxCollider2D collider;

  private void Awake() {
    collider = GetComponent<BoxCollider2D>();
  }

  private void Start() {
    SetObjectState(false);
  }

  private void OnTriggerEnter2D(Collider2D other) {
    // Disabling the collider keeps later entries from firing this again.
    collider.enabled = false;
    SetObjectState(true);
  }

  private void SetObjectState(bool state) {
    foreach (var obj in targets) {
      obj.SetActive(state);
    }
  }
}
