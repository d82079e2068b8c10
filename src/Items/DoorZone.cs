/*
 * Trigger volume that sets InZone while a collider tagged "Player" is inside, for DoorController
 * to poll each frame. Enter and exit events from other colliders are ignored.
 */
using UnityEngine;

namespace LD52.Items
{
    public class DoorZone : MonoBehaviour
    {
        public bool InZone;

        public void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.CompareTag("Player"))
            {
                Debug.LogFormat("{0} - DoorZone: Enter", name);
                InZone = true;
            }
        }

        public void OnTriggerExit2D(Collider2D collision)
        {
            if (collision.CompareTag("Player"))
            {
                Debug.LogFormat("{0} - DoorZone: Exit", name);
                InZone = false;
            }
        }

    }
}
