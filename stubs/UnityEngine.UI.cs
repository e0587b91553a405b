// Stand-in for Unity's UI and event types (UnityEngine.UI, UnityEngine.Events): values and
// listeners only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        string value = "";
        public FontStyle fontStyle;
        public string text
        {
            get { return value; }
            set { this.value = value ?? ""; }
        }
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();

        internal override Component Clone()
        {
            Button b = (Button)base.Clone();
            b.onClick = new UnityEvent();
            return b;
        }
    }

    /// <summary>
    /// Setting text fires no event in this stub, unlike Unity's InputField, whose text setter
    /// raises onValueChanged.
    /// </summary>
    public class InputField : Selectable
    {
        string value = "";
        public string text
        {
            get { return value; }
            set { this.value = value ?? ""; }
        }
    }

    public class Toggle : Selectable
    {
        bool value;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn
        {
            get { return value; }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Slider : Selectable
    {
        float number;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        /// <summary>
        /// Held between 0 and 1, the slider's default range.
        /// </summary>
        public float value
        {
            get { return number; }
            set
            {
                value = System.Math.Clamp(value, 0f, 1f);
                if (number != value)
                {
                    number = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Dropdown : Selectable
    {
        int number;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        public int value
        {
            get { return number; }
            set
            {
                // Any int is kept here; Unity clamps the value to the options' index range and
                // ignores sets when there are no options.
                if (number != value)
                {
                    number = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
