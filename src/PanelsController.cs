/*
 * Base class for menu panels. It holds the panel list and which panel is selected, and MenuStatus
 * toggles that panel's open flag. Subclasses read panelMenuID and statusMenu in Update to move or
 * show the panel, and set the position fields in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelsController : MonoBehaviour {

    public GameObject[] panelMenu;
    protected int panelMenuID;
    protected bool statusMenu;
    public float speed;

    protected float xPosition;
    protected float yPosition;

    protected float posX;
    protected float posY;

    protected virtual void Start () {
        statusMenu = false;
    }

    protected virtual void Update () {

    }

    /// <summary>
    /// A null slot leaves both fields unchanged. Picking a different panel still flips the one
    /// shared flag, so the new panel opens only if the last state was closed.
    /// </summary>
    public void MenuStatus (int menuID) {
        if (panelMenu[menuID] != null) {
            panelMenuID = menuID;
            statusMenu = !statusMenu;
        }
    }
}
