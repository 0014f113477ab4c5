using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The runner's HUD: star score and distance while running, the results once the game ends.
/// </summary>
public class UIInGameMenu : MonoBehaviour
{
    public static UIInGameMenu Instance { get; set; }

    public Text m_scoreText;
    public Text m_distanceText;
    public GameObject m_scoreContainer;
    public GameObject m_results;
    public Text m_resultsDistanceText;
    public Text m_resultsBestText;

    void Awake()
    {
        Instance = this;
    }

    public void UpdateScore(int a_score)
    {
        m_scoreText.text = a_score.ToString();
    }

    public void UpdateDistance(int a_distance)
    {
        m_distanceText.text = a_distance + "m";
    }

    public void ShowResults()
    {
        m_results.SetActive(true);
        m_resultsDistanceText.text = "Distance: " + Game.Instance.GetDistanceRan() + "m";
        m_resultsBestText.text = "Best: " + Game.Instance.GetBestScore() + "m";
    }
}
