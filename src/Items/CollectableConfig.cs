/*
 * Asset holding per-collectable settings: the storage type it yields, whether and how long it
 * regenerates, and the pickup radius drawn as a gizmo.
 */
namespace LD52.Items
{
    using LD52.Characters;
    using UnityEngine;

    [CreateAssetMenu(fileName = "CollectableConfig", menuName = "ScriptableObjects/Items/CollectableConfig", order = 1)]
    public class CollectableConfig : ScriptableObject
    {
        public StorageStateType type;

        public bool regenerate;

        public float pickupRadius = 0.5f;

        public float regenerateDuration = 10.0f;
    }
}
