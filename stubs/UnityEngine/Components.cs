// Stand-in for the Unity engine, not Unity's code: renderers, camera, particles, animator and 2D
// physics, with only the members that src/ and the example call (see shared/DESIGN.md and the README).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public bool flipX;
    }

    public class Camera : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        internal float noiseFrequency;

        public NoiseModule noise
        {
            get { return new NoiseModule { system = this }; }
        }

        public struct NoiseModule
        {
            internal ParticleSystem system;

            public float frequency
            {
                get { return system.noiseFrequency; }
                set { system.noiseFrequency = value; }
            }
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    /// <summary>
    /// Keeps its parameters. The current state loops every stateLength seconds; at the end of each
    /// loop the triggers set are used up, then the behaviours get OnStateExit.
    /// </summary>
    public class Animator : Behaviour
    {
        /// <summary>The stand-in's own: set by the host.</summary>
        public float stateLength = 1f;
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public readonly SortedDictionary<string, bool> parameters = new SortedDictionary<string, bool>();
        private readonly HashSet<string> triggers = new HashSet<string>();
        private float stateTime;

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            triggers.Add(name);
        }

        private void Update()
        {
            stateTime += Time.deltaTime;
            if (stateTime >= stateLength - 0.0001f)
            {
                stateTime = 0;
                foreach (string trigger in triggers)
                {
                    parameters[trigger] = false;
                }
                triggers.Clear();
                foreach (StateMachineBehaviour behaviour in behaviours)
                {
                    behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
                }
            }
        }
    }

    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;

        /// <summary>
        /// An impulse on a mass of 1 adds the force to the velocity.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force;
        }
    }

    /// <summary>
    /// The object's unit square scaled by its localScale, centred on its position.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sa = transform.localScale, sb = other.transform.localScale;
            return Math.Abs(a.x - b.x) * 2 < Math.Abs(sa.x) + Math.Abs(sb.x) && Math.Abs(a.y - b.y) * 2 < Math.Abs(sa.y) + Math.Abs(sb.y);
        }

        /// <summary>
        /// Whether the segment from origin to origin + path meets the box (slab test).
        /// </summary>
        internal bool Meets(Vector2 origin, Vector2 path)
        {
            float enter = 0, leave = 1;
            float[] from = { origin.x, origin.y }, along = { path.x, path.y };
            float[] centre = { transform.position.x, transform.position.y };
            float[] half = { Math.Abs(transform.localScale.x) / 2, Math.Abs(transform.localScale.y) / 2 };
            for (int axis = 0; axis < 2; axis++)
            {
                float low = centre[axis] - half[axis], high = centre[axis] + half[axis];
                if (along[axis] == 0)
                {
                    if (from[axis] < low || from[axis] > high)
                    {
                        return false;
                    }
                    continue;
                }
                float t0 = (low - from[axis]) / along[axis], t1 = (high - from[axis]) / along[axis];
                enter = Math.Max(enter, Math.Min(t0, t1));
                leave = Math.Min(leave, Math.Max(t0, t1));
            }
            return enter <= leave;
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 path = new Vector2(direction.x * distance, direction.y * distance);
            return Host.Colliders().Where(c => c.Meets(origin, path)).Select(c => new RaycastHit2D { collider = c }).ToArray();
        }
    }
}
