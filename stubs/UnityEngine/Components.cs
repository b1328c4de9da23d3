/*
 * Stand-in for Unity's renderers and assets (SpriteRenderer, Material, Sprite, Texture2D,
 * ParticleSystem, CanvasGroup). They keep their state; nothing is drawn, since no renderer runs
 * here.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SpriteDrawMode
    {
        Simple,
        Sliced,
        Tiled
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        internal Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
        public Vector2 size = Vector2.one;
        public SpriteDrawMode drawMode;
        public int sortingOrder;
        public Material material = new Material();

        // A clone gets a material of its own, never its original's.
        internal override Component CloneState()
        {
            SpriteRenderer copy = (SpriteRenderer)base.CloneState();
            copy.material = new Material();
            copy.material.colors = new Dictionary<string, Color>(material.colors);
            return copy;
        }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class CanvasGroup : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        List<Particle> particles = new List<Particle>();

        public struct Particle
        {
            public Vector3 position;
            public Color startColor;
        }

        public struct EmitParams
        {
            public Vector3 position;
            public Color startColor;
            public bool applyShapeToPosition;
        }

        /// <summary>
        /// Emitted particles are only stored here: they never move, age or die, unlike Unity, where
        /// the system simulates them and removes each after its lifetime.
        /// </summary>
        public void Emit(EmitParams emitParams, int count)
        {
            for (int i = 0; i < count; i++)
            {
                particles.Add(new Particle { position = emitParams.position, startColor = emitParams.startColor });
            }
        }

        public int GetParticles(Particle[] buffer)
        {
            int count = System.Math.Min(buffer.Length, particles.Count);
            particles.CopyTo(0, buffer, 0, count);
            return count;
        }

        public void SetParticles(Particle[] buffer, int count)
        {
            particles = new List<Particle>(buffer);
            particles.RemoveRange(count, particles.Count - count);
        }

        internal override Component CloneState()
        {
            ParticleSystem copy = (ParticleSystem)base.CloneState();
            copy.particles = new List<Particle>(particles);
            return copy;
        }
    }
}
