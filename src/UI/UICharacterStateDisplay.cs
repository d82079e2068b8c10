/*
 * Label showing one storage state as current and max values. It subscribes to the
 * StorageManagerModule on the object tagged GameController. On each notification it ignores
 * changes from other storage numbers, then looks up its configured module and state and formats
 * both values with config.format and config.numberFormat.
 */
using LD52.Characters;
using LD52.Managment;
using LD52.Utils;
using TMPro;
using UnityEngine;

namespace LD52.UI
{
    public class UICharacterStateDisplay : MonoBehaviour, IObserver
    {
        public UICharacterStateDisplayConfig config;
        public TextMeshProUGUI label;

        private void Start()
        {
            var gameObject = GameObject.FindGameObjectWithTag("GameController");
            if (gameObject.TryGetComponent(out StorageManagerModule subject))
            {
                subject.Attach(this);
            }
        }
        public void Process(ISubject subject)
        {
            var storageManagerModule = subject as StorageManagerModule;
            if (storageManagerModule != null)
            {
                // Filtering on LastCharacterNumber skips the lookup when a different storage has
                // changed.
                if (storageManagerModule.LastCharacterNumber == config.characterNumber)
                {
                    if (storageManagerModule.TryGetStorageModule(config.characterNumber, out StorageModule stateModule))
                    {
                        if (stateModule.TryGetState(config.stateType, out var state))
                        {
                            label.text = string.Format(config.format, state.Current.ToString(config.numberFormat), state.Max.ToString(config.numberFormat));
                        }
                    }
                }
            }
        }
    }
}
