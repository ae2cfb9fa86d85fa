// Stand-in for Sirenix Odin Inspector (editor tooling): the base class and the editor-button attribute.
using System;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes { Small = 0 }

    /// <summary>Marks a method that the editor shows as a button; nothing calls it at run time.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
        public ButtonSizes ButtonSize;

        public ButtonAttribute() { }
        public ButtonAttribute(ButtonSizes size) { ButtonSize = size; }
    }

    /// <summary>A MonoBehaviour whose fields Odin would serialize; here it is a plain MonoBehaviour.</summary>
    public abstract class SerializedMonoBehaviour : UnityEngine.MonoBehaviour { }
}
