/*
 * Slides the selected panel vertically between y = -1920 (closed, below) and y = 0 (open). It
 * moves at speed times the camera's pixel height per second and clamps at both ends.
 */
using UnityEngine;

public class PanelsDown : PanelsController {
	protected override void Start () {
		base.Start ();

		posX = 0;
		posY = 1920;

		xPosition = posX;
		yPosition = -posY;
	}

	protected override void Update () {
		base.Update ();

		if (panelMenu[panelMenuID] != null) {
			if (statusMenu) {
				if (panelMenu[panelMenuID].transform.localPosition.y < 0) {

					// For example, with pixel height 1920, speed 1 and 60 fps, each frame moves
					// 32, so opening takes 60 frames.
					yPosition += Camera.main.pixelHeight * speed * Time.deltaTime;

					if (yPosition > 0) {
						yPosition = 0;
					}
				}
			}

			if (!statusMenu) {
				if (panelMenu[panelMenuID].transform.localPosition.y > -posY) {
					yPosition -= Camera.main.pixelHeight * speed * Time.deltaTime;
					if (yPosition < -posY) {
						yPosition = -posY;
					}
				}
			}

			panelMenu[panelMenuID].transform.localPosition = new Vector3 (xPosition, yPosition, 0);
		}
	}
}
