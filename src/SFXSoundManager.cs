/*
 * Keeps the death and shot-damage audio sources, reachable through Instance, which the latest
 * Awake sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SFXSoundManager : MonoBehaviour
{

    public static SFXSoundManager Instance { get; private set; }
    public AudioSource DeathSND;
    public AudioSource ShootDamageSND;

    void Awake()
    {
        Instance = this;
    }
}
