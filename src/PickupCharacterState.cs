/*
 * Movement states with the same members as CharacterState, but declared as a distinct type.
 */
using UnityEngine;

public enum PickupCharacterState
{
    Idle,
    Walking,
    Trotting,
    Running,
    Jumping
}
