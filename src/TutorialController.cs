/*
 * Forces this object's tag to ExitTutorial and hides its sprite once the scene starts.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {
  private new SpriteRenderer renderer;

  private void Awake() {
    if (!tag.Equals("ExitTutorial")) {
      tag = "ExitTutorial";
    }

    renderer = GetComponent<SpriteRenderer>();
  }

  private void Start() {
    renderer.enabled = false;
  }
}
