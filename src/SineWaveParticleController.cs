/*
 * Drives the noise frequency of the attached particle system from the player's wave value each
 * frame. Until an object tagged Player with a PlayerController exists, each frame retries the
 * lookup instead of touching the particles. Once one is found, the frequency becomes the wave
 * value's position inside a window as wide as the player's loss limits.
 */
using UnityEngine;

public class SineWaveParticleController : MonoBehaviour {
  private PlayerController playerController;
  private ParticleSystem brainWave;

  private void Awake() {
    brainWave = GetComponent<ParticleSystem>();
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
    // The noise module is a struct, but setting its frequency still changes the live particle
    // system.
    ParticleSystem.NoiseModule noiseModule = brainWave.noise;

    float result = 0.0f;
    if (playerController != null) {
      float upperLossLimit = playerController.UpperLossLimit;
      float lowerLossLimit = playerController.LowerLossLimit;

      float range = upperLossLimit - lowerLossLimit;
      // Example: limits -10 and 10 give range 20 and half range 10, so a wave of 0 gives
      // (0+10)/20 = 0.5.
      float halfRange = range / 2.0f;

      float value = playerController.WavesValue + halfRange;
      // The multiply and divide by 100 cancel, so this is value divided by range.
      result = value * 100.0f / range / 100.0f;
    }

    noiseModule.frequency = result;
  }
}
