/*
 * Keeps keyboard or gamepad focus on a menu. Start shows the first canvas, selects firstFocus and
 * marks the menu active. While the menu is active, Update re-selects the remembered object
 * whenever the selection is lost. While it is inactive, Update clears the selection. The Cancel
 * button switches between the two modes.
 */
namespace LD52.Managment
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class UIInputManagerModule : MonoBehaviour
    {
        public EventSystem eventSystem;
        public Canvas firstCanvas;
        public Button firstFocus;

        private GameObject focusObject;
        private bool menuActive;

        void Start()
        {
            if (firstCanvas != null)
            {
                firstCanvas.enabled = true;
            }

            FocusButton(firstFocus);
            menuActive = true;
        }

        void Update()
        {
            if (menuActive)
            {
                if (eventSystem.currentSelectedGameObject == null)
                {
                    eventSystem.SetSelectedGameObject(focusObject);
                }
            }
            else
            {
                if (eventSystem.currentSelectedGameObject != null)
                {
                    eventSystem.SetSelectedGameObject(null);
                }
            }

            // The toggle runs after the selection handling, so its effect shows from the next
            // frame.
            if (Input.GetButtonDown("Cancel"))
            {
                // Toggle the menu state
                menuActive = !menuActive;
            }
        }

        public void FocusButton(Button button)
        {
            eventSystem.SetSelectedGameObject(button.gameObject);
            // Reads the selection back from the event system, so the object it actually accepted
            // is the one remembered.
            focusObject = eventSystem.currentSelectedGameObject;
        }
    }
}
