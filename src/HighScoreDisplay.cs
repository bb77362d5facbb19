/*
 * Each time the object is enabled, shows the saved high score as text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HighScoreDisplay : MonoBehaviour
{
    public Text HighScoreText;
    private void OnEnable()
    {
        // A key that was never saved reads as zero.
        int HighScore = PlayerPrefs.GetInt("HighScore");

        HighScoreText.text = HighScore.ToString();
    }
}
