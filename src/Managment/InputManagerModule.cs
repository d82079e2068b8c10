/*
 * Reads the Horizontal and Vertical axes each unpaused frame and passes them, wrapped in InputData
 * with the frame time, to the assigned movement module. Restart puts a SwimMovementModule back
 * into its off-land state.
 */
using LD52.Characters;
using LD52.Inputs;
using UnityEngine;

namespace LD52.Managment
{
    public class InputManagerModule : MonoBehaviour
    {
        public CharacterMovementModule movementModule;

        private Vector3 lastAxisInput;
        private Vector3 currentAxisInput;
        private bool paused;

        public void Update()
        {
            if(paused)
            {
                return;
            }

            lastAxisInput = currentAxisInput;
            currentAxisInput.x = Input.GetAxis("Horizontal");
            currentAxisInput.y = Input.GetAxis("Vertical");
            if (movementModule != null)
            {
                // The Vector3 is narrowed to a Vector2 here, which drops z.
                movementModule.Process(new InputData(currentAxisInput), Time.deltaTime);
            }
        }

        public void Restart()
        {
            if(movementModule is SwimMovementModule module)
            {
                module.SetOnLand(false);
            }
        }

        public void Pause()
        {
            paused = true;
        }

        public void Unpause()
        {
            paused = false;
        }
    }
}
