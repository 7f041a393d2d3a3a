using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A recipe's result: QuantityOfItem of item NumItem. Its image shows full while the recipe can be
/// crafted and faded while it cannot, as CraftButton does for its own image.
/// </summary>
public class ItemToCraft : MonoBehaviour
{
    public ushort NumItem;
    public ushort QuantityOfItem;
    public void ItemToCraftAval()
    {
        SetAlpha(1f);
    }
    public void ItemToCraftNOTAval()
    {
        SetAlpha(0.5f);
    }

    void SetAlpha(float alpha)
    {
        Color c = GetComponent<Image>().color;
        c.a = alpha;
        GetComponent<Image>().color = c;
    }
}
