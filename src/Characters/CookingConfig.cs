/*
 * Asset holding the cook's interaction radius, which is summed with the table's own radius to test
 * reach.
 */
using UnityEngine;

namespace LD52.Characters
{
    [CreateAssetMenu(fileName = "CookingConfig", menuName = "ScriptableObjects/Characters/CookingConfig", order = 8)]
    public class CookingConfig : ScriptableObject
    {
        public float interactionRadius = 0.5f;
    }
}
