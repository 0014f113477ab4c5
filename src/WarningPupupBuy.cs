/*
 * Shows a purchase prompt with a message and title and makes buyButton run the given action. The
 * popup stays open after a buy click unless that action hides it. Instance is set in Start, so it
 * is null until then unless assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningPupupBuy : MonoBehaviour
{
    private static WarningPupupBuy instance;

    public GameObject parent;

    public Text messageText, titleText;

    public Button buyButton;

    // Use this for initialization
    void Start()
    {
        instance = this;

    }

    public static WarningPupupBuy Instance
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

    public void ShowPupUp(string message, string title, UnityEngine.Events.UnityAction onBuyClicked)
    {
        messageText.text = message;
        titleText.text = title;
        parent.SetActive(true);

        // Old listeners are removed so a click runs only the action from the latest call.
        buyButton.onClick.RemoveAllListeners();
        buyButton.onClick.AddListener(onBuyClicked);

    }

    public void HidePopup()
    {
        parent.SetActive(false);
    }
}
