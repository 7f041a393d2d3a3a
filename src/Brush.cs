/*
 * Runs a singleton brush-picker panel that records which brush shape or size is selected in
 * MyBrush and tints the chosen button's image. ShowBrushPanel makes the panel visible and calls
 * CalculateAvalBrushes, which reads a count, disables every brush that needs more than that count,
 * and falls back to Small if the current brush becomes unavailable. The Select methods are the
 * buttons' handlers: each one clears all tints through DeselectAllBrushes before darkening its own
 * image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Brush : MonoBehaviour
{ 
    /// <summary>
    /// Current brush choice, read from outside this class; CalculateAvalBrushes can switch it back
    /// to Small.
    /// </summary>
    public BrushState MyBrush;
    public Image SmallBrush;
    public Image MediumBrush;
    public Image NormalBrush;
    public Image BigBrush;
    public Image HorizontalLine;
    public Image VerticalLine;
    public Image Cross;

    /// <summary>
    /// Assigned only when Start runs, so reads made before this object's Start get null.
    /// </summary>
    public static Brush Instance
    {
        get; private set;
    }
    void Start()
    {
        Instance = this;
        HideBrushPanel();
    }
    /// <summary>
    /// A zero scale hides the panel while the object stays active, so Instance and its references
    /// remain usable.
    /// </summary>
    public void HideBrushPanel()
    {
        transform.localScale = Vector3.zero;
    }
    public void ShowBrushPanel(bool FirstTime = false)
    {
        transform.localScale = Vector3.one;
        CalculateAvalBrushes(FirstTime);
    }
    public void DeselectAllBrushes()
    {
        SmallBrush.color = Color.white;
        MediumBrush.color = Color.white;
        NormalBrush.color = Color.white;
        BigBrush.color = Color.white;
        HorizontalLine.color = Color.white;
        VerticalLine.color = Color.white;
        Cross.color = Color.white;
    }
    /// <summary>
    /// The count comes from inventory quantity 33 for the "Terror" player ID and quantity 28 for
    /// everyone else. When FirstTime is true, the count is fixed at 30 instead.
    /// </summary>
    public void CalculateAvalBrushes(bool FirstTime = false)
    {
        ushort CounterBrushes = 0;
        if (FirstTime)
        {
            CounterBrushes = 30;
        }
        else if (GameInfo.PlayerID == "Terror")
        {
            CounterBrushes = NewInventory.Instance.GetQantityItems(33);
        }
        else
        {
            CounterBrushes = NewInventory.Instance.GetQantityItems(28);
        }
        // All buttons are re-enabled first, so each call depends only on the current count and not
        // on earlier calls. Small has no threshold and is never disabled.
        SmallBrush.gameObject.GetComponent<Button>().interactable = true;
        MediumBrush.gameObject.GetComponent<Button>().interactable = true;
        NormalBrush.gameObject.GetComponent<Button>().interactable = true;
        BigBrush.gameObject.GetComponent<Button>().interactable = true;
        HorizontalLine.gameObject.GetComponent<Button>().interactable = true;
        VerticalLine.gameObject.GetComponent<Button>().interactable = true;
        Cross.gameObject.GetComponent<Button>().interactable = true;
        // Each threshold check below is independent. For a count of 10, Normal (under 16) and Big
        // (under 40) are disabled, while Cross, Medium and both lines stay enabled. With the
        // first-time count of 30, only Big is disabled.
        if (CounterBrushes < 6)
        {
            if (MyBrush == BrushState.Cross)
            {
                // All tints are cleared and the state becomes Small, but Small's own image is not
                // darkened here.
                DeselectAllBrushes();
                MyBrush = BrushState.Small;
            }
            Cross.gameObject.GetComponent<Button>().interactable = false;
        }
        if (CounterBrushes < 8)
        {
            if (MyBrush == BrushState.Medium)
            {
                DeselectAllBrushes();
                MyBrush = BrushState.Small;
            }
            MediumBrush.gameObject.GetComponent<Button>().interactable = false;
        }
        if (CounterBrushes < 16)
        {
            if (MyBrush == BrushState.Normal)
            {
                DeselectAllBrushes();
                MyBrush = BrushState.Small;
            }
            NormalBrush.gameObject.GetComponent<Button>().interactable = false;
        }
        if (CounterBrushes < 40)
        {
            if (MyBrush == BrushState.Big)
            {
                DeselectAllBrushes();
                MyBrush = BrushState.Small;
            }
            BigBrush.gameObject.GetComponent<Button>().interactable = false;
        }
        // The horizontal and vertical lines share one threshold: both are disabled when the count
        // is below 3.
        if (CounterBrushes < 3)
        {
            if (MyBrush == BrushState.VerticalLine || MyBrush == BrushState.HorizontalLine)
            {
                DeselectAllBrushes();
                MyBrush = BrushState.Small;
            }
            VerticalLine.gameObject.GetComponent<Button>().interactable = false;
            HorizontalLine.gameObject.GetComponent<Button>().interactable = false;
        }
    }


    public void SelectSmallSize()
    {
        MyBrush = BrushState.Small;
        // Tints must be cleared before the chosen image is darkened; doing it the other way round
        // would wipe the new highlight. The other Select methods follow the same pattern.
        DeselectAllBrushes();
        SmallBrush.color = new Color(0.4f, 0.4f, 0.4f);
    }
    public void SelectMediumSize()
    {
        MyBrush = BrushState.Medium;
        DeselectAllBrushes();
        MediumBrush.color = new Color(0.4f, 0.4f, 0.4f);
    }
    public void SelectNormalSize()
    {
        MyBrush = BrushState.Normal;
        DeselectAllBrushes();
        NormalBrush.color = new Color(0.4f, 0.4f, 0.4f);
    }
    public void SelectBigSize()
    {
        MyBrush = BrushState.Big;
        DeselectAllBrushes();
        BigBrush.color = new Color(0.4f, 0.4f, 0.4f);
    }
    public void SelectHorizontalLine()
    {
        MyBrush = BrushState.HorizontalLine;
        DeselectAllBrushes();
        HorizontalLine.color = new Color(0.4f, 0.4f, 0.4f);
    } 
    public void SelectVerticalLine()
    {
        MyBrush = BrushState.VerticalLine;
        DeselectAllBrushes();
        VerticalLine.color = new Color(0.4f, 0.4f, 0.4f); 
    }
    public void SelectCross()
    {
        MyBrush = BrushState.Cross;
        DeselectAllBrushes();
        Cross.color = new Color(0.4f, 0.4f, 0.4f);
    }
}
