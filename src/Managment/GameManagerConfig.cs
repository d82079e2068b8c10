/*
 * Asset holding the round length, in seconds, that GameManagerModule counts down from.
 */
using UnityEngine;

namespace LD52.Managment
{
    [CreateAssetMenu(fileName = "GameManagerConfig", menuName = "ScriptableObjects/Managment/GameManagerConfig", order = 0)]
    public class GameManagerConfig : ScriptableObject
    {
        public float Time = 60;
    }
}
