// Stand-in for the Unity engine (not Unity's code): Rigidbody, Physics, Collider, Collision, Renderer,
// MeshRenderer, AudioSource, AudioClip, ParticleEmitter, ParticleRenderer and Camera. Bodies move by
// their velocity and gravity; there is no collision detection: the host reports collisions.
namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3 (0, -9.81f, 0);
    }

    public class Rigidbody : Component
    {
        private bool kinematic;

        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        // A kinematic body is moved by its transform alone and keeps no speed.
        public bool isKinematic {
            get { return kinematic; }
            set {
                kinematic = value;
                if (value) {
                    velocity = angularVelocity = Vector3.zero;
                }
            }
        }

        // Unity's default force mode: mass 1, the force acting over one physics step.
        private void Push (Vector3 force)
        {
            if (!kinematic) {
                velocity += force * Time.fixedDeltaTime;
            }
        }

        public void AddRelativeForce (float x, float y, float z)
        {
            Push (transform.rotation * new Vector3 (x, y, z));
        }

        public void AddRelativeTorque (float x, float y, float z)
        {
            if (!kinematic) {
                angularVelocity += transform.rotation * new Vector3 (x, y, z) * Time.fixedDeltaTime;
            }
        }

        // Falls off with distance to nothing at radius; the push comes from upwardsModifier below.
        public void AddExplosionForce (float force, Vector3 explosionPosition, float radius, float upwardsModifier)
        {
            Vector3 offset = transform.position - explosionPosition;
            float distance = offset.magnitude;
            if (distance <= radius) {
                offset.y += upwardsModifier;
                Push (offset.normalized * (force * (1 - distance / radius)));
            }
        }

        internal void Step (float dt)
        {
            if (kinematic) {
                return;
            }
            if (useGravity) {
                velocity += Physics.gravity * dt;
            }
            transform.position += velocity * dt;
            float spin = angularVelocity.magnitude;
            if (spin > 0) {
                transform.rotation = Quaternion.AngleAxis (spin * dt * 57.29578f, angularVelocity) * transform.rotation;
            }
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;

        public Collision (GameObject other)
        {
            gameObject = other;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleRenderer : Renderer
    {
    }

    public class ParticleEmitter : Component
    {
        public bool emit;

        public void Emit ()
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play ()
        {
            isPlaying = true;
        }
    }

    public class Camera : Component
    {
        public static Camera main {
            get {
                GameObject go = GameObject.all.Find (g => g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera> ());
                return go?.GetComponent<Camera> ();
            }
        }
    }
}
