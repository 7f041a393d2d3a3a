// Level part for the player: the player (PlayerControl, CharacterController, the vp_ kit's parts and
// PlayerAudio) with the main camera and the hands (PlayerAnimation and its weapon objects), the brush
// panel, the inventory (Inventory on the Engine object; NewInventory with "ItemPanel", its cells and the
// slot prefab), the block marker, the options window, the reload and zoom buttons.
// Touch buttons: "Player Fire 0|1" (fire/dig, build), "Item<n> SelectThisItem" (a slot's click),
// "Pointer Drag Item<n>". PlayerView is the host's eye and the touch look: it prints the player's state.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Program
{
    static partial void Player1()
    {
        GameObject canvas = GameObject.Find("GameCanvas");
        GameObject player = Make("Player", null, "Player");
        player.transform.position = new Vector3(8, 8.4f, 4);
        player.AddComponent<CharacterController>().height = 1.8f;
        player.AddComponent<vp_FPController>();
        player.AddComponent<vp_FPPlayerEventHandler>();
        player.AddComponent<vp_FPInputMobile>().MouseLookSensitivity = new Vector2(Options.MouseSensevity, Options.MouseSensevity);
        player.AddComponent<PlayerControl>();
        PlayerAudio audio = player.AddComponent<PlayerAudio>();
        foreach (FieldInfo f in typeof(PlayerAudio).GetFields())
            f.SetValue(audio, player.AddComponent<AudioSource>());

        // The camera looks ahead and 45° down, at the ground two cells in front.
        GameObject camera = Camera.main.gameObject;
        camera.transform.SetParent(player.transform, false);
        camera.transform.localPosition = new Vector3(0, 0.7f, 0);
        camera.transform.localRotation = Quaternion.Euler(45, 0, 0);
        PlayerAnimation hands = Make("Hands", camera).AddComponent<PlayerAnimation>();
        hands.gameObject.AddComponent<Animation>();
        foreach (FieldInfo f in typeof(PlayerAnimation).GetFields())
            if (f.FieldType == typeof(GameObject))
            {
                GameObject held = Make(f.Name, hands.gameObject);
                held.SetActive(f.Name == "EmptyHandGO");
                f.SetValue(hands, held);
            }

        Brush brush = Make("BrushPanel", canvas).AddComponent<Brush>();
        brush.MyBrush = BrushState.Small;
        foreach (FieldInfo f in typeof(Brush).GetFields())
            if (f.FieldType == typeof(Image))
            {
                GameObject selector = Make(f.Name, brush.gameObject);
                selector.AddComponent<Button>();
                f.SetValue(brush, selector.AddComponent<Image>());
            }

        GameObject.FindGameObjectWithTag("Engine").AddComponent<Inventory>();
        NewInventory inventory = Make("NewInventory", canvas).AddComponent<NewInventory>();
        inventory.ItemPanel = Make("ItemPanel", inventory.gameObject);
        for (int i = 0; i < 12; i++)
            Make("Cell" + i, inventory.ItemPanel);
        inventory.GoldCoinsText = MakeText("GoldCoins", inventory.gameObject);
        inventory.SilverCoinsText = MakeText("SilverCoins", inventory.gameObject);
        GameObject slot = Make("Slot", null, "Items");
        slot.SetActive(false);
        slot.AddComponent<Item>();
        slot.AddComponent<Image>();
        slot.AddComponent<CanvasGroup>();
        slot.AddComponent<DragHandler>();
        inventory.SlotPrefab = slot;

        Make("SelectedBlock").AddComponent<SelectedBlockInst>().gameObject.AddComponent<MeshRenderer>();

        OptionsGame options = Make("OptionsGame", canvas).AddComponent<OptionsGame>();
        Make("Items", Make("Board", options.gameObject));
        options.OptionsLookSensevitySliderValue = MakeText("SensitivityValue", options.gameObject);
        options.OptionsLookSensevitySlider = Make("SensitivitySlider", options.gameObject).AddComponent<Slider>();
        options.OptionsLookSensevitySlider.minValue = 1;
        options.OptionsLookSensevitySlider.maxValue = 10;
        options.OptionsLookSensevitySlider.onValueChanged.AddListener(value => options.ChangeSensetive());

        ReloadButton reload = Make("ReloadButton", canvas).AddComponent<ReloadButton>();
        reload.ClipText = MakeText("Clip", reload.gameObject);
        ZoomButton zoom = Make("Zoom", canvas).AddComponent<ZoomButton>();
        zoom.ZoomButtonGO = MakePanel("ZoomButton", zoom.gameObject, false);
        zoom.ZoomButtonGO.AddComponent<Button>();

        Make("Pointer").AddComponent<Pointer>();
        Make("PlayerView").AddComponent<PlayerView>();
    }
}

