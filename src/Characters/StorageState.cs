/*
 * Mutable serializable amount with an upper cap. Both changes clamp the amount to the range 0
 * through Max, and Invalid marks a missing type with -1 for both fields.
 */
using System;
using UnityEngine;

namespace LD52.Characters
{
    [Serializable]
    public struct StorageState
    {
        public int Current;
        public int Max;
        public static StorageState Invalid => new StorageState(-1, -1);

        public StorageState(int current, int max)
        {
            Current = current;
            Max = max;
        }

        public void IncreaseCurrent(int increase)
        {
            // With Current 98 and Max 100, adding 5 gives 100.
            Current = Mathf.Clamp(Current + increase, 0, Max);
        }

        public void DecreaseCurrent(int increase)
        {
            Current = Mathf.Clamp(Current - increase, 0, Max);
        }
    }
}
