// Stand-in for Unity's built-in components and assets that the game uses: camera, 2D physics,
// sprites, audio, gizmos and coroutine waits. Nothing is drawn or heard; audio and gizmos are recorded.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Orthographic, centred on its transform; the view's height is twice orthographicSize.
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main { get { return Engine.Live().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

        float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * halfWidth, c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / halfWidth / 2 + 0.5f, (position.y - c.y) / orthographicSize / 2 + 0.5f, position.z - c.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;

        // One 0.02 s physics step at mass 1.
        public void AddForce(Vector2 force) { velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f); }
    }

    // A circle of this radius around its transform's position.
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // Only a ray of no length is cast here: the first collider that holds the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = Engine.Colliders().FirstOrDefault(c => Engine.Distance(c.transform.position, origin) <= c.radius) };
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public float volume = 1, pitch = 1;
        public bool mute, loop;
        public AudioClip clip;
        public readonly List<(AudioClip clip, float volumeScale)> Played = new List<(AudioClip, float)>();

        public void Play() { Played.Add((clip, 1)); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Played.Add((clip, volumeScale)); }
    }

    // The lines drawn in the last frame's OnDrawGizmos.
    public static class Gizmos
    {
        public static Color color;
        public static readonly List<(Vector3 from, Vector3 to, Color color)> Lines = new List<(Vector3, Vector3, Color)>();

        public static void DrawLine(Vector3 from, Vector3 to) { Lines.Add((from, to, color)); }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
