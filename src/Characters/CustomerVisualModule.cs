/*
 * Gives a customer a random tint from the gradient and a random uniform scale each time the
 * CustomerModule on the same object notifies, such as on Restart.
 */
using LD52.Utils;
using UnityEngine;

namespace LD52.Characters
{
    public class CustomerVisualModule : MonoBehaviour, IObserver
    {
        public SpriteRenderer spriteRenderer;

        public Gradient colorTint;

        public Vector2 scaleVariation;

        private void Start()
        {
            if (gameObject.TryGetComponent(out CustomerModule module))
            {
                module.Attach(this);
            }
        }

        public void Process(ISubject subject)
        {
            if (subject is CustomerModule)
            {
                spriteRenderer.color = colorTint.Evaluate(Random.Range(0, 1f));
                // scaleVariation.x and scaleVariation.y are the lower and upper scale bounds.
                transform.localScale = Vector3.one * Random.Range(scaleVariation.x, scaleVariation.y);
            }
        }
    }
}
