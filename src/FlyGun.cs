using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A spawned weapon pickup: it floats in place, bobbing a quarter unit over its spawn point.</summary>
public class FlyGun : MonoBehaviour
{
    Vector3 SpawnPosition;

    void Start()
    {
        SpawnPosition = transform.position;
    }

    void Update()
    {
        transform.position = SpawnPosition + new Vector3(0f, 0.25f * Mathf.Sin(2f * Time.time), 0f);
    }
}
