// Stand-in for the Unity engine (not served by any registry): objects, game objects, components and
// transforms, with the messages and invokes that the scripts rely on. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// A destroyed object equals null.
        /// </summary>
        public static bool operator ==(Object a, Object b) => Alive(a) ? (object) a == (object) b : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        static bool Alive(Object o) => (object) o != null && !o.destroyed;

        /// <summary>
        /// Clones the object with its children and components; references into the cloned tree
        /// point at the clones.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject original is cloned here. For a component, the cast gives null,
            // whereas Unity clones the component's game object and returns the copy's matching
            // component.
            GameObject clone = SceneManager.Clone(original as GameObject);
            clone.name += "(Clone)";
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            SceneManager.Activate(clone, true);
            return clone as T;
        }

        /// <summary>
        /// At the end of the frame, or t scaled seconds later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => SceneManager.destroys.Add((obj, Time.time + t));

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Over active objects only.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            // Only components are matched, so asking for GameObject finds nothing, whereas Unity's
            // FindObjectsOfType also returns game objects.
            foreach (GameObject go in SceneManager.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t)
                            found.Add(t);
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Joins the current scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            SceneManager.objects.Add(this);
        }

        public Transform transform => (Transform) components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T) Activator.CreateInstance(typeof(T), true);
            Attach(c);
            SceneManager.Activate(this, true);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default;
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
                SceneManager.Activate(this, value);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            T c = GetComponent<T>();
            // Inactive children are searched as well, whereas Unity's GetComponentInChildren
            // without includeInactive skips inactive game objects.
            for (int i = 0; c == null && i < transform.childCount; i++)
                c = transform.GetChild(i).GetComponentInChildren<T>();
            return c;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it sends no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);

        /// <summary>
        /// Runs at most once a frame, on scaled time.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            SceneManager.invokes.Add(new SceneManager.Scheduled { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => SceneManager.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        /// <summary>
        /// Runs to the first yield at once; yield null waits a frame, WaitForSeconds scaled seconds.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => SceneManager.Resume(new SceneManager.Scheduled { owner = this, routine = routine });

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Setting it keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                // Only the world position is kept. localRotation and localScale stay as they were,
                // so world rotation and scale change under a new parent. Unity's parent setter
                // keeps those as well.
                position = world;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { localRotation = Quaternion.Inverse(parentTransform == null ? Quaternion.identity : parentTransform.rotation) * Quaternion.Euler(value); }
        }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform == null ? p : parentTransform.TransformPoint(p);
        }

        Vector3 InverseTransformPoint(Vector3 point)
        {
            if (parentTransform != null)
                point = parentTransform.InverseTransformPoint(point);
            Vector3 p = Quaternion.Inverse(localRotation) * (point - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        /// <summary>
        /// Along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
    }

    public class RectTransform : Transform
    {
    }
}
