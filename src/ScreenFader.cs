/*
 * Fades a full-screen image toward clear or black each frame after one of the fade methods is
 * called; the latest call wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFader : MonoBehaviour
{
    public float fadeSpeed;
    public Image screenImage;
    bool FadingToClear;
    bool FadingToBlack;

    public void FadeToClear()
    {
        FadingToBlack = false;
        FadingToClear = true;
    }

    public void FadeToBlack()
    {
        FadingToClear = false;
        FadingToBlack = true;
    }

    private void Update()
    {
        if (FadingToClear)
        {
            // Lerping from the current color eases out: with fadeSpeed 2 at 60 fps, about 3% of
            // the remaining gap closes each frame.
            screenImage.color = Color.Lerp(screenImage.color, Color.clear, fadeSpeed * Time.deltaTime);
        }

        else if (FadingToBlack)
        {
            screenImage.color = Color.Lerp(screenImage.color, Color.black, fadeSpeed * Time.deltaTime);
            
        }
    }
}
