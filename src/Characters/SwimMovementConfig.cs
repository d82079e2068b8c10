/*
 * Asset tuning swimming: speed.x and speed.y bound the target speed by facing, and the two damping
 * values smooth speed and turning.
 */
using UnityEngine;

namespace LD52.Characters
{
    [CreateAssetMenu(fileName = "SwimMovementConfig", menuName = "ScriptableObjects/Characters/SwimMovementConfig", order = 1)]
    public class SwimMovementConfig : ScriptableObject
    {
        public Vector2 speed = new Vector2(.1f, .2f);

        public float speedDamping = .1f;

        public float rotationDamping = .1f;
    }
}
