/*
 * Asset holding the collector's pickup radius, which is summed with the collectable's own radius
 * to test reach.
 */
using UnityEngine;

namespace LD52.Characters
{
    [CreateAssetMenu(fileName = "CollectorConfig", menuName = "ScriptableObjects/Characters/CollectorConfig", order = 2)]
    public class CollectorConfig : ScriptableObject
    {
        public float pickupRadius = 1f;
    }
}
