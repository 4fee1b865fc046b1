// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Advertisements),
// written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1f;
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : MonoBehaviour
    {
        public class SliderEvent
        {
            private readonly List<Action<float>> listeners = new List<Action<float>>();
            public void AddListener(Action<float> call) => listeners.Add(call);

            public void Invoke(float value)
            {
                foreach (Action<float> call in listeners.ToArray())
                    call(value);
            }
        }

        private float current;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get => current;
            set
            {
                if (current == value)
                    return;
                // Stored unclamped, unlike Unity's Slider, which clamps to its range (0 to 1 by
                // default).
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}

namespace UnityEngine.Advertisements
{
    // Only the namespace is used by the scripts (a `using` line); nothing in it is called.
    public static class Advertisement
    {
    }
}
