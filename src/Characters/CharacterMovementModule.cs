/*
 * Base movement component whose per-step Process does nothing until a subclass overrides it.
 */
using LD52.Inputs;
using UnityEngine;

namespace LD52.Characters
{
    public abstract class CharacterMovementModule : MonoBehaviour
    {
        public virtual void Process(InputData input, float dt)
        {
        }
    }
}
