/*
 * Asset holding the carrier's drop radius, which is summed with the storage's own drop radius to
 * test reach.
 */
using UnityEngine;

namespace LD52.Characters
{
    [CreateAssetMenu(fileName = "DeliveryConfig", menuName = "ScriptableObjects/Characters/DeliveryConfig", order = 4)]
    public class DeliveryConfig : ScriptableObject
    {
        public float dropRadius = 1f;
    }
}
