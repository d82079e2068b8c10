/*
 * Drives a swimming character from input. It turns the up axis toward the stick direction and
 * moves along the current facing, going faster the more it already faces that way. Below a small
 * input magnitude it zeroes the rigidbody's velocities and reports not running. IsOnLand is only
 * stored here and is changed through SetOnLand.
 */
using LD52.Inputs;
using UnityEngine;

namespace LD52.Characters
{
    public class SwimMovementModule : CharacterMovementModule
    {
        public Rigidbody2D rigidbody2D;

        public SwimMovementConfig config;

        private float currentSpeed;

        public bool IsRunning { get; private set; } = false;

        public bool IsOnLand { get; private set; } = false;

        public override void Process(InputData input, float dt)
        {
            // A squared magnitude above 0.1 means a stick length above about 0.316, which acts as
            // a dead zone.
            if (input.MovementAxis.sqrMagnitude > .1)
            {
                // Adding and then subtracting the position leaves just the input axis as the
                // direction.
                Vector3 direction = (transform.position + (Vector3)input.MovementAxis) - transform.position;
                float dot = Vector3.Dot(transform.up, direction.normalized);

                float speedVelocity = 0f;
                // A dot of 1 gives speed.y and any dot of 0 or below gives speed.x; with the
                // defaults, a dot of 0.5 gives 0.15. The SmoothDamp velocity restarts at 0 on each
                // call.
                currentSpeed = Mathf.SmoothDamp(currentSpeed,  Mathf.Lerp(config.speed.x, config.speed.y, dot), ref speedVelocity, config.speedDamping);

                Vector3 pos = transform.position + (currentSpeed * dt * transform.up);
                rigidbody2D.MovePosition(pos);

                Vector3 currentVelocity = Vector3.zero;
                transform.up = Vector3.SmoothDamp(transform.up, direction, ref currentVelocity, config.rotationDamping);
                IsRunning = true;
            }
            else
            {
                // Clears leftover physics motion so the character stops at once without input.
                rigidbody2D.velocity = Vector2.zero;
                rigidbody2D.angularVelocity = 0f;
                IsRunning = false;
            }
        }

        public void SetOnLand(bool land)
        {
            IsOnLand = land;
        }
    }
}
