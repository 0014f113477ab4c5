/*
 * Opens and closes a menu through the Animator triggers "Open" and "Close", showing the background
 * only while open. Start closes it, so the menu begins shut.
 */
using UnityEngine;
using UnityEngine.UI;

public class PullMenuFinal : MonoBehaviour
{
    public Animator openMenuAnim;
    public Transform background;


    // Use this for initialization
    void Start()
    {
        CloseMenu();
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void OpenMenu()
    {
        background.gameObject.SetActive(true);

        openMenuAnim.SetTrigger("Open");
        Debug.Log("Opening menu");
    }

    public void CloseMenu()
    {
        background.gameObject.SetActive(false);
        openMenuAnim.SetTrigger("Close");
    }


}
