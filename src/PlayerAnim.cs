/*
 * Publishes itself as Instance on Awake and holds one animation name string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerAnim : MonoBehaviour
{

    public static PlayerAnim Instance { get; private set; }
    public string PlayerAnimation;

    void Awake()
    {
        Instance = this;
    }
}