// The touch screen's pointer on an inventory slot, as the event system sends it.
public class Pointer : MonoBehaviour
{
    // Drags the slot and lets go of it where there is no drop target.
    public void Drag(string slot)
    {
        DragHandler handler = GameObject.Find(slot).GetComponent<DragHandler>();
        PointerEventData data = new PointerEventData();
        handler.OnBeginDrag(data);
        handler.OnDrag(data);
        handler.OnEndDrag(data);
        Debug.Log(slot + " back in " + handler.transform.parent.name);
    }
}

public class PlayerView : MonoBehaviour
{
    // What the player holds, carries and points at.
    public void Show()
    {
        PlayerControl player = PlayerControl.Instance;
        string hands = string.Join(",", PlayerAnimation.Instance.GetComponentsInChildren<Transform>()
            .Where(t => t != PlayerAnimation.Instance.transform).Select(t => t.name));
        Debug.Log("Selected " + NewInventory.Instance.SelectedItem + ", hands [" + hands + "] " + PlayerAnimation.Instance.Animation
            + ", range " + player.Range + ", fire rate " + player.FireRate + ", clip " + ReloadButton.Instance.ClipText.text
            + ", items [" + Items() + "], marker " + SelectedBlockInst.Instance.transform.position + ", player at " + player.transform.position);
    }

    // The inventory: item x quantity, the selected slot (greyed) marked *.
    public static string Items()
    {
        NewInventory inventory = NewInventory.Instance;
        return string.Join(" ", inventory.NumItem.Select((n, i) => n + "x" + inventory.QuantityOfItems[i]
            + (GameObject.Find("Item" + n).GetComponent<Image>().color != Color.white ? "*" : "")));
    }

    public void Brushes()
    {
        Brush brush = Brush.Instance;
        Debug.Log("Brush " + brush.MyBrush + (brush.transform.localScale.x > 0 ? " shown" : " hidden") + ": " + string.Join(" ",
            new[] { brush.SmallBrush, brush.HorizontalLine, brush.VerticalLine, brush.Cross, brush.MediumBrush, brush.NormalBrush, brush.BigBrush }
            .Select(i => i.name + (i.GetComponent<Button>().interactable ? "" : "(off)") + (i.color != Color.white ? "*" : ""))));
    }

    public void Options()
    {
        Debug.Log("Sensitivity " + global::Options.MouseSensevity + ", label " + OptionsGame.Instance.OptionsLookSensevitySliderValue.text
            + ", look input " + vp_FPInputMobile.Instance.MouseLookSensitivity.x + ", saved " + PlayerPrefs.GetFloat("MouseSensevity", 0)
            + (OptionsGame.Instance.transform.localScale.x > 0 ? ", window shown" : ", window hidden"));
    }

    // The touch look: the player stands at a position and the camera turns to pitch, yaw.
    public void Look(Vector3 position, float pitch, float yaw)
    {
        PlayerControl.Instance.transform.position = position;
        Camera.main.transform.localRotation = Quaternion.Euler(pitch, yaw, 0);
    }
}
