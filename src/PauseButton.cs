/*
 * Toggles pause from a key or a UI call. Pausing sets Time.timeScale to 0, and resuming restores
 * gameTimeScale, which Start also applies. Each toggle swaps the button's label and font size,
 * then raises PauseEvent or ResumeEvent before the time scale changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour
{
    public KeyCode myButton;

    public float gameTimeScale;

    bool paused;

    public string textForPause;
    public string textForResume;
    public Text PauseButtonText;

    public event SimpleEvent PauseEvent = delegate { };
    public event SimpleEvent ResumeEvent = delegate { };

    public delegate void SimpleEvent();

    private void Start()
    {
        // Start applies the game speed, so a scene entered with a leftover time scale of 0 runs
        // again.
        Time.timeScale = gameTimeScale;
        paused = false;

        if(PauseButtonText != null)
        {
            PauseButtonText.text = textForPause;
            PauseButtonText.fontSize = 58;
        }
    }

    private void Update()
    {
        // Update and key input still run at time scale 0, so the same key also resumes.
        if (Input.GetKeyDown(myButton))
        {
            PauseToggle();
        }
    }

    public void PauseToggle()
    {
        if (paused == false)
        {
            if(PauseButtonText != null)
            {
                PauseButtonText.text = textForResume;
                PauseButtonText.fontSize = 50;
            }
            paused = true;
            // The events fire before time stops, so listeners run while the scale is still
            // nonzero.
            PauseEvent();
            Time.timeScale = 0.0f;
        }

        else if(paused == true)
        {
            if(PauseButtonText != null)
            {
                PauseButtonText.text = textForPause;
                PauseButtonText.fontSize = 58;
            }
            paused = false;
            ResumeEvent();
            Time.timeScale = gameTimeScale;
        }
    }
}
