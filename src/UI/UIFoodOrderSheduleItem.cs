/*
 * Displays one food order on screen by looking up that order type's background and infill sprites
 * in the shared config and setting the infill's fill amount to a given percentage.
 */
using LD52.Characters;
using UnityEngine;
using UnityEngine.UI;

namespace LD52.UI
{
    public class UIFoodOrderSheduleItem : MonoBehaviour
    {
        public UIFoodOrderSheduleConfig config;
        
        public Image backgroundImage;

        public Image infillImage;

        public void Show(FoodOrder order, float percentage)
        {
            // When no entry exists for the type, the images keep whatever sprites and fill they
            // had from a previous order, but the item is still activated below.
            if (config.TryGetFoodOrderInfo(order.Type, out var info))
            {
                backgroundImage.sprite = info.Background;
                infillImage.sprite = info.Infill;
                infillImage.fillAmount = percentage;
            }
            
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
