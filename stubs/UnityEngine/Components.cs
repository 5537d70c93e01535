// Stand-in for the Unity engine (not the engine itself): the built-in components the game code
// uses. No renderer, physics engine, navmesh or sound device: an Animator's states last one second,
// bodies and agents move in straight lines, sounds are only recorded.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public float normalizedTime { get; }
        internal AnimatorStateInfo(string state, float normalizedTime) { this.state = state; this.normalizedTime = normalizedTime; }
        public bool IsName(string name) => state == name;
    }

    /// <summary>
    /// The host plays states with Play, as the scene's animation controller would. Each state lasts
    /// one second: its normalizedTime grows by deltaTime each frame, and restarts at 0 when the
    /// object is activated.
    /// </summary>
    public class Animator : Behaviour
    {
        string[] states = { "", "", "", "" };
        float[] times = new float[4];
        Dictionary<string, object> values = new Dictionary<string, object>();

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(states[layerIndex], times[layerIndex]);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            states[layer] = stateName;
            times[layer] = normalizedTime;
        }

        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => Get<float>(name);
        public void SetInteger(string name, int value) => values[name] = value;
        public int GetInteger(string name) => Get<int>(name);
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => values[goal + " position"] = goalPosition;
        public Vector3 GetIKPosition(AvatarIKGoal goal) => Get<Vector3>(goal + " position");
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => values[goal + " weight"] = value;
        public float GetIKPositionWeight(AvatarIKGoal goal) => Get<float>(goal + " weight");

        T Get<T>(string key) => values.TryGetValue(key, out object value) ? (T)value : default;

        internal void Advance()
        {
            for (int i = 0; i < times.Length; i++)
                times[i] += Time.deltaTime;
        }

        internal override void Activated(bool on)
        {
            if (on)
                times = new float[times.Length];
        }

        internal override void Cloned()
        {
            states = (string[])states.Clone();
            times = (float[])times.Clone();
            values = new Dictionary<string, object>(values);
        }
    }

    /// <summary>No gravity and no collisions: a body that is not kinematic moves by its velocity.</summary>
    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
                velocity = velocity + force / mass * Time.fixedDeltaTime;
        }

        internal override void Simulate()
        {
            if (!isKinematic)
                transform.position = transform.position + velocity * Time.deltaTime;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Camera : Behaviour { }

    public class AudioClip : Object { }

    /// <summary>No sound device here: it keeps the clips played, in order.</summary>
    public class AudioSource : Behaviour
    {
        public List<AudioClip> PlayedClips = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => PlayedClips.Add(clip);
    }
}

namespace UnityEngine.AI
{
    /// <summary>No navmesh: each frame it moves its object straight toward the destination.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 velocity;
        Vector3 destination;
        bool hasDestination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasDestination = true;
        }

        internal override void Simulate()
        {
            if (!enabled || !hasDestination)
                return;
            velocity = (destination - transform.position).normalized * speed;
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        }
    }
}
