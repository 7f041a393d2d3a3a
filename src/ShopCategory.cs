/*
 * Shop categories, where None and OpenShop come before the weapon and skin groups.
 */
using UnityEngine;

public enum ShopCategory{
	None,
	OpenShop,
	Primary,
	Secondary,
	Meele,
	Explosion,
	Skin
}
