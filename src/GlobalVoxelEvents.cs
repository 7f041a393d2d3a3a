/*
 * Static handlers that decide how a hit or a click changes its target voxel. Each weapon handler
 * reads the voxel id once and then does one of three things: leaves the id, swaps it for a later
 * id in a damage chain with Voxel.ChangeBlock, or removes it with Voxel.DestroyBlock. How many
 * hits a block survives therefore depends on which handler runs. OnMouseDown covers destroying,
 * building with the brush shape from Brush.Instance (then charging NewInventory.Instance by team),
 * and a third button code. OnLook moves the shared selection marker.
 */
using UnityEngine;

// This serves as a container for all of the control events.
public class GlobalVoxelEvents : MonoBehaviour
{
    void Start()
    {

    }

    /// <summary>
    /// Removes only ids 100 to 112. Ids 28, 33 and 38 are named but are left as they are, like
    /// every other id, so this weapon changes nothing outside that range.
    /// </summary>
    public static void OtherWeapoons(VoxelInfo voxelInfo)
    {
        // The id is read once before any branch, so each call moves a block at most one step along
        // its chain.
        ushort voxel = voxelInfo.GetVoxel();

        if (voxel == 38 || voxel == 33 || voxel == 28 )
        {
            // Do nothing
        }
        else if (voxel >= 100 && voxel <= 112)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
    }

