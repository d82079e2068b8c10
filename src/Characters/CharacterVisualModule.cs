/*
 * Each frame, mirrors the swim and cooking state into sprites and an animator blend value. On land
 * only the land basket shows; in water the shadow and water basket show instead. Cooking takes
 * priority over terrain and gives Blend 2, then land gives 1 and water gives 0.
 */
using UnityEngine;

namespace LD52.Characters
{
    public class CharacterVisualModule : MonoBehaviour
    {
        public SwimMovementModule swimMovementModule;
        public CookingModule cookingModule;

        public Animator animator;

        public SpriteRenderer waterShadow;
        public SpriteRenderer waterBasket;
        public SpriteRenderer landBasket;

        public void Update()
        {
            landBasket.enabled = swimMovementModule.IsOnLand;
            waterShadow.enabled = !swimMovementModule.IsOnLand;
            waterBasket.enabled = !swimMovementModule.IsOnLand;

            if (cookingModule.IsRunning)
            {
                animator.SetFloat("Blend", 2f);
                return;
            }

            if (swimMovementModule.IsOnLand)
            {
                animator.SetFloat("Blend", 1f);
                return;
            }

            animator.SetFloat("Blend", 0f);
        }
    }
}
