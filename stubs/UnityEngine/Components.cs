// Stand-in of the Unity engine's components (not the engine), with only the members that src/
// and example/ call. Sounds, particles and clips are not played: each records that it played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // The controller is reduced to its parameters and to states each entered when its bool
    // parameter turns true.
    public class Animator : Behaviour
    {
        public int layerCount = 1;
        public float speed = 1f;
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        Dictionary<string, StateMachineBehaviour> states = new Dictionary<string, StateMachineBehaviour>();

        public void AddState(string boolParameter, StateMachineBehaviour behaviour)
        {
            states[boolParameter] = behaviour;
        }

        // Layer weights only blend animations, which the stand-in does not play.
        public void SetLayerWeight(int layerIndex, float weight) { }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0f;

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            parameters[name] = value;
            if (value && !was && states.TryGetValue(name, out StateMachineBehaviour state))
                state.OnStateEnter(this, new AnimatorStateInfo(), 0);
        }

        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;

        internal override void Copied(Dictionary<Object, Object> copies)
        {
            base.Copied(copies);
            parameters = new Dictionary<string, object>(parameters);
            states = states.ToDictionary(s => s.Key, s => (StateMachineBehaviour)s.Value.Clone());
        }
    }

    // The level is flat and open: the agent walks straight to its destination.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination == null)
                return;
            Vector3 way = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
        }
    }

    // A sphere of radius around its object.
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider { }

    public class MeshCollider : Collider { }

    public static class Physics
    {
        internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        // Colliders on these two layers no longer touch.
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((layer1, layer2));
            ignored.Add((layer2, layer1));
        }
    }

    // No gravity; a force is taken in at the next physics step.
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;
        Vector3 force;

        public void AddForce(Vector3 force)
        {
            this.force += force;
        }

        internal void Step()
        {
            velocity += force / mass * Time.deltaTime;
            force = new Vector3();
            transform.position += velocity * Time.deltaTime;
        }
    }

    public class AudioSource : Behaviour
    {
        public int timesPlayed;

        public void Play()
        {
            timesPlayed++;
        }
    }

    public class ParticleSystem : Component
    {
        public int timesPlayed;

        public void Play()
        {
            timesPlayed++;
        }
    }

    public class Animation : Behaviour
    {
        public string lastPlayed;

        public void Play(string animation)
        {
            lastPlayed = animation;
        }
    }

    public class Canvas : Behaviour { }
}
