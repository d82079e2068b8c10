/*
 * Immutable value carrying one frame's movement axis from input reading to a movement module.
 */
using UnityEngine;

namespace LD52.Inputs
{
    public struct InputData
    {
        public Vector2 MovementAxis { get; }

        public InputData(Vector2 movementAxis)
        {
            MovementAxis = movementAxis;
        }
    }
}
