using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene as its scene file would: the objects the scripts' fields reference, wired, and a
/// Button for each public method the scene's UI calls. Inspector values keep the code's defaults
/// unless a shipped scene must differ (README.md lists those).
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        Engine.AddScene("MainScene", MainScene);
        Engine.AddScene("Games", () => MainCamera());
        Engine.AddScene("Runner", () => MainCamera());
        Engine.AddScene("DotUp", () => MainCamera());
        Engine.AddScene("FlatFlappy", () => MainCamera());
        Engine.AddScene("FrogGame", () => MainCamera());
    }

    static GameObject Obj(string name, GameObject parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent) go.transform.parent = parent.transform;
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Btn(string name, GameObject parent, UnityAction click = null)
    {
        Button button = Add<Button>(name, parent);
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static Camera MainCamera()
    {
        Camera camera = Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        return camera;
    }

    static UserNamePopup NamePopup(GameObject canvas)
    {
        UserNamePopup names = Add<UserNamePopup>("UserNamePopup", canvas);
        GameObject popup = Hidden(Obj("UsernamePopupPanel", names.gameObject));
        names.usernamePopup = popup.transform;
        names.inputField = Add<InputField>("UsernameInput", popup);
        names.usernameText = names.inputField.textComponent = Label("UsernameText", names.inputField.gameObject);
        names.warningText = Label("WarningText", popup);
        names.closeButton = Btn("Close", popup, () => popup.SetActive(false)).gameObject;
        Btn("OnCreateClicked", popup, names.OnCreateClicked);
        return names;
    }

    static void MainScene()
    {
        MainCamera();
        GameObject canvas = Obj("Canvas");
        MainMenu menu = Add<MainMenu>("MainMenu", canvas);
        Btn("ContinueAsGuest", menu.gameObject, menu.ContinueAsGuest);

        FacebookLoginMenu facebook = Add<FacebookLoginMenu>("FacebookLoginMenu", canvas);
        facebook.databaseController = Add<ParseDBController>("ParseDBController");
        facebook.fbHolder = Add<FBHolder>("FBHolder");
        facebook.main_menu = menu.gameObject;
        facebook.facebook_menu = Hidden(Obj("FacebookMenu", facebook.gameObject));
        Label("Loading_Icon", facebook.facebook_menu, "Loading...");
        Btn("Facebook Login", facebook.facebook_menu);
        Btn("ShowFacebookMenu(true)", menu.gameObject, () => facebook.ShowFacebookMenu(true));
        Btn("ShowFacebookMenu(false)", facebook.facebook_menu, () => facebook.ShowFacebookMenu(false));
        Btn("ShowFacebookLoadingIcon(true)", facebook.facebook_menu, () => facebook.ShowFacebookLoadingIcon(true));
        Btn("ShowFacebookLoadingIcon(false)", facebook.facebook_menu, () => facebook.ShowFacebookLoadingIcon(false));
        Btn("ShowFacebookLogin(true)", facebook.facebook_menu, () => facebook.ShowFacebookLogin(true));
        Btn("ShowFacebookLogin(false)", facebook.facebook_menu, () => facebook.ShowFacebookLogin(false));

        NamePopup(canvas);

        MainSoundController sound = Add<MainSoundController>("MainSoundController", canvas);
        sound.onButton = Btn("SoundOn", sound.gameObject);
        sound.offButton = Btn("SoundOff", sound.gameObject);
        sound.onHighlight = Add<Image>("OnHighlight", sound.onButton.gameObject);
        sound.offHighlight = Add<Image>("OffHighlight", sound.offButton.gameObject);
    }
}
