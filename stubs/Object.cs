// Stand-in for UnityEngine's object model: Object (with Unity's "destroyed equals null" rule),
// GameObject, Component and Transform, plus the two field attributes the scripts use.
using System;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value ?? ""; }

        static bool IsGone(Object o) { return o is null || o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xGone = IsGone(x), yGone = IsGone(y);
            if (xGone || yGone) return xGone && yGone;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object o) { return !IsGone(o); }

        public override bool Equals(object other)
        {
            if (other is null) return IsGone(this);
            return other is Object o && this == o;
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// This uses the type name without its namespace, as in "Cube (GameObject)"; Unity prints
        /// the full name, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Takes effect at the end of the current (or next) frame.</summary>
        public static void Destroy(Object obj) { Engine.ScheduleDestroy(obj); }

        /// <summary>Clones a GameObject tree (or a component's GameObject) under parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Cloner.Instantiate(original, parent);
        }

        /// <summary>Copy of a non-scene object (Sprite, Material, ...).</summary>
        internal Object CloneAsset() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        readonly Transform ownTransform;

        /// <summary>A new scene root, active.</summary>
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool asRoot)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            if (asRoot) Engine.roots.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfField; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfField) return false;
                Transform p = ownTransform.parentField;
                return p is null || p.owner.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            Lifecycle.AfterActiveChange(this, was);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (GameObject g in Walk(includeInactive))
            {
                T t = g.GetComponent<T>();
                if (t != null) return t;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            foreach (GameObject g in Walk(includeInactive))
                foreach (Component c in g.components)
                    if (c is T t) found.Add(t);
            return found.ToArray();
        }

        /// <summary>Pre-order walk of this subtree; unless includeInactive, inactive objects and
        /// everything under them are left out.</summary>
        internal IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in ownTransform.children.ToArray())
                foreach (GameObject g in child.owner.Walk(includeInactive))
                    yield return g;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
                throw new ArgumentException("AddComponent needs a concrete Component type, not " + componentType);
            if (componentType == typeof(Transform))
                throw new ArgumentException("A GameObject already has its Transform");
            Component c = NewComponent(componentType);
            if (c is MonoBehaviour mb && activeInHierarchy) Lifecycle.AwakeAndEnable(mb);
            return c;
        }

        /// <summary>Creates and attaches a component without running any of its messages.</summary>
        internal Component NewComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner?.transform; } }

        internal override string GetName() { return owner is null ? base.GetName() : owner.name; }
        internal override void SetName(string value) { if (owner is null) base.SetName(value); else owner.name = value; }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

        /// <summary>Copies the built-in state of a component of the same type (Instantiate).</summary>
        internal virtual void CopyStateFrom(Component source, Cloner map) { }
    }

    /// <summary>Position is the parent's position plus localPosition (no rotation or scale in
    /// that sum); rotation is a z angle that adds up along the parents.</summary>
    public class Transform : Component
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Vector3 localScaleField = Vector3.one;
        float localAngle;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        public Vector3 position
        {
            // Unity applies the parent's rotation and scale to localPosition. With a parent at
            // (1,0,0), turned 90 degrees about z and scaled by 2, a localPosition of (1,0,0) gives
            // (2,0,0) here but (1,2,0) in Unity.
            get { return parentField is null ? localPos : parentField.position + localPos; }
            set { localPos = parentField is null ? value : value - parentField.position; }
        }

        public Vector3 localScale { get { return localScaleField; } set { localScaleField = value; } }

        float ParentAngle { get { return parentField is null ? 0 : parentField.WorldAngle; } }
        internal float WorldAngle { get { return localAngle + ParentAngle; } }

        public Quaternion rotation
        {
            get { return Quaternion.AroundZ(WorldAngle); }
            // Only the z angle of the quaternion is kept, and any x or y turn is dropped; Unity
            // keeps the full 3D rotation.
            set { localAngle = value.ZAngle - ParentAngle; }
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(0, 0, Quaternion.Normalize360(WorldAngle)); }
            // value.x and value.y are dropped; in Unity they turn the object about its x and y
            // axes.
            set { localAngle = value.z - ParentAngle; }
        }

        /// <summary>The object's y axis in world space.</summary>
        public Vector3 up
        {
            get { return Quaternion.AroundZ(WorldAngle) * Vector3.up; }
            set
            {
                if (value.x == 0 && value.y == 0) return;
                // Only x and y of value count, so (1,1,0) gives -45 degrees and any z part is
                // ignored; Unity's up setter also tilts the object toward a z component.
                float angle = (float)(Math.Atan2(-value.x, value.y) * 180 / Math.PI);
                localAngle = angle - ParentAngle;
            }
        }

        public Transform parent { get { return parentField; } }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (!(t.parentField is null)) t = t.parentField;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
                throw new IndexOutOfRangeException("Transform child out of bounds: " + index + " of " + children.Count + " in " + name);
            return children[index];
        }

        /// <summary>Follows direct children by name, inactive ones included.</summary>
        public Transform Find(string n)
        {
            if (n == null) throw new ArgumentNullException(nameof(n));
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part) { next = c; break; }
                if (next is null) return null;
                t = next;
            }
            return t;
        }

        /// <summary>Moves this object under p (null: a scene root), keeping its world position
        /// and angle; it becomes the last child.</summary>
        public void SetParent(Transform p)
        {
            if (ReferenceEquals(p, parentField)) return;
            for (Transform t = p; !(t is null); t = t.parentField)
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: " + name + " cannot be put under its own child " + p.name);
                    return;
                }
            bool was = owner.activeInHierarchy;
            Vector3 world = position;
            float angle = WorldAngle;
            Detach();
            parentField = p;
            if (p is null) Engine.roots.Add(owner); else p.children.Add(this);
            position = world;
            // Only position and z angle are kept, and localScale stays unchanged; Unity also
            // rescales localScale to keep the world scale under a scaled parent.
            localAngle = angle - ParentAngle;
            Lifecycle.AfterActiveChange(owner, was);
        }

        internal void Detach()
        {
            if (parentField is null) Engine.roots.Remove(owner);
            else parentField.children.Remove(this);
            parentField = null;
        }

        /// <summary>Puts the child under p without moving it in p's space (Instantiate's way).</summary>
        internal void AttachLocal(Transform p)
        {
            parentField = p;
            if (p is null) Engine.roots.Add(owner); else p.children.Add(this);
        }

        public void SetAsLastSibling()
        {
            if (parentField is null)
            {
                Engine.roots.Remove(owner);
                Engine.roots.Add(owner);
            }
            else
            {
                parentField.children.Remove(this);
                parentField.children.Add(this);
            }
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + Quaternion.AroundZ(WorldAngle) * translation;
        }

        /// <summary>Turns about the object's own z axis (x and y angles are ignored).</summary>
        public void Rotate(Vector3 eulers) { localAngle += eulers.z; }

        /// <summary>
        /// xAngle and yAngle are ignored here as well; Unity turns the object about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) { localAngle += zAngle; }

        internal override void CopyStateFrom(Component source, Cloner map)
        {
            var s = (Transform)source;
            localPos = s.localPos;
            localScaleField = s.localScaleField;
            localAngle = s.localAngle;
        }
    }
}
