// Stand-in for Unity's object model: objects, their components and the scripts' base class.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object counts as false, as in Unity.
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Only the name with "(Clone)", the tag and the active state are copied. Unity's
        /// Instantiate also copies the original's components and children.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Children are left alone here, whereas Unity's DestroyImmediate also destroys an object's
        /// children.
        /// </summary>
        public static void DestroyImmediate(GameObject obj)
        {
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(obj);
        }

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public readonly Transform transform;
        public string tag = "Untagged";

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public Transform parent { get; private set; }

        /// <summary>
        /// Only the reference changes. Unity's SetParent also keeps the world position by default.
        /// </summary>
        public void SetParent(Transform p) => parent = p;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        // Runs to the first yield now; the engine resumes the rest in later frames.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add((this, routine));
            }
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Collider : Component
    {
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }
}
