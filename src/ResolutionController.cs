/*
 * At start, switches to full screen, either at a set resolution or, when custom resolution is off,
 * at the main display's native size.
 */
using UnityEngine;

public class ResolutionController : MonoBehaviour
{
    public int HorizontalResolution;
    public int VerticalResolution;
    public bool AllowCustomResolution;

    private void Start()
    {
        if(AllowCustomResolution == true)
        {
            Screen.SetResolution(HorizontalResolution, VerticalResolution, true);
        }

        else
        {
            // systemWidth and systemHeight give the display's native size, not the current
            // window's.
            int HorRes = Display.main.systemWidth;
            int VerRes = Display.main.systemHeight;

            Screen.SetResolution(HorRes, VerRes, true);
        }
    }
}
