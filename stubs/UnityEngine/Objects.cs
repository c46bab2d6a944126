// Stand-in of the Unity engine (not the engine): objects, components and the transform
// hierarchy, with only the members that src/ and example/ call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj, float t = 0f)
        {
            // Only a GameObject can be destroyed here, and passing a component fails the cast.
            // Unity removes just that component.
            Engine.Destroy((GameObject)obj, t);
        }

        // An active copy of the object and its children, placed at the root.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = original.CopyTree(copies);
            foreach (Object each in copies.Values.ToList())
                each.Copied(copies);
            copy.name = original.name + "(Clone)";
            // The copy is always active here, even from an inactive original; Unity's copy keeps
            // the original's active state.
            copy.active = true;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        // Fields that point inside the copied objects are pointed at the copies.
        internal virtual void Copied(Dictionary<Object, Object> copies)
        {
            for (var type = GetType(); type != null; type = type.BaseType)
                foreach (var field in type.GetFields(Engine.Any | System.Reflection.BindingFlags.DeclaredOnly))
                    if (field.GetValue(this) is Object value && copies.TryGetValue(value, out Object copy))
                        field.SetValue(this, copy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Schedule(this, time, () => { Engine.Send(this, methodName); return repeatRate; });
        }

        // Runs the routine up to its first yield now, then on from each WaitForSeconds when due.
        public void StartCoroutine(IEnumerator routine)
        {
            // A yield that is not WaitForSeconds can resume in the same frame, and deactivation
            // does not stop the routine. Unity resumes on the next frame and stops the routine
            // when the object is deactivated.
            System.Func<float> step = () => routine.MoveNext() ? (routine.Current as WaitForSeconds)?.seconds ?? 0f : -1f;
            float delay = step();
            if (delay >= 0f)
                Engine.Schedule(this, delay, step);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default;
        }

        /// <summary>
        /// Inactive children are searched too, unlike Unity's default, which skips inactive
        /// objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public void SetActive(bool value)
        {
            // Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
            active = value;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that was never defined gives an empty result here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        internal GameObject CopyTree(Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)Clone();
            copies[this] = copy;
            copy.components = components.ConvertAll(c => { Object clone = copies[c] = c.Clone(); return (Component)clone; });
            Engine.objects.Add(copy);
            foreach (Transform child in transform.children)
                child.gameObject.CopyTree(copies);
            return copy;
        }
    }

    // Position and rotation are kept relative to the parent, so children move and turn with it.
    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 keptPosition = position;
                Quaternion keptRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = keptPosition;
                rotation = keptRotation;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        internal override void Copied(Dictionary<Object, Object> copies)
        {
            base.Copied(copies);
            children = children.ConvertAll(child => (Transform)copies[child]);
        }
    }
}
