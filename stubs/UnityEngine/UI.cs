// Stand-in for Unity's UI: the widgets that src/ uses, holding their values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color;
        public RectTransform rectTransform => (RectTransform)transform;
        public bool IsActive() => enabled && gameObject.activeInHierarchy;
    }

    public class Text : Graphic { public string text = ""; }

    public class Image : Graphic { public Sprite sprite; }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
        }
    }

    public class Slider : MonoBehaviour
    {
        float _value;
        public float maxValue = 1;
        /// <summary>Kept between 0 and maxValue, as in Unity.</summary>
        public float value { get => _value; set => _value = Math.Clamp(value, 0, maxValue); }
    }

    /// <summary>
    /// This stub's InputField is an empty class, unlike Unity's, which holds text and edit events.
    /// </summary>
    public class InputField : MonoBehaviour { }
}
