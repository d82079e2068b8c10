/*
 * Shows the amount of one item type from a storage. With an animator it sets the blend to Current
 * over Max; without one it sets the infill sprite's alpha. It observes the assigned storage, or a
 * storage on the same object when none is assigned, and redraws on each notification.
 */
using LD52.Utils;
using UnityEngine;

namespace LD52.Characters
{
    public class StorageVisualModule : MonoBehaviour, IObserver
    {
        public StorageModule storageModule;
        public SpriteRenderer infillRenderer;
        public Animator animator;

        public StorageStateType storageType;

        private void Start()
        {
            if (storageModule == null && gameObject.TryGetComponent(out StorageModule module))
            {
                module.Attach(this);
            }
            else if (storageModule != null)
            {
                storageModule.Attach(this);
            }
        }

        public void Process(ISubject subject)
        {
            if (subject is StorageModule storage && storage.TryGetState(storageType, out StorageState state))
            {
                if(animator != null)
                {
                    // Float division, so 30 of 100 gives 0.3.
                    animator.SetFloat("Blend", (float)state.Current / state.Max);
                    return;
                }

                // Without an animator, an empty amount hides the infill entirely.
                if (state.Current > 0)
                {
                    Color color = infillRenderer.color;
                    // Alpha rises by 0.25 per unit and reaches 1 at 4 units, so 2 units give 0.5.
                    color.a = (state.Current / 4f);
                    infillRenderer.color = color;
                    infillRenderer.enabled = true;
                }
                else
                {
                    infillRenderer.enabled = false;
                }
            }
        }
    }
}
