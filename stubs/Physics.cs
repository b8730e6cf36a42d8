// Stands in for the Unity engine (not its code): boxes that collide, the character controller and
// animations, as far as the scripts in src/ use them. Boxes are axis-aligned.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box the size of its object's localScale, centred on it.</summary>
    public class BoxCollider : Component
    {
        internal Vector3 Half => transform.localScale * 0.5f;

        internal bool Overlaps(Vector3 center, Vector3 half)
        {
            Vector3 position = transform.position, own = Half;
            return Math.Abs(position.x - center.x) < own.x + half.x
                && Math.Abs(position.y - center.y) < own.y + half.y
                && Math.Abs(position.z - center.z) < own.z + half.z;
        }
    }

    /// <summary>A 1 x 2 x 1 box centred on its object, stopped by BoxColliders.</summary>
    public class CharacterController : Component
    {
        const float stepOffset = 0.3f;
        static readonly Vector3 half = new Vector3(0.5f, 1, 0.5f);

        /// <summary>Whether the last Move stood on something.</summary>
        public bool isGrounded { get; private set; }

        public void SimpleMove(Vector3 speed) => Move(new Vector3(speed.x, -9.81f, speed.z) * Time.deltaTime);

        /// <summary>Moves, then stands on each box whose top is within the step offset of the bottom
        /// before the move; a box met at its side undoes the horizontal part of the motion.</summary>
        public void Move(Vector3 motion)
        {
            float bottom = transform.position.y - half.y;
            transform.position += motion;
            var hits = Host.Components<BoxCollider>().FindAll(b => b.Overlaps(transform.position, half));
            float stand = float.MinValue;
            bool side = false;
            foreach (var box in hits)
            {
                float top = box.transform.position.y + box.Half.y;
                if (top <= bottom + stepOffset) stand = Math.Max(stand, top);
                else side = true;
            }
            isGrounded = stand > float.MinValue;
            var position = transform.position;
            if (isGrounded) position.y = stand + half.y;
            if (side) position -= new Vector3(motion.x, 0, motion.z);
            transform.position = position;
            foreach (var box in hits)
                Host.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit(box.gameObject));
        }
    }

    public static class Physics
    {
        /// <summary>Nothing to do here: a CharacterController reads its object's position at each Move.</summary>
        public static void SyncTransforms() { }
    }

    public class ControllerColliderHit
    {
        internal ControllerColliderHit(GameObject gameObject) => this.gameObject = gameObject;
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class Collision
    {
        internal Collision(GameObject gameObject) => this.gameObject = gameObject;
        public GameObject gameObject { get; }
    }

    /// <summary>Keeps the clip that CrossFade last started, for the host to show.</summary>
    public class Animation : Component
    {
        public string playing { get; private set; }
        public void CrossFade(string animation, float fadeLength = 0.3f) => playing = animation;
        public void Stop() => playing = null;
    }
}
