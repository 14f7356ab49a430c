// Stand-in for Unity's UI (UnityEngine.UI): a Slider's value and range and a Button's interactable flag.
using System;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float current, max = 1;
        public float value { get => current; set => current = Math.Clamp(value, 0, max); }
        public float maxValue { get => max; set { max = value; this.value = current; } }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
