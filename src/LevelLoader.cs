/*
 * Loads a named scene or reloads the current one, either at once or after a delay. Before each
 * load it restores the time scale captured at Awake. The delayed variants raise LoadEvent first,
 * then wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    private string currentScene;
    private float GameTimeScale;

    public string sceneName;
    public float delay;
    public event SimpleEvent LoadEvent = delegate { };

    public delegate void SimpleEvent();

    private void Awake()
    {
        // Time.timeScale carries over between scenes, so a load made while paused at 0 would start
        // the next scene frozen without this saved value.
        GameTimeScale = Time.timeScale;
        // Remembered at Awake, so Reload returns to the scene this loader woke in.
        currentScene = SceneManager.GetActiveScene().name;
    }

    public void LoadLevel()
    {
        Time.timeScale = GameTimeScale;
        SceneManager.LoadScene(sceneName);
    }

    public void LoadLevelWithDelay()
    {
        LoadEvent();
        StartCoroutine(LoadLevelOnDelay());
    }

    IEnumerator LoadLevelOnDelay()
    {
        // WaitForSeconds counts scaled time, so with Time.timeScale at 0 the load waits until time
        // runs again.
        yield return new WaitForSeconds(delay);
        Time.timeScale = GameTimeScale;
        SceneManager.LoadScene(sceneName);
    }

    public void Reload()
    {
        Time.timeScale = GameTimeScale;
        SceneManager.LoadScene(currentScene);
    }

    public void ReloadWithDelay()
    {
        LoadEvent();
        StartCoroutine(ReloadLevelOnDelay());
    }

    IEnumerator ReloadLevelOnDelay()
    {
        yield return new WaitForSeconds(delay);
        Time.timeScale = GameTimeScale;
        SceneManager.LoadScene(currentScene);
    }
}
