/*
 * Holds a lobby port number and a Text for the number of users.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ListServer : MonoBehaviour
{
    public int LobbyPort;
    public Text UsersOnServer;
}
