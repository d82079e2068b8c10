/*
 * Serializable order that names only the requested recipe type; Invalid uses type None.
 */
using System;

namespace LD52.Characters
{
    [Serializable]
    public struct FoodOrder
    {
        public CookingRecipeType Type;
        public static FoodOrder Invalid => new FoodOrder(CookingRecipeType.None);

        public FoodOrder(CookingRecipeType type)
        {
            Type = type;
        }
    }
}
