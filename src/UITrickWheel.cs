/*
 * Shows the eight-direction trick wheel. Each compass direction has an "active" and a "disabled"
 * triangle under its own parent, both found once in Awake. Callers turn single triangles on or off
 * by YRSwipeDirection and clear a whole set with HideAllActive or HideAllDisabled. The two sets
 * are independent, so one direction can show both triangles at once. Show and Hide toggle the
 * whole wheel, and because the triangles are children they are visible only while the wheel is
 * shown.
 */
using UnityEngine;

public class UITrickWheel : MonoBehaviour
{
    private GameObject myGameObject;

    /// <summary>
    /// Each triangle field holds the child named after its direction under "Active Zones" or
    /// "Disabled Zones"; Awake fills them by path.
    /// </summary>
    private GameObject Active_N;
    private GameObject Active_E;
    private GameObject Active_S;
    private GameObject Active_W;
    private GameObject Active_NE;
    private GameObject Active_SE;
    private GameObject Active_NW;
    private GameObject Active_SW;
    private GameObject Disabled_N;
    private GameObject Disabled_E;
    private GameObject Disabled_S;
    private GameObject Disabled_W;
    private GameObject Disabled_NE;
    private GameObject Disabled_SE;
    private GameObject Disabled_NW;
    private GameObject Disabled_SW;

    void Awake()
    {
        myGameObject = gameObject;

        // A missing child makes transform.Find return null, and .gameObject then throws, so both
        // zone parents need all eight children.
        Active_N = transform.Find("Active Zones/N").gameObject;
        Active_E = transform.Find("Active Zones/E").gameObject;
        Active_S = transform.Find("Active Zones/S").gameObject;
        Active_W = transform.Find("Active Zones/W").gameObject;
        Active_NE = transform.Find("Active Zones/NE").gameObject;
        Active_SE = transform.Find("Active Zones/SE").gameObject;
        Active_NW = transform.Find("Active Zones/NW").gameObject;
        Active_SW = transform.Find("Active Zones/SW").gameObject;
        Disabled_N = transform.Find("Disabled Zones/N").gameObject;
        Disabled_E = transform.Find("Disabled Zones/E").gameObject;
        Disabled_S = transform.Find("Disabled Zones/S").gameObject;
        Disabled_W = transform.Find("Disabled Zones/W").gameObject;
        Disabled_NE = transform.Find("Disabled Zones/NE").gameObject;
        Disabled_SE = transform.Find("Disabled Zones/SE").gameObject;
        Disabled_NW = transform.Find("Disabled Zones/NW").gameObject;
        Disabled_SW = transform.Find("Disabled Zones/SW").gameObject;
    }

    private GameObject GetActiveTriangle(YRSwipeDirection direction)
    {
        switch (direction)
        {
            case YRSwipeDirection.N:
                return Active_N;
            case YRSwipeDirection.E:
                return Active_E;
            case YRSwipeDirection.S:
                return Active_S;
            case YRSwipeDirection.W:
                return Active_W;
            case YRSwipeDirection.NE:
                return Active_NE;
            case YRSwipeDirection.SE:
                return Active_SE;
            case YRSwipeDirection.NW:
                return Active_NW;
            case YRSwipeDirection.SW:
                return Active_SW;
        }

        // Any direction outside the eight cases, such as an unlisted enum value, is logged and
        // falls back to the north triangle rather than returning null.
        Debug.LogError("ERROR getting active triangle");

        return Active_N;
    }

    private GameObject GetDisabledTriangle(YRSwipeDirection direction)
    {
        switch (direction)
        {
            case YRSwipeDirection.N:
                return Disabled_N;
            case YRSwipeDirection.E:
                return Disabled_E;
            case YRSwipeDirection.S:
                return Disabled_S;
            case YRSwipeDirection.W:
                return Disabled_W;
            case YRSwipeDirection.NE:
                return Disabled_NE;
            case YRSwipeDirection.SE:
                return Disabled_SE;
            case YRSwipeDirection.NW:
                return Disabled_NW;
            case YRSwipeDirection.SW:
                return Disabled_SW;
        }

        // Same fallback as the active lookup: unknown directions log an error and use the north
        // triangle.
        Debug.LogError("ERROR getting disabled triangle");

        return Disabled_N;
    }

    public void Show()
    {
        // The reference is filled here as well, because Show can run on a wheel whose Awake has
        // not run yet, for example while it starts inactive.
        if (myGameObject == null) {
            myGameObject = gameObject;
        }
        myGameObject.SetActive(true);
    }

    public void Hide()
    {
        if (myGameObject == null) {
            myGameObject = gameObject;
        }
        myGameObject.SetActive(false);
    }

    public void ShowActive(YRSwipeDirection direction)
    {
        // Turns on one triangle without touching the others. Call HideAllActive first when only
        // one should be lit.
        GetActiveTriangle(direction).SetActive(true);
    }

    public void HideActive(YRSwipeDirection direction)
    {
        GetActiveTriangle(direction).SetActive(false);
    }

    /// <summary>
    /// Clears all eight active triangles, whatever their current state.
    /// </summary>
    public void HideAllActive()
    {
        Active_N.SetActive(false);
        Active_E.SetActive(false);
        Active_S.SetActive(false);
        Active_W.SetActive(false);
        Active_NE.SetActive(false);
        Active_SE.SetActive(false);
        Active_NW.SetActive(false);
        Active_SW.SetActive(false);
    }

    public void ShowDisabled(YRSwipeDirection direction)
    {
        GetDisabledTriangle(direction).SetActive(true);
    }

    public void HideDisabled(YRSwipeDirection direction)
    {
        GetDisabledTriangle(direction).SetActive(false);
    }

    /// <summary>
    /// Clears all eight disabled triangles and leaves the active ones as they are.
    /// </summary>
    public void HideAllDisabled()
    {
        Disabled_N.SetActive(false);
        Disabled_E.SetActive(false);
        Disabled_S.SetActive(false);
        Disabled_W.SetActive(false);
        Disabled_NE.SetActive(false);
        Disabled_SE.SetActive(false);
        Disabled_NW.SetActive(false);
        Disabled_SW.SetActive(false);
    }
}
