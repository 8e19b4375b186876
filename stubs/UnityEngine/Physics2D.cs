// A plain stand-in for the Unity engine, written from the scripts' calls: not Unity.
// 2D bodies that move by their velocity, and a raycast against box colliders: no gravity, no collisions.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public Vector2 position => new Vector2(transform.position.x, transform.position.y);

        // An impulse on a body of mass 1.
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force;
        }
    }

    // A box one unit wide and high about its object's position.
    public class Collider2D : Component
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // The first collider on a layer in the mask that the segment crosses.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (var collider in Engine.scene.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null))
            {
                Vector3 box = collider.transform.position;
                float enter = 0;
                float exit = distance;
                if ((layerMask & 1 << collider.gameObject.layer) != 0
                    && Cross(origin.x, direction.x / length, box.x, ref enter, ref exit)
                    && Cross(origin.y, direction.y / length, box.y, ref enter, ref exit)
                    && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        // Narrows [enter, exit] to where the ray is within the box on one axis.
        static bool Cross(float origin, float step, float centre, ref float enter, ref float exit)
        {
            if (step == 0)
            {
                return Math.Abs(origin - centre) <= 0.5f;
            }
            float near = (centre - 0.5f - origin) / step;
            float far = (centre + 0.5f - origin) / step;
            enter = Math.Max(enter, Math.Min(near, far));
            exit = Math.Min(exit, Math.Max(near, far));
            return enter <= exit;
        }
    }

    public static class LayerMask
    {
        // The layers this project names: Unity's Default and the game's "block".
        static readonly string[] layers = { "Default", "block" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);

        /// <summary>
        /// A name not in the list adds 1 &lt;&lt; -1, the sign bit, and a repeated name is added
        /// twice; Unity's GetMask skips unknown names and ORs the rest.
        /// </summary>
        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
    }
}
