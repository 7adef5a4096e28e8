// Stand-in for UnityEngine.UI (Graphic, Image, Text, Selectable, Button, Slider) and for
// UnityEngine.CanvasGroup. Nothing is drawn; the host's click and look read these fields.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityHost;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        bool blocks = true;

        /// <summary>False: nothing under this object takes a click.</summary>
        public bool blocksRaycasts { get { return blocks; } set { blocks = value; } }

        internal override void CopyStateFrom(Component source, Cloner map)
        {
            base.CopyStateFrom(source, map);
            blocks = ((CanvasGroup)source).blocks;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        Color colorField = Color.white;
        Material materialField;
        bool raycast = true;

        public Color color { get { return colorField; } set { colorField = value; } }
        public Material material { get { return materialField; } set { materialField = value; } }

        /// <summary>Whether the host's click can land on this graphic.</summary>
        public bool raycastTarget { get { return raycast; } set { raycast = value; } }

        internal override void CopyStateFrom(Component source, Cloner map)
        {
            base.CopyStateFrom(source, map);
            var s = (Graphic)source;
            colorField = s.colorField;
            materialField = (Material)map.Remap(s.materialField);
            raycast = s.raycast;
        }
    }

    public class Image : Graphic
    {
        Sprite spriteField;
        float fill = 1;

        public Sprite sprite { get { return spriteField; } set { spriteField = value; } }

        /// <summary>Kept between 0 and 1.</summary>
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }

        internal override void CopyStateFrom(Component source, Cloner map)
        {
            base.CopyStateFrom(source, map);
            var s = (Image)source;
            spriteField = (Sprite)map.Remap(s.spriteField);
            fill = s.fill;
        }
    }

    public class Text : Graphic
    {
        string content = "";

        public string text { get { return content; } set { content = value ?? ""; } }

        internal override void CopyStateFrom(Component source, Cloner map)
        {
            base.CopyStateFrom(source, map);
            content = ((Text)source).content;
        }
    }

    public class Selectable : MonoBehaviour
    {
        public enum Transition { None, ColorTint }

        bool interactableField = true;
        Transition transitionField = Transition.ColorTint;

        public bool interactable { get { return interactableField; } set { interactableField = value; } }
        public Transition transition { get { return transitionField; } set { transitionField = value; } }

        internal override void CopyStateFrom(Component source, Cloner map)
        {
            base.CopyStateFrom(source, map);
            var s = (Selectable)source;
            interactableField = s.interactableField;
            transitionField = s.transitionField;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return clicked; } set { clicked = value; } }

        /// <summary>Runs onClick only when the button is interactable, enabled and active.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !interactable) return;
            clicked.Invoke();
        }

        internal override void CopyStateFrom(Component source, Cloner map)
        {
            base.CopyStateFrom(source, map);
            clicked = (ButtonClickedEvent)((Button)source).clicked.CopyWithListeners();
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float valueField;
        SliderEvent changed = new SliderEvent();

        public SliderEvent onValueChanged { get { return changed; } set { changed = value; } }

        /// <summary>Kept between 0 and 1 (Unity's default range); a change runs onValueChanged.</summary>
        public float value
        {
            get { return valueField; }
            set
            {
                float v = Math.Clamp(value, 0f, 1f);
                if (v == valueField) return;
                valueField = v;
                changed.Invoke(v);
            }
        }

        internal override void CopyStateFrom(Component source, Cloner map)
        {
            base.CopyStateFrom(source, map);
            var s = (Slider)source;
            valueField = s.valueField;
            changed = (SliderEvent)s.changed.CopyWithListeners();
        }
    }
}
