// Stand-in for the Unity engine's built-in components: camera, renderers, 2D and 3D colliders,
// rigidbodies and raycasts, audio, animator, particles and textures. Bounds come from the transform's
// position and scale; there is no collision response (the host sends contacts).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Maps orthographically from its position and orthographicSize.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.Active<Camera>())
                    if (c.tag == "MainCamera") return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(c.x + (p.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }
    }

    public class Renderer : Behaviour
    {
        public Bounds bounds { get { return Engine.BoundsOf(transform); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Bounds bounds { get { return Engine.BoundsOf(transform); } }
    }

    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D { }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Bounds bounds { get { return Engine.BoundsOf(transform); } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool isKinematic;
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        public void AddRelativeForce(Vector3 force, ForceMode mode)
        {
            velocity += transform.rotation * force;
            Debug.Log("Rigidbody.AddRelativeForce " + name + " " + force);
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        /// <summary>The stand-in has no collision response, so there is nothing to ignore.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2) { }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D nearest = new RaycastHit2D();
            float best = float.MaxValue, hit;
            foreach (Collider2D c in Engine.Active<Collider2D>())
                if (Engine.Ray(c.bounds, origin, direction, distance, true, out hit) && hit < best)
                {
                    best = hit;
                    nearest.collider = c;
                }
            return nearest;
        }
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            float hit;
            foreach (Collider c in Engine.Active<Collider>())
                if (Engine.Ray(c.bounds, origin, direction, distance, false, out hit))
                    hits.Add(new RaycastHit { collider = c, distance = hit });
            return hits.ToArray();
        }
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    /// <summary>Logs what it plays; only a looping clip keeps playing, as a stand-in clip has no length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f, pitch = 1f, spatialBlend;
        public int priority = 128;
        bool playing;

        public bool isPlaying { get { return playing && loop; } }

        public void Play()
        {
            playing = true;
            Debug.Log("AudioSource.Play " + name + (clip ? " " + clip.name : "") + " volume " + volume * AudioListener.volume);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("AudioSource.PlayOneShot " + name + " " + clip.name + " volume " + volume * AudioListener.volume);
        }

        public void Stop() { playing = false; }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string trigger) { Debug.Log("Animator.SetTrigger " + name + " " + trigger); }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10f;
        public bool enableEmission = true;

        public void Play() { Debug.Log("ParticleSystem.Play " + name); }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    public class GUITexture : Behaviour { }
}
