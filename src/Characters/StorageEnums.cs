/*
 * Enums naming storage owners and item types; the item type None is -1, so Seaweed is 0.
 */
using System;

namespace LD52.Characters
{
    public enum StorageNumber
    {
        Player1,
        Storage1,
        Storage2
    }

    [Serializable]
    public enum StorageStateType
    {
        None = -1,
        Seaweed,
        Plate,
        Max,
    }
}
