// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events): behaviours that hold their values,
// and the button's click event.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    /// <summary>
    /// Keeps UI values as plain fields and runs click listeners in the order they were added.
    /// </summary>
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke() { listeners.ToList().ForEach(call => call()); }

        /// <summary>
        /// A copy whose listeners on copied objects call the copies, as Instantiate needs.
        /// </summary>
        internal UnityEvent Remapped(Dictionary<Object, Object> map)
        {
            var copy = new UnityEvent();
            foreach (UnityAction call in listeners)
            {
                copy.AddListener(call.Target is Object o && map.TryGetValue(o, out Object target)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method) : call);
            }
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    /// <summary>
    /// Lays out nothing here, unlike Unity, which arranges children in a grid.
    /// </summary>
    public class GridLayoutGroup : MonoBehaviour
    {
    }

    public class ScrollRect : MonoBehaviour
    {
        public float horizontalNormalizedPosition;
    }
}
