/*
 * Movement states of a character, ordered from idle through walking, trotting, running and
 * jumping.
 */
using UnityEngine;

public enum CharacterState
{
    Idle,
    Walking,
    Trotting,
    Running,
    Jumping
}
