/*
 * Counts points and shows them on an in-game board. At game end it swaps to a post-game board with
 * the score and either a new-high-score message or the saved high score. Points also drive
 * difficulty: every DifficultyIncreaseScore points below the cap, CurrentDifficulty drops by
 * DifficultyIncrease and each StepTrigger not yet triggered resets its difficulty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreKeeper : MonoBehaviour
{
    public GameObject InGameScoreboard;
    public GameObject PostGameScoreboard;

    public string ScoreboardText;
    public Text ScoreboardDisplay;
    public Text PostGameScoreDisplay;
    public Text PostGameHighScoreDisplay;

    int score;
    int HighScore;

    int DifficultyCounter;
    public int DifficultyIncreaseScore;
    public int DifficultyIncreaseCap;
    public float InitialDifficulty;
    public float DifficultyIncrease;
    [HideInInspector]
    public float CurrentDifficulty;
    StepTrigger[] steps;

    public event SimpleEvent DifficultyIncreaseEvent = delegate { };
    public event SimpleEvent NewHighScoreEvent = delegate { };

    public delegate void SimpleEvent();

    private void Awake()
    {
        InGameScoreboard.SetActive(true);
        PostGameScoreboard.SetActive(false);
        CurrentDifficulty = InitialDifficulty;
        score = 0;
        HighScore = PlayerPrefs.GetInt("HighScore");
        DifficultyCounter = 0;
        UpdateScore();
    }

    public void AddToScore()
    {
        // The counter stops at the cap, so difficulty stops changing once the score reaches it.
        if(score < DifficultyIncreaseCap)
        {
            DifficultyCounter++;
        }

        // Example: with an increase score of 5 and a cap of 20, difficulty changes at the 5th,
        // 10th, 15th and 20th point, then no more.
        if (DifficultyCounter == DifficultyIncreaseScore)
        {
            DifficultyCounter = 0;
            IncreaseDifficulty();
        }

        score++;
        UpdateScore();
    }

    private void UpdateScore()
    {
        ScoreboardDisplay.text = score.ToString();
    }

    public void IncreaseDifficulty()
    {
        // Example: 1.0 with an increase of 0.1 becomes 0.9.
        CurrentDifficulty -= DifficultyIncrease;

        steps = FindObjectsOfType<StepTrigger>();

        foreach (StepTrigger step in steps)
        {
            if(step.triggered== false)
            {
                step.ResetDifficulty();
            }
        }
    }

    public void GetEndGameScore()
    {
        StartCoroutine(EndGameSetup());
    }

    IEnumerator EndGameSetup()
    {
        InGameScoreboard.SetActive(false);
        PostGameScoreboard.SetActive(true);

        // This wait counts scaled time, so at a time scale of 0 the score text stays unset until
        // time resumes.
        yield return new WaitForSeconds(0.1f);

        PostGameScoreDisplay.text = "Score: " + score.ToString();

        // A tie keeps the old record. HighScore was read once at Awake, so the comparison is
        // against the record from scene start.
        if(score > HighScore)
        {
            PlayerPrefs.SetInt("HighScore", score);
            PostGameHighScoreDisplay.text = "New High Score!";
            NewHighScoreEvent();
        }

        else
        {
            // Reads the key again, which matches HighScore unless something wrote it since Awake.
            PostGameHighScoreDisplay.text = "High Score: " + PlayerPrefs.GetInt("HighScore").ToString();
        }



    }

}
