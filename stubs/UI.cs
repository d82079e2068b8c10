// Stand-in for Unity's UI (Image, Button, EventSystem), TextMeshPro's TextMeshProUGUI and
// Cinemachine's CinemachineVirtualCamera: the values the scripts set, and Submit clicking the
// selected button.
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get => _fillAmount;
            set => _fillAmount = System.Math.Clamp(value, 0f, 1f);
        }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.UI;

    public class EventSystem : MonoBehaviour
    {
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        /// <summary>
        /// As the input module does: Submit clicks the button on the selected object.
        /// </summary>
        private void Update()
        {
            if (Input.GetButtonDown("Submit") && currentSelectedGameObject != null
                && currentSelectedGameObject.TryGetComponent(out Button button))
            {
                button.onClick.Invoke();
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority { get; set; } = 10;
    }
}
