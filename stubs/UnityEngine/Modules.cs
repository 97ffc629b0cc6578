// Stand-in for the Unity engine, not Unity's code: UI images, pointer events, the audio mixer and
// scene loading, with only the members that src/ and the example call (see the README).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
    }

    /// <summary>
    /// Plays no sound: it keeps the snapshots, weights and time of the last transition asked for.
    /// </summary>
    public class AudioMixer : Object
    {
        private readonly List<AudioMixerSnapshot> snapshots;

        /// <summary>The stand-in's own: the last transition, read by the host.</summary>
        public AudioMixerSnapshot[] lastSnapshots;
        public float[] lastWeights;
        public float lastTime;

        internal AudioMixer(IEnumerable<string> snapshotNames)
        {
            snapshots = snapshotNames.Where(n => n.Trim() != "").Select(n => new AudioMixerSnapshot { name = n.Trim() }).ToList();
        }

        public AudioMixerSnapshot FindSnapshot(string name)
        {
            return snapshots.FirstOrDefault(s => s.name == name);
        }

        public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach)
        {
            lastSnapshots = snapshots;
            lastWeights = weights;
            lastTime = timeToReach;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene loads at the end of the frame, from the builder that the host registered.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            Host.requestedScene = sceneBuildIndex;
        }
    }
}
