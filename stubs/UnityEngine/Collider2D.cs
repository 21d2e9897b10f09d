// Stand-in for UnityEngine's Collider2D (headless, no physics): an axis-aligned box of `size` around the
// object's world position + `offset`; when two enabled colliders on active objects start to overlap,
// OnTriggerEnter2D(other) runs once on the behaviours of both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        // Pairs (lower id, higher id) that overlapped at the last check.
        internal static readonly HashSet<(int, int)> s_Touching = new HashSet<(int, int)>();

        /// <summary>
        /// Once a frame (Host.Step): finds the pairs that overlap now and did not at the last check.
        /// </summary>
        internal static void StepAll()
        {
            List<Collider2D> colliders = Host.s_Components.OfType<Collider2D>()
                .Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            var touching = new HashSet<(int, int)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    if (!Overlap(a, b))
                    {
                        continue;
                    }
                    var key = (Math.Min(a.m_Id, b.m_Id), Math.Max(a.m_Id, b.m_Id));
                    touching.Add(key);
                    if (!s_Touching.Contains(key))
                    {
                        entered.Add((a, b));
                    }
                }
            }
            s_Touching.Clear();
            s_Touching.UnionWith(touching);
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                a.SendEnter(b);
                b.SendEnter(a);
            }
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 pa = a.transform.position;
            Vector3 pb = b.transform.position;
            float dx = Math.Abs(pa.x + a.offset.x - pb.x - b.offset.x);
            float dy = Math.Abs(pa.y + a.offset.y - pb.y - b.offset.y);
            return dx < (Math.Abs(a.size.x) + Math.Abs(b.size.x)) / 2f && dy < (Math.Abs(a.size.y) + Math.Abs(b.size.y)) / 2f;
        }

        private void SendEnter(Collider2D other)
        {
            if (m_Destroyed)
            {
                return;
            }
            foreach (Component c in gameObject.m_Components.ToArray())
            {
                if (c is MonoBehaviour && !c.m_Destroyed)
                {
                    Host.Call(c, "OnTriggerEnter2D", other);
                }
            }
        }
    }
}
