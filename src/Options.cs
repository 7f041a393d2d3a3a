/*
 * Global settings: mouse sensitivity, 5 by default, and a sound switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Options
{
    public static float MouseSensevity = 5f;
    public static bool SoundOn = true;
}
