// Stand-in for the vp_ first-person kit: the members the game scripts use.
using UnityEngine;

public class vp_FPController : MonoBehaviour { }

public class vp_FPInputMobile : MonoBehaviour
{
    public static vp_FPInputMobile Instance { get; private set; }
    public Vector2 MouseLookSensitivity;

    void Awake() { Instance = this; }
}

public class vp_FPPlayerEventHandler : MonoBehaviour { }

public class vp_MPConnection : MonoBehaviour
{
    public void CreateRandomOwnRoom()
    {
        PhotonNetwork.CreateRoom("Room" + Random.Range(100000, 1000000));
    }
}

public class vp_Touch { }

public class vp_UIControl : MonoBehaviour { }

public class vp_UIManager : MonoBehaviour
{
    public vp_FPPlayerEventHandler Player;
}

public static class vp_Utility
{
    /// <summary>
    /// Only stores the flag in this stub; the kit's property also locks the cursor.
    /// </summary>
    public static bool LockCursor { get; set; }
}
