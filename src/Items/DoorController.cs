/*
 * Turns the occupancy of two DoorZone triggers into one-shot events. Each frame, when only the
 * left zone holds the player, OnLeftEnter fires once on switching to that side, and the right side
 * works the same way. When both zones or neither zone is occupied, nothing changes.
 */
using UnityEngine;
using UnityEngine.Events;

namespace LD52.Items
{
    public class DoorController : MonoBehaviour
    {
        public DoorZone leftZone;
        public DoorZone rightZone;

        public UnityEvent OnLeftEnter;
        public UnityEvent OnRightEnter;

        enum DoorState
        {
            None = 0,
            Left = 1,
            Right = 2
        }

        /// <summary>
        /// Starts at None, so the first side the player enters always fires its event. Standing in
        /// one side keeps the same state and fires nothing more.
        /// </summary>
        private DoorState state;

        private void Update()
        {
            if (leftZone.InZone && !rightZone.InZone)
            {
                if (state != DoorState.Left)
                {
                    if (OnLeftEnter != null)
                    {
                        Debug.LogFormat("{0} - DoorController: OnLeftEnter", name);
                        OnLeftEnter.Invoke();
                    }
                }
                state = DoorState.Left;
            }
            else if (!leftZone.InZone && rightZone.InZone)
            {
                if (state != DoorState.Right)
                {
                    if (OnRightEnter != null)
                    {
                        Debug.LogFormat("{0} - DoorController: OnRightEnter", name);
                        OnRightEnter.Invoke();
                    }
                }
                state = DoorState.Right;
            }
        }
    }
}
