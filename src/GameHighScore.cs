/*
 * Persists the best score, the attempt count and the best level under three PlayerPrefs keys, and
 * fills the menu labels from them. The Update methods keep only the larger value, so a weaker run
 * never lowers a record. Nothing is stored until Save runs, and Load must run before the values
 * are read.
 */
using UnityEngine;

public class GameHighScore : MonoBehaviour
{
    [HideInInspector]
    public int score;
    [HideInInspector]
    public int attempt;
    [HideInInspector]
    public int level;

    public UnityEngine.UI.Text MenuAttemptsText;
    public UnityEngine.UI.Text MenuLevelText;
    public HighscoreText MenuHighscoreText;

    string scoreString = "hhh";
    string attemptString = "aaa";
    string levelString = "lll";

    public void UpdateMenuHud()
    {
        MenuAttemptsText.text = Util.GetNumberString(attempt);
        MenuLevelText.text = Util.GetNumberString_LEVEL(level);
        MenuHighscoreText.SetText(score);
    }

    public void Load()
    {
        score = PlayerPrefs.GetInt(scoreString, 0);
        attempt = PlayerPrefs.GetInt(attemptString, 0);
        level = PlayerPrefs.GetInt(levelString, 0);
    }

    public void Save()
    {
        PlayerPrefs.SetInt(scoreString, score);
        PlayerPrefs.SetInt(attemptString, attempt);
        PlayerPrefs.SetInt(levelString, level);
    }

    public void UpdateScore(int value)
    {
        // For example, a stored 120 stays 120 when a run reports 80.
        score = Mathf.Max(score, value);
    }

    public void UpdateAttempt(int value)
    {
        attempt = Mathf.Max(attempt, value);
    }

    public void UpdateLevel(int value)
    {
        level = Mathf.Max(level, value);
    }
}
