/*
 * Asset that maps each recipe type to the background and infill sprites of its order icon.
 * TryGetFoodOrderInfo scans the array and returns the first entry whose Type matches. With no
 * match it returns false and Invalid.
 */
namespace LD52.UI
{
    using LD52.Characters;
    using System;
    using UnityEngine;

    [CreateAssetMenu(fileName = "UIFoodOrderSheduleConfig", menuName = "ScriptableObjects/UI/UIFoodOrderSheduleConfig", order = 4)]
    public class UIFoodOrderSheduleConfig : ScriptableObject
    {
        [Serializable]
        public struct UIFoodOrderInfo
        {
            public CookingRecipeType Type;
            public Sprite Background;
            public Sprite Infill;

            /// <summary>
            /// Builds a new None entry with null sprites on every access, so callers must check the
            /// return value before using the sprites.
            /// </summary>
            public static UIFoodOrderInfo Invalid => new(CookingRecipeType.None, null, null);

            public UIFoodOrderInfo(CookingRecipeType type, Sprite background, Sprite infill)
            {
                Type = type;
                Background = background;
                Infill = infill;
            }
        }

        [SerializeField]
        public UIFoodOrderInfo[] uiFoodOrderItems;

        public bool TryGetFoodOrderInfo(CookingRecipeType type, out UIFoodOrderInfo info)
        {
            for (int i = 0; i < uiFoodOrderItems.Length; i++)
            {
                if (type == uiFoodOrderItems[i].Type)
                {
                    info = uiFoodOrderItems[i];
                    return true;
                }
            }

            info = UIFoodOrderInfo.Invalid;
            return false;
        }
    }
}
