// Stand-in for the Unity engine, not the engine itself: the members that the scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike Unity.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next step's Wake here, unlike Unity, where AddComponent on an
            // active object runs Awake at once.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public static GameObject Find(string name)
        {
            return Engine.Active().FirstOrDefault(obj => obj.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Active().Where(obj => obj.tag == tag).ToArray();
        }

        /// <summary>
        /// Copies the object, its components with their field values, and its children.
        /// </summary>
        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            clone.transform.parent = parent;
            clone.transform.localPosition = transform.localPosition;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                Component copy = component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Clone(clone.transform);
            }
            return clone;
        }
    }
}
