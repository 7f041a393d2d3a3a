/*
 * Update moves the avatar toward PositionPlayer and turns it toward RotationPlayer, targets that
 * other code sets. Walking is cleared on arrival. After Death sets Dead, Walk leaves Walking
 * false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Another player's avatar: it walks and turns to where that player's messages put it.
public class AvatarAnim : MonoBehaviour
{
    public string PlayerID;
    public string ID;
    public string PlayerAnimation;
    public Renderer PlayerMesh;
    public Material Counter;
    public Text NamePlayerText;
    public Vector3 PositionPlayer;
    public Quaternion RotationPlayer;
    public Transform Head;
    public GameObject GrenadePrefab;
    public float WalkSpeed = 6f;
    public float TurnSpeed = 10f;
    public bool Walking;
    public bool Dead;

    void Update()
    {
        // MoveTowards never overshoots, so the equality below does come true. At WalkSpeed 6 and
        // 60 frames per second the step is 0.1 units.
        transform.position = Vector3.MoveTowards(transform.position, PositionPlayer, WalkSpeed * Time.deltaTime);
        // Each frame closes TurnSpeed × deltaTime of the remaining turn, about 0.17 at 60 frames
        // per second; Lerp clamps the factor to 1 at low frame rates.
        transform.rotation = Quaternion.Lerp(transform.rotation, RotationPlayer, TurnSpeed * Time.deltaTime);
        if (transform.position == PositionPlayer) Walking = false;
    }

    public void PlayAnim(string animation)
    {
        PlayerAnimation = animation;
    }
    public void Walk(Vector3 direction)
    {
        // Walking becomes true only while the avatar is not dead.
        Walking = !Dead;
    }
    public void Death()
    {
        Dead = true;
        Walking = false;
        PlayAnim("Death");
    }
    public void ThrowGrenade(Vector3 position, Quaternion rotation, Vector3 impulse)
    {
        PlayAnim("Grenade");
        SpawnDirector.Instance.Launch(GrenadePrefab, position, rotation, impulse);
    }
}
