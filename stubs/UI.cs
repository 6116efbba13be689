// Stand-in for Unity's uGUI and TextMeshPro packages: the UI components that the scripts write into, with their
// values and no rendering.
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    /// <summary>Keeps value within minValue..maxValue and raises onValueChanged when value changes.</summary>
    public class Slider : MonoBehaviour
    {
        private float _value, _minValue, _maxValue = 1;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        public float value
        {
            get => _value;
            set => Set(value, true);
        }

        public float minValue
        {
            get => _minValue;
            set
            {
                _minValue = value;
                Set(_value, true);
            }
        }

        public float maxValue
        {
            get => _maxValue;
            set
            {
                _maxValue = value;
                Set(_value, true);
            }
        }

        public void SetValueWithoutNotify(float input) => Set(input, false);

        private void Set(float input, bool notify)
        {
            input = Mathf.Clamp(input, _minValue, _maxValue);
            if (input == _value)
            {
                return;
            }

            _value = input;
            if (notify)
            {
                onValueChanged.Invoke(input);
            }
        }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public float fillAmount { get; set; } = 1;

        /// <summary>Sizes the image's RectTransform to the sprite.</summary>
        public void SetNativeSize()
        {
            if (sprite != null && transform is RectTransform rectTransform)
            {
                rectTransform.rect = new Rect(0, 0, sprite.rect.width, sprite.rect.height);
            }
        }
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture { get; set; }

        /// <summary>Sizes the image's RectTransform to the texture.</summary>
        public void SetNativeSize()
        {
            if (texture != null && transform is RectTransform rectTransform)
            {
                rectTransform.rect = new Rect(0, 0, texture.width, texture.height);
            }
        }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;
        public RectOffset padding { get; set; } = new RectOffset();
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
    }
}

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public virtual string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class TextMeshProUGUI : TMP_Text
    {
        /// <summary>
        /// Awake and OnDestroy do nothing here, while TextMeshPro's component sets up and releases
        /// its text and mesh data in them.
        /// </summary>
        protected virtual void Awake() { }

        protected virtual void OnDestroy() { }
    }

    public class TMP_InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}
