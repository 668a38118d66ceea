/*
 * Slides the selected panel horizontally between x = -1080 (closed, off to the left) and x = 0
 * (open). Each step is speed times the camera's pixel width per second, clamped at both ends.
 */
using UnityEngine;

public class PanelsLeft : PanelsController
{

    protected override void Start()
    {
        base.Start();

        posX = 1080;
        posY = 0;

        xPosition = -posX;
        yPosition = posY;
    }

    protected override void Update()
    {
        base.Update();

        if (panelMenu[panelMenuID] != null)
        {
            if (statusMenu)
            {
                // The check reads the panel's actual position but steps the stored xPosition. The
                // two stay equal because xPosition is written back to the panel at the end of each
                // Update.
                if (panelMenu[panelMenuID].transform.localPosition.x < 0)
                {

                    // For example, with pixel width 1080, speed 2 and 60 fps, each frame moves 36,
                    // so opening takes 30 frames.
                    xPosition += Camera.main.pixelWidth * speed * Time.deltaTime;

                    if (xPosition > 0)
                    {
                        xPosition = 0;
                    }
                }
            }

            if (!statusMenu)
            {
                if (panelMenu[panelMenuID].transform.localPosition.x > -posX)
                {
                    xPosition -= Camera.main.pixelWidth * speed * Time.deltaTime;
                    if (xPosition < -posX)
                    {
                        xPosition = -posX;
                    }
                }
            }

            // This is written every frame even when the panel is idle. A newly selected panel
            // jumps to the current xPosition, and the previous panel stays where it was left.
            panelMenu[panelMenuID].transform.localPosition = new Vector3(xPosition, yPosition, 0);
        }
    }
}
