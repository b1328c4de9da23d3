/*
 * Stand-in for Unity's 2D physics: bodies move by MovePosition, gravity and velocity; every
 * collider is taken as the axis-aligned box around its turned, scaled size. Two bodies, one of
 * them Dynamic, whose boxes overlap get OnCollisionEnter2D when they first touch and are pushed
 * apart along the axis of least overlap.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool simulated = true;
        public Vector2 velocity;
        public float angularVelocity;
        internal bool hasTarget;
        internal Vector2 target;
        internal Vector2 moved;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        // Takes effect in the next physics step.
        public void MovePosition(Vector2 position)
        {
            target = position;
            hasTarget = true;
        }

        internal bool Takes()
        {
            return simulated && gameObject.activeInHierarchy;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;

        internal Rigidbody2D Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    return body;
                }
            }
            return null;
        }

        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 scale = transform.lossyScale;
            float w = size.x * Mathf.Abs(scale.x);
            float h = size.y * Mathf.Abs(scale.y);
            float a = transform.WorldAngle() * Mathf.Deg2Rad;
            float c = Mathf.Abs(Mathf.Cos(a));
            float s = Mathf.Abs(Mathf.Sin(a));
            Vector2 half = new Vector2(w * c + h * s, w * s + h * c) * 0.5f;
            Vector2 p = transform.position;
            min = p - half;
            max = p + half;
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        internal static HashSet<(Rigidbody2D, Rigidbody2D)> touching = new HashSet<(Rigidbody2D, Rigidbody2D)>();

        internal static void Step(float dt)
        {
            List<Collider2D> colliders = new List<Collider2D>();
            List<Rigidbody2D> owners = new List<Rigidbody2D>();
            for (int i = 0; i < Engine.components.Count; i++)
            {
                Rigidbody2D b = Engine.components[i] as Rigidbody2D;
                if (b != null && b.Takes())
                {
                    Vector2 start = b.position;
                    if (b.hasTarget)
                    {
                        b.position = b.target;
                    }
                    else if (b.bodyType == RigidbodyType2D.Dynamic)
                    {
                        b.velocity = b.velocity + gravity * (b.gravityScale * dt);
                        b.position = start + b.velocity * dt;
                    }
                    else if (b.bodyType == RigidbodyType2D.Kinematic)
                    {
                        b.position = start + b.velocity * dt;
                    }
                    b.hasTarget = false;
                    b.transform.angle += b.angularVelocity * dt;
                    b.moved = (b.position - start) / dt;
                }
                Collider2D c = Engine.components[i] as Collider2D;
                if (c != null && c.gameObject.activeInHierarchy)
                {
                    Rigidbody2D owner = c.Body();
                    // A collider with no Rigidbody2D on itself or a parent is left out and never
                    // collides, whereas Unity treats such a collider as static and lets Dynamic
                    // bodies hit it.
                    if (owner != null && owner.Takes())
                    {
                        colliders.Add(c);
                        owners.Add(owner);
                    }
                }
            }

            HashSet<(Rigidbody2D, Rigidbody2D)> now = new HashSet<(Rigidbody2D, Rigidbody2D)>();
            List<(Rigidbody2D, Rigidbody2D)> enters = new List<(Rigidbody2D, Rigidbody2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rigidbody2D a = owners[i];
                    Rigidbody2D b = owners[j];
                    // Contacts are tracked per pair of bodies, so once two bodies are found
                    // touching, their other collider pairs are skipped this step: one push and one
                    // OnCollisionEnter2D per body pair, where Unity reports each collider pair.
                    if (a == b || (a.bodyType != RigidbodyType2D.Dynamic && b.bodyType != RigidbodyType2D.Dynamic) || now.Contains((a, b)))
                    {
                        continue;
                    }
                    Vector2 amin, amax, bmin, bmax;
                    colliders[i].Bounds(out amin, out amax);
                    colliders[j].Bounds(out bmin, out bmax);
                    float ox = Mathf.Min(amax.x, bmax.x) - Mathf.Max(amin.x, bmin.x);
                    float oy = Mathf.Min(amax.y, bmax.y) - Mathf.Max(amin.y, bmin.y);
                    // Boxes left just touching by a push still count as touching.
                    if (ox < -0.001f || oy < -0.001f)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    now.Add((b, a));
                    if (!touching.Contains((a, b)))
                    {
                        enters.Add((a, b));
                    }
                    if (ox > 0f && oy > 0f)
                    {
                        bool alongX = ox < oy;
                        float d = alongX ? (amin.x + amax.x) - (bmin.x + bmax.x) : (amin.y + amax.y) - (bmin.y + bmax.y);
                        Push(a, b, alongX, (d < 0f ? -1f : 1f) * (alongX ? ox : oy));
                    }
                }
            }
            touching = now;

            for (int i = 0; i < enters.Count; i++)
            {
                Enter(enters[i].Item1, enters[i].Item2);
                Enter(enters[i].Item2, enters[i].Item1);
            }
        }

        // A Dynamic body is pushed wholly off a body that isn't; two Dynamic bodies move half each.
        // The pushed body takes the pusher's velocity along the axis.
        static void Push(Rigidbody2D a, Rigidbody2D b, bool alongX, float amount)
        {
            bool da = a.bodyType == RigidbodyType2D.Dynamic;
            bool db = b.bodyType == RigidbodyType2D.Dynamic;
            float share = da && db ? 0.5f : 1f;
            Vector2 axis = alongX ? new Vector2(1f, 0f) : new Vector2(0f, 1f);
            Vector2 va = a.moved;
            Vector2 vb = b.moved;
            if (da)
            {
                a.position = a.position + axis * (amount * share);
                if (alongX) { a.velocity.x = vb.x; } else { a.velocity.y = vb.y; }
            }
            if (db)
            {
                b.position = b.position - axis * (amount * share);
                if (alongX) { b.velocity.x = va.x; } else { b.velocity.y = va.y; }
            }
        }

        static void Enter(Rigidbody2D body, Rigidbody2D other)
        {
            Collision2D collision = new Collision2D();
            collision.gameObject = other.gameObject;
            for (int i = 0; i < body.gameObject.components.Count; i++)
            {
                MonoBehaviour b = body.gameObject.components[i] as MonoBehaviour;
                if (b != null && body.gameObject.activeInHierarchy)
                {
                    Engine.Call(b, "OnCollisionEnter2D", collision);
                }
            }
        }
    }
}
