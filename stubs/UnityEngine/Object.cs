// Stand-in for the Unity engine, not the engine itself: the members that the scripts call.
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// The object goes at the end of the frame that t falls due in; a later call for the same
        /// object does not put it off.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null))
            {
                Engine.ScheduleDestroy(obj, Time.time + t);
            }
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Clone(null);
            clone.transform.position = position;
            return clone;
        }

        public static Transform Instantiate(Transform original, Transform parent)
        {
            return original.gameObject.Clone(parent).transform;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Active().SelectMany(obj => obj.components.OfType<T>()).ToArray();
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = ReferenceEquals(a, null) || a.destroyed;
            bool bGone = ReferenceEquals(b, null) || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
