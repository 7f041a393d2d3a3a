/*
 * A component reachable through Instance, which the latest Awake sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectedBlockInst : MonoBehaviour
{

    public static SelectedBlockInst Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }
}
