// Stand-in for Unity's built-in components (camera, physics, animation, audio), written from the
// scripts' calls. Animations are blank placeholder clips; a sound played is a printed line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // An orthographic camera looking along +z.
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return SceneManagement.SceneManager.objects.Find(o => o.CompareTag("MainCamera"))?.GetComponent<Camera>(); }
        }

        public float aspect { get { return (float) Screen.width / Screen.height; } }

        /// <summary>
        /// Always treats the camera as orthographic and looking along +z, ignoring its rotation,
        /// whereas Unity's ScreenPointToRay follows the camera's projection and rotation.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float halfHeight = orthographicSize, halfWidth = orthographicSize * aspect;
            Vector3 origin = new Vector3(
                transform.position.x + (position.x / Screen.width * 2f - 1f) * halfWidth,
                transform.position.y + (position.y / Screen.height * 2f - 1f) * halfHeight,
                transform.position.z);
            return new Ray(origin, new Vector3(0, 0, 1));
        }
    }

    public static class Physics
    {
        // The 2D scene lies on the plane z = 0, which stands for the background's collider.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            if (ray.direction.z == 0) return false;
            float distance = -ray.origin.z / ray.direction.z;
            if (distance < 0) return false;
            hitInfo.point = ray.origin + ray.direction * distance;
            return true;
        }
    }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionY = 2 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float drag;
        public RigidbodyConstraints2D constraints;
        private readonly List<Collider2D> touching = new List<Collider2D>();

        public void AddForce(Vector2 force)
        {
            velocity = velocity + force * (Time.deltaTime / mass);
        }

        // One physics step: move by the velocity, damp it by the drag, then send OnTriggerEnter2D
        // once for each collider the body has come into.
        internal void Step(List<Collider2D> colliders)
        {
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
            transform.position = transform.position + new Vector3(velocity.x, velocity.y, 0) * Time.deltaTime;
            velocity = velocity * (1f / (1f + drag * Time.deltaTime));

            foreach (Collider2D collider in colliders)
            {
                Vector3 offset = collider.transform.position - transform.position;
                bool inside = collider.gameObject != gameObject && new Vector2(offset.x, offset.y).magnitude < collider.radius;
                if (inside && !touching.Contains(collider))
                {
                    touching.Add(collider);
                    // The message goes only to this body's object, and any Collider2D in range
                    // counts; Unity also requires a trigger collider and tells both objects.
                    gameObject.SendMessage("OnTriggerEnter2D", collider);
                }
                else if (!inside)
                {
                    touching.Remove(collider);
                }
            }
        }
    }

    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    // Plays one blank placeholder clip: its state is "End" once clipLength seconds have passed.
    public class Animator : Component
    {
        public float clipLength;
        private float time;
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        private void Update() { time += Time.deltaTime; }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

        /// <summary>
        /// layerIndex is ignored, and only End or Placeholder is ever reported, unlike Unity, which
        /// reads the state machine on that layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(time >= clipLength ? "End" : "Placeholder");
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        public AnimatorStateInfo(string state) { this.state = state; }

        public bool IsName(string name) { return name == state; }
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Component
    {
        public float volume = 1f;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("sound: " + clip.name + " at volume " + volumeScale.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
    }
}
