/*
 * Shows or hides the selected menu panel instantly, with no sliding. It activates the panel when
 * the inherited statusMenu flag is on and deactivates it when the flag is off; MenuStatus in the
 * base class chooses the panel and flips the flag.
 */
using UnityEngine;

public class PanelCenter : PanelsController {

    protected override void Start () {
        base.Start ();
    }

    protected override void Update () {
        base.Update ();

        if (panelMenu[panelMenuID] != null) {
            if (statusMenu) {
                if (!panelMenu[panelMenuID].activeInHierarchy) {
                    panelMenu[panelMenuID].SetActive (true);
                }
            }

            if (!statusMenu) {
                if (panelMenu[panelMenuID].activeInHierarchy) {
                    panelMenu[panelMenuID].SetActive (false);
                }
            }
        }
    }
}
