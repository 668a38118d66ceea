/*
 * Slides the selected panel horizontally between x = 1080 (closed, off to the right) and x = 0
 * (open), mirroring the left-hand version. Opening subtracts and closing adds speed times pixel
 * width per second, clamped at each end.
 */
using UnityEngine;

public class PanelsRight : PanelsController
{

    protected override void Start()
    {
        base.Start();

        posX = 1080;
        posY = 0;

        xPosition = posX;
        yPosition = posY;
    }

    protected override void Update()
    {
        base.Update();

        if (panelMenu[panelMenuID] != null)
        {
            if (statusMenu)
            {
                if (panelMenu[panelMenuID].transform.localPosition.x > 0)
                {

                    // For example, with pixel width 1080, speed 0.5 and 30 fps, each frame moves
                    // 18, so the panel goes from 1080 to 0 in 60 frames.
                    xPosition -= Camera.main.pixelWidth * speed * Time.deltaTime;

                    if (xPosition < 0)
                    {
                        xPosition = 0;
                    }
                }
            }

            if (!statusMenu)
            {
                if (panelMenu[panelMenuID].transform.localPosition.x < posX)
                {
                    xPosition += Camera.main.pixelWidth * speed * Time.deltaTime;

                    if (xPosition > posX)
                    {
                        xPosition = posX;
                    }
                }
            }

            // This is written every frame. After panelMenuID changes, the new panel moves straight
            // to the current xPosition, and the old one stays where it was.
            panelMenu[panelMenuID].transform.localPosition = new Vector3(xPosition, yPosition, 0);
        }
    }
}
