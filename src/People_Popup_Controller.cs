/*
 * Exposes the last started People_Popup_Controller through a static Instance, which is null until
 * some Start has run.
 */
using UnityEngine;

public class People_Popup_Controller : MonoBehaviour
{

    private static People_Popup_Controller instance;

    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    public static People_Popup_Controller Instance { get { return instance; } }

}
