/*
 * Each method plays its assigned AudioSource, and Awake publishes Instance. Calling one again
 * while its sound plays starts the clip over from the beginning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerAudio : MonoBehaviour
{

    public static PlayerAudio Instance { get; private set; }
    public AudioSource GetKnifeSND;
    public AudioSource HitPlayerKnifeSND;
    public AudioSource BodyShootSND;
    public AudioSource HeadShootSND;
    public AudioSource DeathSimplySND;
    public void GetKnife()
    {
        GetKnifeSND.Play();
    }
    public void HitPlayerKnife()
    {
        HitPlayerKnifeSND.Play();
    }
    public void BodyShoot()
    {
        BodyShootSND.Play();
    }
    public void HeadShoot()
    {
        HeadShootSND.Play();
    }
    public void DeathSimply()
    {
        DeathSimplySND.Play();
    }

    void Awake()
    {
        Instance = this;
    }
}
