/*
 * Asset choosing the storage owner and item type a UI display refers to, with a two-placeholder
 * format string and a number format.
 */
using UnityEngine;

namespace LD52.Characters
{
    [CreateAssetMenu(fileName = "UICharacterStateDisplayConfig", menuName = "ScriptableObjects/UI/UICharacterStateDisplayConfig", order = 1)]
    public class UICharacterStateDisplayConfig : ScriptableObject
    {
        public StorageNumber characterNumber;
        public StorageStateType stateType;
        public string format = "{0}/{1}";
        public string numberFormat = "00";
    }
}
