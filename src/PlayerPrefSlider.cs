/*
 * Binds a UI slider and a number label to one integer PlayerPrefs key. On enable it loads the
 * stored value, or writes defaultValue when the key is missing or the shared GameInitialised flag
 * isn't 1. SetValue stores the slider's rounded value each time it is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPrefSlider : MonoBehaviour
{
    public string targetPlayerPref;
    public Text intDisplay;
    public Slider mySlider;
    public int defaultValue;
    int myPlayerPrefValue;

    [HideInInspector]
    public int valueChange;

    private void OnEnable()
    {
        InitialValue();
    }

    public void InitialValue()
    {
        // GameInitialised is one shared key, so a slider whose own key was never written takes its
        // default value too.
        if (PlayerPrefs.GetInt("GameInitialised") != 1 || !PlayerPrefs.HasKey(targetPlayerPref))
        {
            myPlayerPrefValue = defaultValue;
            mySlider.value = myPlayerPrefValue;
            // Once set, sliders enabled later read their stored keys instead of resetting,
            // provided those keys exist.
            PlayerPrefs.SetInt("GameInitialised", 1);
            intDisplay.text = myPlayerPrefValue.ToString();
            PlayerPrefs.SetInt(targetPlayerPref, defaultValue);
        }

        else
        {
            myPlayerPrefValue = PlayerPrefs.GetInt(targetPlayerPref);
            mySlider.value = myPlayerPrefValue;
            intDisplay.text = myPlayerPrefValue.ToString();
            // Writes back the value just read, so the key keeps its value.
            PlayerPrefs.SetInt(targetPlayerPref, myPlayerPrefValue);
        }
    }

    public void SetValue()
    {
        float myValue = mySlider.value;
        // Example: a slider at 4.6 stores and shows 5.
        myPlayerPrefValue = Mathf.RoundToInt(myValue);
        intDisplay.text = myPlayerPrefValue.ToString();
        PlayerPrefs.SetInt(targetPlayerPref, myPlayerPrefValue);
    }

}
