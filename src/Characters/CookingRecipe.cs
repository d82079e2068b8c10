/*
 * Serializable recipe data: a recipe type, the ingredient types with the amount each needs, and a
 * duration that the cooking table counts down by dt. Type None marks no recipe. Invalid builds a
 * recipe with type None, no ingredient array and zero duration, which the table treats as not
 * cookable.
 */
using System;
using UnityEngine;

namespace LD52.Characters
{
    [Serializable]
    public struct CookingIncredients
    {
        public StorageStateType type;
        public int amount;
    }

    [Serializable]
    public enum CookingRecipeType
    {
        None,
        SeaweedSalad,
        Max, 
    }

    [Serializable]
    public struct CookingRecipe
    {
        public CookingRecipeType Type;
        public CookingIncredients[] Incredients;
        public float Duration;
        public static CookingRecipe Invalid => new CookingRecipe(CookingRecipeType.None, null, 0f);

        public CookingRecipe(CookingRecipeType type, CookingIncredients[] incredients, float duration)
        {
            Type = type;
            Incredients = incredients;
            Duration = duration;
        }
    }
}
