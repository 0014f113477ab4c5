/*
 * Shows a message and title in a popup by activating parentO, and hides it again. The static
 * Instance is the last object whose Start has run, and it stays null before that unless it is set
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningPupup : MonoBehaviour
{

    private static WarningPupup instance;
    public Text messageText, titleText;

    public GameObject parentO;

    // Use this for initialization
    void Start()
    {
        instance = this;

    }

    public static WarningPupup Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    public void ShowPupUp(string message, string title)
    {
        messageText.text = message;
        titleText.text = title;

        parentO.SetActive(true);
    }

    public void HidePopup()
    {
        parentO.SetActive(false);
    }
}
