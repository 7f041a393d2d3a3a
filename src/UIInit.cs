/*
 * Creates a UI from a prefab and binds that UI's vp_UIManager to a player's
 * vp_FPPlayerEventHandler, either by searching objects tagged Player or by using a handler passed
 * in. Awake stores this component in the static Instance, so other code reaches it there once
 * Awake has run.
 */
using UnityEngine;

public class UIInit : MonoBehaviour
{


    public static UIInit Instance { get; private set; }

    public GameObject UIPrefab;
    public GameObject NewUI;
    public GameObject Player;
    public bool InitUI = false;

    void Awake()
    {
        Instance = this;
    }

    public void AddUIItself()
    {
        Debug.Log("Found Player");
        // The loop returns at the first tagged object that has the handler, so each call creates
        // at most one UI; if no tagged object has the handler, nothing is created.
        GameObject[] Players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject Player in Players)
        {
            if (Player.GetComponent<vp_FPPlayerEventHandler>())
            {
                NewUI = Instantiate(UIPrefab);
                NewUI.GetComponent<vp_UIManager>().Player = Player.GetComponent<vp_FPPlayerEventHandler>();
                vp_Utility.LockCursor = false;
                return;
            }
        }
    }

    public void AddUISimply(vp_FPPlayerEventHandler Player)
    {
        NewUI = Instantiate(UIPrefab);
        NewUI.GetComponent<vp_UIManager>().Player = Player;
        Debug.Log("Add player to control");
    }
}
