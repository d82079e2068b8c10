/*
 * Asset configuring a cooking table: its interaction radius, the local offsets of the slots where
 * dishes sit, and its recipe list.
 */
using System;
using UnityEngine;

namespace LD52.Characters
{
    [CreateAssetMenu(fileName = "CookingTableConfig", menuName = "ScriptableObjects/Characters/CookingTableConfig", order = 7)]
    public class CookingTableConfig : ScriptableObject
    {
        public float interactionRadius = 1f;

        public Vector2[] spawnPoints = new Vector2[4] { new Vector2(-.25f, .25f), new Vector2(.25f, .25f), new Vector2(-.25f, -.25f), new Vector2(.25f, -.25f) };

        public CookingRecipe[] recipes = new CookingRecipe[2];

        public float GetRecipeDuration(CookingRecipeType type)
        {
            // Linear scan in which the first recipe of that type wins; the method returns 1 when
            // no recipe matches.
            for (int i = 0; i < recipes.Length; i++)
            {
                if(type == recipes[i].Type)
                {
                    return recipes[i].Duration;
                }
            }
            return 1f;
        }
    }
}