    /// <summary>
    /// Steps along damage chains one id per hit. For example, 11 becomes 12, then 13, then 14, and
    /// is removed on the fourth hit; the 16, 23, 28, 33, 41, 46, 51 and 56 chains work the same
    /// way. Ids 1, 6, 21, 39, 61, 62 and 100 to 112 go in one hit. There is no final else, so any
    /// id that is not named, such as 63 to 76, is left unchanged.
    /// </summary>
    public static void Zombie(VoxelInfo voxelInfo)
    {
        ushort voxel = voxelInfo.GetVoxel();

        if (voxel == 1)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 6)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 11)
        {
            Voxel.ChangeBlock(voxelInfo, 12);
        }
        else if (voxel == 12)
        {
            Voxel.ChangeBlock(voxelInfo, 13);
        }
        else if (voxel == 13)
        {
            Voxel.ChangeBlock(voxelInfo, 14);
        }
        else if (voxel == 14)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 16)
        {
            Voxel.ChangeBlock(voxelInfo, 17);
        }
        else if (voxel == 17)
        {
            Voxel.ChangeBlock(voxelInfo, 18);
        }
        else if (voxel == 18)
        {
            Voxel.ChangeBlock(voxelInfo, 19);
        }
        else if (voxel == 19)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 21)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 23)
        {
            Voxel.ChangeBlock(voxelInfo, 24);
        }
        else if (voxel == 24)
        {
            Voxel.ChangeBlock(voxelInfo, 25);
        }
        else if (voxel == 25)
        {
            Voxel.ChangeBlock(voxelInfo, 26);
        }
        else if (voxel == 26)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 28)
        {
            Voxel.ChangeBlock(voxelInfo, 29);
        }
        else if (voxel == 29)
        {
            Voxel.ChangeBlock(voxelInfo, 30);
        }
        else if (voxel == 30)
        {
            Voxel.ChangeBlock(voxelInfo, 31);
        }
        else if (voxel == 31)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 33)
        {
            Voxel.ChangeBlock(voxelInfo, 34);
        }
        else if (voxel == 34)
        {
            Voxel.ChangeBlock(voxelInfo, 35);
        }
        else if (voxel == 35)
        {
            Voxel.ChangeBlock(voxelInfo, 36);
        }
        else if (voxel == 36)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 38 || voxel == 78)
        {
            //void
        }
        else if (voxel == 39)
        {
            // Ids 38 and 78 match the empty branch above and survive, so only 39 is removed here.
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 41)
        {
            Voxel.ChangeBlock(voxelInfo, 42);
        }
        else if (voxel == 42)
        {
            Voxel.ChangeBlock(voxelInfo, 43);
        }
        else if (voxel == 43)
        {
            Voxel.ChangeBlock(voxelInfo, 44);
        }
        else if (voxel == 44)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 46)
        {
            Voxel.ChangeBlock(voxelInfo, 47);
        }
        else if (voxel == 47)
        {
            Voxel.ChangeBlock(voxelInfo, 48);
        }
        else if (voxel == 48)
        {
            Voxel.ChangeBlock(voxelInfo, 49);
        }
        else if (voxel == 49)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 51)
        {
            Voxel.ChangeBlock(voxelInfo, 52);
        }
        else if (voxel == 52)
        {
            Voxel.ChangeBlock(voxelInfo, 53);
        }
        else if (voxel == 53)
        {
            Voxel.ChangeBlock(voxelInfo, 54);
        }
        else if (voxel == 54)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 56)
        {
            Voxel.ChangeBlock(voxelInfo, 57);
        }
        else if (voxel == 57)
        {
            Voxel.ChangeBlock(voxelInfo, 58);
        }
        else if (voxel == 58)
        {
            Voxel.ChangeBlock(voxelInfo, 59);
        }
        else if (voxel == 59)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 61)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 62)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 82)//Landmines
        {
            // Ids 82 to 97 form pairs: each even id turns into the next odd id, and the odd id is
            // removed. These blocks take two hits, for example 82 to 83, then gone.
            Voxel.ChangeBlock(voxelInfo, 83);
        }
        else if (voxel == 83)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 84)
        {
            Voxel.ChangeBlock(voxelInfo, 85);
        }
        else if (voxel == 85)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 86)
        {
            Voxel.ChangeBlock(voxelInfo, 87);
        }
        else if (voxel == 87)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 88)
        {
            Voxel.ChangeBlock(voxelInfo, 89);
        }
        else if (voxel == 89)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 90)
        {
            Voxel.ChangeBlock(voxelInfo, 91);
        }
        else if (voxel == 91)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 92)
        {
            Voxel.ChangeBlock(voxelInfo, 93);
        }
        else if (voxel == 93)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 94)
        {
            Voxel.ChangeBlock(voxelInfo, 95);
        }
        else if (voxel == 95)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 96)
        {
            Voxel.ChangeBlock(voxelInfo, 97);
        }
        else if (voxel == 97)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel >= 100 && voxel <= 112)
        {
            // The whole range 100 to 112 is removed in one hit, with no intermediate ids.
            Voxel.DestroyBlock(voxelInfo);
        }
    }

    /// <summary>
    /// Removes every voxel in a single call except 38 and 78, which survive any number of grenades.
    /// </summary>
    public static void Grenade(VoxelInfo voxelInfo)
    {
        ushort voxel = voxelInfo.GetVoxel();

        if (voxel == 38 || voxel == 78)
        {
            //void
        }
        else
        {
            Voxel.DestroyBlock(voxelInfo);
        }
    }

    /// <summary>
    /// Jumps the 28 and 33 chains straight to their last stage, 31 and 36, so those blocks take two
    /// hits instead of four. Ids 38 and 78 are kept. Every other id is removed at once; the
    /// explicit 31 and 36 branches do the same as the final else.
    /// </summary>
    public static void Gob(VoxelInfo voxelInfo)
    {
        ushort voxel = voxelInfo.GetVoxel();

        if (voxel == 38 || voxel == 78)
        {
            //void
        }
        else if (voxel == 28)
        {
            Voxel.ChangeBlock(voxelInfo, 31);
        }
        else if (voxel == 31)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 33)
        {
            Voxel.ChangeBlock(voxelInfo, 36);
        }
        else if (voxel == 36)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else
        {
            Voxel.DestroyBlock(voxelInfo);
        }
    }

    /// <summary>
    /// Mixes chain speeds. Ids 11, 16, 23, 41, 46, 51, 56, 63, 68 and 73 skip to their last stage,
    /// so 11 becomes 14 and the next hit removes it. A block already part-way along one of those
    /// chains, such as 12, matches no branch and falls to the final else, which removes it at once.
    /// Apart from 38 and 78, every id ends up destroyed.
    /// </summary>
    public static void Shotguns(VoxelInfo voxelInfo)
    {
        ushort voxel = voxelInfo.GetVoxel();
        Debug.Log("Shotgun Fire to " + voxel);

        if (voxel == 1)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 6)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 11)
        {
            Voxel.ChangeBlock(voxelInfo, 14);
        }
        else if (voxel == 14)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 16)
        {
            Voxel.ChangeBlock(voxelInfo, 19);
        }
        else if (voxel == 19)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 21)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 23)
        {
            Voxel.ChangeBlock(voxelInfo, 26);
        }
        else if (voxel == 26)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 28)
        {
            // Unlike the chains above, 28 and 33 still step one id per hit here: 28 becomes 29,
            // 30, 31, and is removed on the fourth hit.
            Voxel.ChangeBlock(voxelInfo, 29);
        }
        else if (voxel == 29)
        {
            Voxel.ChangeBlock(voxelInfo, 30);
        }
        else if (voxel == 30)
        {
            Voxel.ChangeBlock(voxelInfo, 31);
        }
        else if (voxel == 31)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 33)
        {
            Voxel.ChangeBlock(voxelInfo, 34);
        }
        else if (voxel == 34)
        {
            Voxel.ChangeBlock(voxelInfo, 35);
        }
        else if (voxel == 35)
        {
            Voxel.ChangeBlock(voxelInfo, 36);
        }
        else if (voxel == 36)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 38 || voxel == 78)
        {
            //void
        }
        else if (voxel == 39)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 41)
        {
            Voxel.ChangeBlock(voxelInfo, 44);
        }
        else if (voxel == 44)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 46)
        {
            Voxel.ChangeBlock(voxelInfo, 49);
        }
        else if (voxel == 49)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 51)
        {
            Voxel.ChangeBlock(voxelInfo, 54);
        }
        else if (voxel == 54)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 56)
        {
            Voxel.ChangeBlock(voxelInfo, 59);
        }
        else if (voxel == 59)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 61)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 62)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 63)//Landmines
        {
            // The 63, 68 and 73 chains jump to 66, 71 and 76, which the next hit removes.
            Voxel.ChangeBlock(voxelInfo, 66);
        }
        else if (voxel == 66)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 68)
        {
            Voxel.ChangeBlock(voxelInfo, 71);
        }
        else if (voxel == 71)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 73)
        {
            Voxel.ChangeBlock(voxelInfo, 76);
        }
        else if (voxel == 76)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel >= 100 && voxel <= 112)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else
        {
            Voxel.DestroyBlock(voxelInfo);
        }
    }

    /// <summary>
    /// Only 28 and 33 survive a hit; they become 32 and 37. Those new ids match no branch, so the
    /// next hit destroys them. Ids 38 and 78 are kept and everything else is removed at once.
    /// </summary>
    public static void SniperDEShoot(VoxelInfo voxelInfo)
    {
        ushort voxel = voxelInfo.GetVoxel();

        if (voxel == 28)
        {
            Voxel.ChangeBlock(voxelInfo, 32);
        }
        else if (voxel == 33)
        {
            Voxel.ChangeBlock(voxelInfo, 37);
        }
        else if (voxel == 38 || voxel == 78)
        {
            //void
        }
        else
        {
            Voxel.DestroyBlock(voxelInfo);
        }
    }

    /// <summary>
    /// Uses the same one-step chains as Zombie, plus the 63, 68 and 73 chains: for example, 63
    /// becomes 64, 65, 66 and is removed on the fourth hit. Unlike Zombie, the final else destroys
    /// any id that is not named, so 38 and 78 are the only ids this handler never removes.
    /// </summary>
    public static void KnifeHatchetKatana(VoxelInfo voxelInfo)
    {
        ushort voxel = voxelInfo.GetVoxel();

        if (voxel == 1)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 6)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 11)
        {
            Voxel.ChangeBlock(voxelInfo, 12);
        }
        else if (voxel == 12)
        {
            Voxel.ChangeBlock(voxelInfo, 13);
        }
        else if (voxel == 13)
        {
            Voxel.ChangeBlock(voxelInfo, 14);
        }
        else if (voxel == 14)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 16)
        {
            Voxel.ChangeBlock(voxelInfo, 17);
        }
        else if (voxel == 17)
        {
            Voxel.ChangeBlock(voxelInfo, 18);
        }
        else if (voxel == 18)
        {
            Voxel.ChangeBlock(voxelInfo, 19);
        }
        else if (voxel == 19)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 21)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 23)
        {
            Voxel.ChangeBlock(voxelInfo, 24);
        }
        else if (voxel == 24)
        {
            Voxel.ChangeBlock(voxelInfo, 25);
        }
        else if (voxel == 25)
        {
            Voxel.ChangeBlock(voxelInfo, 26);
        }
        else if (voxel == 26)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 28)
        {
            Voxel.ChangeBlock(voxelInfo, 29);
        }
        else if (voxel == 29)
        {
            Voxel.ChangeBlock(voxelInfo, 30);
        }
        else if (voxel == 30)
        {
            Voxel.ChangeBlock(voxelInfo, 31);
        }
        else if (voxel == 31)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 33)
        {
            Voxel.ChangeBlock(voxelInfo, 34);
        }
        else if (voxel == 34)
        {
            Voxel.ChangeBlock(voxelInfo, 35);
        }
        else if (voxel == 35)
        {
            Voxel.ChangeBlock(voxelInfo, 36);
        }
        else if (voxel == 36)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 38 || voxel == 78)
        {
            //void
        }
        else if (voxel == 39)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 41)
        {
            Voxel.ChangeBlock(voxelInfo, 42);
        }
        else if (voxel == 42)
        {
            Voxel.ChangeBlock(voxelInfo, 43);
        }
        else if (voxel == 43)
        {
            Voxel.ChangeBlock(voxelInfo, 44);
        }
        else if (voxel == 44)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 46)
        {
            Voxel.ChangeBlock(voxelInfo, 47);
        }
        else if (voxel == 47)
        {
            Voxel.ChangeBlock(voxelInfo, 48);
        }
        else if (voxel == 48)
        {
            Voxel.ChangeBlock(voxelInfo, 49);
        }
        else if (voxel == 49)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 51)
        {
            Voxel.ChangeBlock(voxelInfo, 52);
        }
        else if (voxel == 52)
        {
            Voxel.ChangeBlock(voxelInfo, 53);
        }
        else if (voxel == 53)
        {
            Voxel.ChangeBlock(voxelInfo, 54);
        }
        else if (voxel == 54)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 56)
        {
            Voxel.ChangeBlock(voxelInfo, 57);
        }
        else if (voxel == 57)
        {
            Voxel.ChangeBlock(voxelInfo, 58);
        }
        else if (voxel == 58)
        {
            Voxel.ChangeBlock(voxelInfo, 59);
        }
        else if (voxel == 59)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 61)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 62)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 63)
        {
            Voxel.ChangeBlock(voxelInfo, 64);
        }
        else if (voxel == 64)
        {
            Voxel.ChangeBlock(voxelInfo, 65);
        }
        else if (voxel == 65)
        {
            Voxel.ChangeBlock(voxelInfo, 66);
        }
        else if (voxel == 66)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 68)
        {
            Voxel.ChangeBlock(voxelInfo, 69);
        }
        else if (voxel == 69)
        {
            Voxel.ChangeBlock(voxelInfo, 70);
        }
        else if (voxel == 70)
        {
            Voxel.ChangeBlock(voxelInfo, 71);
        }
        else if (voxel == 71)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 73)
        {
            Voxel.ChangeBlock(voxelInfo, 74);
        }
        else if (voxel == 74)
        {
            Voxel.ChangeBlock(voxelInfo, 75);
        }
        else if (voxel == 75)
        {
            Voxel.ChangeBlock(voxelInfo, 76);
        }
        else if (voxel == 76)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 82)//Landmines
        {
            Voxel.ChangeBlock(voxelInfo, 83);
        }
        else if (voxel == 83)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 84)
        {
            Voxel.ChangeBlock(voxelInfo, 85);
        }
        else if (voxel == 85)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 86)
        {
            Voxel.ChangeBlock(voxelInfo, 87);
        }
        else if (voxel == 87)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 88)
        {
            Voxel.ChangeBlock(voxelInfo, 89);
        }
        else if (voxel == 89)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 90)
        {
            Voxel.ChangeBlock(voxelInfo, 91);
        }
        else if (voxel == 91)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 92)
        {
            Voxel.ChangeBlock(voxelInfo, 93);
        }
        else if (voxel == 93)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 94)
        {
            Voxel.ChangeBlock(voxelInfo, 95);
        }
        else if (voxel == 95)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel == 96)
        {
            Voxel.ChangeBlock(voxelInfo, 97);
        }
        else if (voxel == 97)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (voxel >= 100 && voxel <= 112)
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else
        {
            Voxel.DestroyBlock(voxelInfo);
        }

        // Logs the id read before the change, not the block's new id.
        Debug.Log("Get voxel: " + voxel);
    }

    public static void PlaceBlockInvoke()
    {
    }

    /// <summary>
    /// Button code 0 removes the hit voxel, 1 builds, and 5 removes unless the id is 38. Any other
    /// code only writes the log line.
    /// </summary>
    public static void OnMouseDown(int mouseButton, VoxelInfo voxelInfo)
    {
        Debug.Log("Pressed " + mouseButton);

        if (mouseButton == 0) // Left click -> destroy.
        {
            Voxel.DestroyBlock(voxelInfo);
        }
        else if (mouseButton == 1) // Right click -> build.
        {
            // Builds at voxelInfo.adjacentIndex rather than at the hit voxel's own index, using
            // the same chunk object.
            VoxelInfo placePosition = new VoxelInfo(voxelInfo.adjacentIndex, voxelInfo.chunk);
            Vector3 worldPos = Engine.VoxelInfoToPosition(placePosition);
            // Cancels the build when the target cell is within 1.8 units of the main camera. It
            // returns before anything is placed or charged.
            if (Vector3.Distance(worldPos, Camera.main.transform.position) <= 1.8f) return;
            RaycastHit hitInfo = new RaycastHit();

            // Casts a box with half extents 0.49 by 0.4 by 0.49 upward from the target cell, for
            // up to 2.5 units, to find what occupies the space above it.
            if (Physics.BoxCast(worldPos, new Vector3(0.49f, 0.4f, 0.49f), new Vector3(0f, 1f, 0f), out hitInfo, Quaternion.identity, 2.5f))
            {
                if (hitInfo.collider.gameObject.tag == "Player")
                {
                    CharacterController cc = hitInfo.collider.GetComponent<CharacterController>();
                    // A Player-tagged hit that has a CharacterController is moved to one unit
                    // above the target cell's position, and the build still goes ahead.
                    if (cc != null) cc.transform.position = worldPos + new Vector3(0f, 1f, 0f);
                }
                else
                {
                    // Finding an AvatarAnim in the hit collider's parents cancels the build before
                    // any block is placed or charged.
                    if (hitInfo.collider.GetComponentInParent<AvatarAnim>())
                    {
                        return;
                    }
                    // Any other collider, or no hit at all, is only logged, and the build
                    // continues.
                    Debug.Log("Collider name: " + hitInfo.collider.gameObject.name);
                }
            }
            else{
                Debug.Log("No collider found");
            }
            // howMuch is the amount charged from the inventory after placing. The Single and Small
            // brushes keep the default of 1.
            ushort howMuch = 1;

            // Single ignores the selected item. It places id 33 for the Terror player and 28
            // otherwise, the same ids that are charged below.
            if(Brush.Instance.MyBrush == BrushState.Single)
            {
                if (GameInfo.PlayerID == "Terror")
                {
                    Voxel.PlaceBlock(placePosition, 33);
                }
                else
                {
                    Voxel.PlaceBlock(placePosition, 28);
                }
                
            }
            else if(Brush.Instance.MyBrush == BrushState.Small)
            {
                // Small places the currently selected inventory item in the target cell only.
                Voxel.PlaceBlock(placePosition, NewInventory.Instance.SelectedItem);
            }
            else if (Brush.Instance.MyBrush == BrushState.HorizontalLine)
            {
                Voxel.PlaceBlock(placePosition, NewInventory.Instance.SelectedItem);

                // Each neighbour is found by turning the cell into a world position, offsetting it
                // by whole units and mapping it back with Engine.PositionToVoxelInfo.
                // HorizontalLine adds the cells at x minus 1 and x plus 1.
                Vector3 plus0 = Engine.VoxelInfoToPosition(placePosition) + new Vector3(1, 0, 0);
                Voxel.PlaceBlock(Engine.PositionToVoxelInfo(plus0), NewInventory.Instance.SelectedItem);

                Vector3 plus1 = Engine.VoxelInfoToPosition(placePosition) + new Vector3(-1, 0, 0);
                Voxel.PlaceBlock(Engine.PositionToVoxelInfo(plus1), NewInventory.Instance.SelectedItem);

                howMuch = 3;
            }
            else if (Brush.Instance.MyBrush == BrushState.VerticalLine)
            {
                Voxel.PlaceBlock(placePosition, NewInventory.Instance.SelectedItem);

                // VerticalLine offsets along z, not y, so its three cells also stay on one level.
                Vector3 plus0 = Engine.VoxelInfoToPosition(placePosition) + new Vector3(0, 0, 1);
                Voxel.PlaceBlock(Engine.PositionToVoxelInfo(plus0), NewInventory.Instance.SelectedItem);

                Vector3 plus1 = Engine.VoxelInfoToPosition(placePosition) + new Vector3(0, 0, -1);
                Voxel.PlaceBlock(Engine.PositionToVoxelInfo(plus1), NewInventory.Instance.SelectedItem);

                howMuch = 3;
            }
            else if (Brush.Instance.MyBrush == BrushState.Cross)
            {
                // Center
                Voxel.PlaceBlock(placePosition, NewInventory.Instance.SelectedItem);

                // Cross adds the four cells one unit away on x and on z around the centre.
                Vector3 plus0 = Engine.VoxelInfoToPosition(placePosition) + new Vector3(1, 0, 0);
                Voxel.PlaceBlock(Engine.PositionToVoxelInfo(plus0), NewInventory.Instance.SelectedItem);

                Vector3 plus1 = Engine.VoxelInfoToPosition(placePosition) + new Vector3(-1, 0, 0);
                Voxel.PlaceBlock(Engine.PositionToVoxelInfo(plus1), NewInventory.Instance.SelectedItem);

                Vector3 plus2 = Engine.VoxelInfoToPosition(placePosition) + new Vector3(0, 0, 1);
                Voxel.PlaceBlock(Engine.PositionToVoxelInfo(plus2), NewInventory.Instance.SelectedItem);

                Vector3 plus3 = Engine.VoxelInfoToPosition(placePosition) + new Vector3(0, 0, -1);
                Voxel.PlaceBlock(Engine.PositionToVoxelInfo(plus3), NewInventory.Instance.SelectedItem);

                howMuch = 6;
            }
            else if (Brush.Instance.MyBrush == BrushState.Medium)
            {
                // Medium fills a 3 by 3 square around the target on the same y level, centre
                // included.
                for (int x = -1; x <= 1; x++)
                {
                    for (int z = -1; z <= 1; z++)
                    {
                        Vector3 plus = Engine.VoxelInfoToPosition(placePosition) + new Vector3(x, 0, z);
                        Voxel.PlaceBlock(Engine.PositionToVoxelInfo(plus), NewInventory.Instance.SelectedItem);
                    }
                }
                howMuch = 8;
            }
            else if (Brush.Instance.MyBrush == BrushState.Normal)
            {
                // Normal spans offsets from -2 to 2, a 5 by 5 square on one level.
                for (int x = -2; x <= 2; x++)
                {
                    for (int z = -2; z <= 2; z++)
                    {
                        Vector3 plus = Engine.VoxelInfoToPosition(placePosition) + new Vector3(x, 0, z);
                        Voxel.PlaceBlock(Engine.PositionToVoxelInfo(plus), NewInventory.Instance.SelectedItem);
                    }
                }
                howMuch = 16;
            }
            else if (Brush.Instance.MyBrush == BrushState.Big)
            {
                // Big spans offsets from -5 to 5, an 11 by 11 square on one level.
                for (int x = -5; x <= 5; x++)
                {
                    for (int z = -5; z <= 5; z++)
                    {
                        Vector3 plus = Engine.VoxelInfoToPosition(placePosition) + new Vector3(x, 0, z);
                        Voxel.PlaceBlock(Engine.PositionToVoxelInfo(plus), NewInventory.Instance.SelectedItem);
                    }
                }
                howMuch = 40;
            }

            // The charge always comes from item 33 or item 28, chosen by team, whatever item the
            // brush placed. When the stock is at most howMuch, the empty-hand object and the brush
            // panel are hidden and the selection marker is parked at the origin before the
            // reduction.
            if (GameInfo.PlayerID == "Terror")
            {
                if (NewInventory.Instance.GetQantityItems(33) <= howMuch)
                {
                    PlayerAnimation.Instance.EmptyHandGO.SetActive(false);
                    Brush.Instance.HideBrushPanel();
                    SelectedBlockInst.Instance.gameObject.transform.position = Vector3.zero;
                }
                NewInventory.Instance.ReduceInventoryItem(33, howMuch);
            }
            else
            {
                if (NewInventory.Instance.GetQantityItems(28) <= howMuch)
                {
                    PlayerAnimation.Instance.EmptyHandGO.SetActive(false);
                    Brush.Instance.HideBrushPanel();
                    SelectedBlockInst.Instance.gameObject.transform.position = Vector3.zero;
                }
                NewInventory.Instance.ReduceInventoryItem(28, howMuch);
            }
            


            // Runs only after the reduction above, so it works from the updated stock.
            Brush.Instance.CalculateAvalBrushes(false);
        }
        else if (mouseButton == 5)
        {
            // Button code 5 reads the id first so that 38 can be spared; every other id is
            // destroyed.
            ushort voxel = voxelInfo.GetVoxel();
            
            if (voxel == 38)
            {
                return;
            }
            Voxel.DestroyBlock(voxelInfo);
        }
    }

    /// <summary>
    /// Shows the selection marker on the looked-at voxel while the empty-hand object is active.
    /// Otherwise it parks the marker at the world origin, so OnMouseDown's hiding of the hand also
    /// hides the marker on the next look. In both cases the renderer is enabled and the rotation
    /// copies the chunk's.
    /// </summary>
    public static void OnLook(VoxelInfo voxelInfo)
    {
        GameObject selectOBJ = SelectedBlockInst.Instance.gameObject;
        if (selectOBJ != null)
        {
            if (PlayerAnimation.Instance.EmptyHandGO.activeSelf)
            {
                selectOBJ.transform.position = voxelInfo.chunk.VoxelIndexToPosition(voxelInfo.index);
            }
            else
            {
                selectOBJ.transform.position = Vector3.zero;
            }
            selectOBJ.GetComponent<Renderer>().enabled = true;
            selectOBJ.transform.rotation = voxelInfo.chunk.transform.rotation;
        }

    }
}
