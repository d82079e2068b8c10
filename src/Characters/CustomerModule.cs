/*
 * A customer carrying one food order, which moves toward a target point set by MoveForward or
 * GiveFoodOrder. Update steers its right axis toward the target, moves faster the more it already
 * faces it, and stops within 0.1 units. ServiceStaffModule sets OrderTaken and Complete. Restart
 * clears both and notifies observers such as CustomerVisualModule.
 */
using LD52.Utils;
using System.Collections.Generic;
using UnityEngine;

namespace LD52.Characters
{
    public class CustomerModule : MonoBehaviour, ISubject
    {
        public Rigidbody2D rigidbody2D;

        public FoodOrder FoodOrder;

        public bool Complete { get; private set; }

        public bool IsMoving { get; private set; } = false;

        public bool OrderTaken { get; private set; } = false;

        private float currentSpeed;
        private Vector3 targetCoord;

        private List<IObserver> _observers = new List<IObserver>();

        public void SetFoodOrderRequested()
        {
            // Marks the order as passed to the table so that it is not queued again.
            OrderTaken = true;
        }

        public void GiveFoodOrder(Vector3 coord)
        {
            // Sends the served customer to the given point and marks the order complete.
            targetCoord = coord;
            IsMoving = true;
            Complete = true;
        }

        public void MoveForward(Vector3 coord)
        {
            targetCoord = coord;
            IsMoving = true;
        }

        public void Restart()
        {
            OrderTaken = false;
            Complete = false;
            Notify();
        }

        private void Update()
        {
            if (IsMoving)
            {
                var dist = Vector3.Distance(transform.position, targetCoord);

                // Stops once within 0.1 units; the position is not snapped onto the target.
                if (dist < .1f)
                {
                    IsMoving = false;
                    return;
                }

                Vector3 direction = (targetCoord - transform.position);
                // dot is 1 when the customer faces the target and -1 when it faces away.
                float dot = Vector3.Dot(transform.right, direction.normalized);

                float speedVelocity = 0f;
                // Lerp clamps its factor, so the target speed is 5 when facing the target and 0.1
                // for any dot of 0 or below; a dot of 0.5 gives 2.55. speedVelocity restarts at 0
                // every frame, so SmoothDamp carries no velocity between frames.
                currentSpeed = Mathf.SmoothDamp(currentSpeed, Mathf.Lerp(.1f, 5f, dot), ref speedVelocity, .1f);

                // Moves along the current facing rather than straight at the target, so the
                // customer curves in while turning.
                Vector3 pos = transform.position + (currentSpeed * Time.deltaTime * transform.right);
                rigidbody2D.MovePosition(pos);

                Vector3 currentVelocity = Vector3.zero;
                // Rotation also starts from zero velocity each frame, and its 0.01 smoothing time
                // makes the turn nearly instant.
                transform.right = Vector3.SmoothDamp(transform.right, direction, ref currentVelocity, .01f);
            }
        }

        #region ISubject Methods
        /// <summary>
        /// Methods for every ISubject to Attach, Detach and Notify its IObservers
        /// </summary>
        public void Attach(IObserver observer)
        {
            Debug.LogFormat("{0}: Subject: Attached an observer.", name);
            _observers.Add(observer);
        }

        public void Detach(IObserver observer)
        {
            _observers.Remove(observer);
            Debug.LogFormat("{0}: Subject: Detached an observer.", name);
        }

        public void Notify()
        {
            Debug.LogFormat("{0}: Subject: Notifying observers...", name);
            foreach (IObserver observer in _observers)
            {
                observer.Process(this);
            }
        }
        #endregion
    }
}
