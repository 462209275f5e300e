// Stand-in for Unity's physics components (own code): nothing is simulated. Contacts are begun and
// ended by the start program through Engine.BeginContact/EndContact.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        /// <summary>
        /// Moves the transform at once, while Unity moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        public void MoveRotation(Quaternion rotation)
        {
            transform.rotation = rotation;
        }

        /// <summary>
        /// Changes the velocity only (unit mass); nothing integrates it.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            velocity += force;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        public float contactOffset { get; set; } = 0.01f;
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float height { get; set; } = 2f;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }
}
