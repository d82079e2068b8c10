/*
 * Movement module that keeps the base class's empty Process unchanged.
 */
using UnityEngine;

namespace LD52.Characters
{
    public class FootMovementModule : CharacterMovementModule
    {
    }
}
