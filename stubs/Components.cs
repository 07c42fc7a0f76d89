// Stand-in for Unity's built-in components that src/ uses (Camera, Rigidbody, BoxCollider,
// NavMeshAgent, Animator, AudioSource, Canvas, CanvasGroup) and the editor-only Gizmos and Range.
// There is no renderer, physics engine or sound device: the camera projects points, a body moves by
// its velocity, the animator records its parameters and a played clip is printed. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// A perspective projection onto the Screen, z being the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height / 2f / MathF.Tan(fieldOfView * MathF.PI / 360f);
            return new Vector3(Screen.width / 2f + v.x / v.z * focal, Screen.height / 2f + v.y / v.z * focal, v.z);
        }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePosition = 14
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        Vector3? m_MoveTo;
        float m_FallSpeed;

        public void MovePosition(Vector3 position) => m_MoveTo = position;

        /// The physics step: a pending MovePosition, else the velocity over one frame; a body that
        /// isn't kinematic falls by gravity to the ground at y = 0 (the scenes have no other collider).
        internal void Step()
        {
            Vector3 p = m_MoveTo ?? (isKinematic ? transform.position : transform.position + velocity * Time.deltaTime);
            m_MoveTo = null;
            if (!isKinematic)
            {
                m_FallSpeed = p.y > 0 ? m_FallSpeed + 9.81f * Time.deltaTime : 0;
                p.y = Math.Max(0, p.y - m_FallSpeed * Time.deltaTime);
            }
            transform.position = p;
        }
    }

    public class BoxCollider : Component
    {
        public bool isTrigger;
    }

    public class NavMeshAgent : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        /// Bools as set; a trigger counts how often it was set.
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = (parameters.TryGetValue(name, out object n) && n is int count ? count : 0) + 1;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log(clip == null ? "PlayOneShot was called with a null AudioClip." : "sound: " + clip.name);
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public static class RectTransformUtility
    {
        /// For a Screen Space - Overlay canvas, whose rect stands in screen pixels.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Quaternion.Inverse(rect.rotation) * ((Vector3)screenPoint - rect.position);
            return true;
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
