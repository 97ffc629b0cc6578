/*
 * Crossfades the background audio mixer between snapshots as the player's state changes. Awake
 * loads the mixer from Resources, and Update does nothing until Init supplies the player. Each
 * frame Update compares the player's state with the last one it acted on and, only on a change,
 * starts a seven-second transition. The in-between states blend two snapshots.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioController : MonoBehaviourSingleton<AudioController>
{
    private PlayerState prevState;
    private AudioMixer bgMixer;
    private PlayerController playerReference;

    private void Awake()
    {
        bgMixer = Resources.Load<AudioMixer>("BGMixer");
    }

    // Update is called once per frame
    void Update()
    {
        if (playerReference == null) return;
        float transitionTime = 7.0f;

        PlayerState pState = playerReference.State;
        // The prevState check makes each state start its transition once; without it the
        // transition would restart every frame and never finish.
        if (pState == PlayerState.DEEP_SLEEP && prevState != pState)
        {
            prevState = pState;
            bgMixer.TransitionToSnapshots(new AudioMixerSnapshot[] { bgMixer.FindSnapshot("DeepSleep") }, new float[] { 1f }, transitionTime);
        }
        else if (pState == PlayerState.DEEP_SLEEP_TO_LUCID && prevState != pState)
        {
            prevState = pState;
            // Equal weights give DeepSleep and Lucid the same share of the blend, so the mix sits
            // halfway between the two.
            bgMixer.TransitionToSnapshots(new AudioMixerSnapshot[] { bgMixer.FindSnapshot("DeepSleep"), bgMixer.FindSnapshot("Lucid") }, new float[] { 1f, 1f }, transitionTime);
        }
        else if (pState == PlayerState.LUCID && prevState != pState)
        {
            prevState = pState;
            bgMixer.TransitionToSnapshots(new AudioMixerSnapshot[] { bgMixer.FindSnapshot("Lucid") }, new float[] { 1f }, transitionTime);
        }
        else if (pState == PlayerState.LUCID_TO_NIGHTMARE && prevState != pState)
        {
            prevState = pState;
            bgMixer.TransitionToSnapshots(new AudioMixerSnapshot[] { bgMixer.FindSnapshot("Lucid"), bgMixer.FindSnapshot("Nightmare") }, new float[] { 1f, 1f }, transitionTime);
        }
        else if (pState == PlayerState.NIGHTMARE && prevState != pState)
        {
            prevState = pState;
            bgMixer.TransitionToSnapshots(new AudioMixerSnapshot[] { bgMixer.FindSnapshot("Nightmare") }, new float[] { 1f }, transitionTime);
        }
    }

    public void Init(PlayerController playerReference)
    {
        this.playerReference = playerReference;
    }
}
