using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The events a block type answers; each does nothing unless a subclass overrides it.
public class VoxelEvents : MonoBehaviour
{
    public virtual void OnMouseDown(int mouseButton, VoxelInfo voxelInfo)
    {
    }
    public virtual void OnLook(VoxelInfo voxelInfo)
    {
    }
    public virtual void OnBlockPlace(VoxelInfo voxelInfo)
    {
    }
    public virtual void OnBlockEnter(GameObject enteringObject, VoxelInfo voxelInfo)
    {
    }
    public virtual void OnBlockStay(GameObject stayingObject, VoxelInfo voxelInfo)
    {
    }
}
