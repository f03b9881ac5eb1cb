/*
 * Shows the win or lose panel from the success flag stored in PlayerPrefs, and on a win adds the
 * stored earned food to currentFood, so 20 plus 5 gives 25.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ResultManager : MonoBehaviour
{
    [SerializeField] private GameObject winPanel;
    [SerializeField] private GameObject losePanel;
    [SerializeField] private Text foodText;

    void Start()
    {
        // A missing key reads as 0, so a run with no stored result shows the lose panel.
        if (PlayerPrefs.GetInt("success") == 1)
        {
            winPanel.SetActive(true);

            PlayerPrefs.SetInt("currentFood", PlayerPrefs.GetInt("currentFood") + PlayerPrefs.GetInt("earnedFood"));

            foodText.text = "Добыто еды: " + PlayerPrefs.GetInt("earnedFood").ToString();
        }
        else
        {
            losePanel.SetActive(true);
        }
    }

    public void GoToLobby()
    {
        SceneManager.LoadScene("Lobby");
    }
}
