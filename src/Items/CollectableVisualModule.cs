/*
 * Drives an animator from a sibling CollectableModule. It subscribes at Start, and on each
 * notification it writes RegenerationPercentage into the "Blend" float so the animation follows
 * the countdown.
 */
using LD52.Utils;
using UnityEngine;

namespace LD52.Items
{
    public class CollectableVisualModule : MonoBehaviour, IObserver
    {
        public Animator animator;

        void Start()
        {
            if (gameObject.TryGetComponent(out CollectableModule subject))
            {
                subject.Attach(this);
            }
        }

        public void Process(ISubject subject)
        {
            if (subject is CollectableModule module)
            {
                this.animator.SetFloat("Blend", module.RegenerationPercentage);
            }
        }
    }
}
