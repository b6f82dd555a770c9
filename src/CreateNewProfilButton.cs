/*
 * Drives the create button of the profile creation popup. Each frame, Update reads the typed name
 * from a label found by name, checks it and the chosen color, and enables the button only when
 * both pass and no request is pending. OnClickButton sends either a create or a finalize request.
 * PlayerCreateSucces then either stores the login data and swaps to the video panel, or makes the
 * button usable again and sends an error key to Listener. On the video panel only the first of
 * WatchVideo or DontWatchVideo counts, and either path ends by loading CreationMap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Callback when clicking on the create button of the creation popup
/// </summary>
public class CreateNewProfilButton : MonoBehaviour
{
    public GameObject Listener;
    public GameObject VideoParent;
    public GameObject CreateAcountParent;
    public UITexture SpriteColor;

    private TexturesModifier m_modifier;
    private UIButton m_button;

    private string m_name;
    /// <summary>
    /// Set on click and cleared on any failure; while true, Update keeps the button disabled even
    /// when the name is valid.
    /// </summary>
    private bool m_noDoubleClick;

    /// <summary>
    /// Shared guard for WatchVideo and DontWatchVideo, so only the first choice of either starts a
    /// flow.
    /// </summary>
    bool m_videoClicked = false;

    private void Start()
    {
        m_button = GetComponent<UIButton>();
    }

    public void OnClickButton()
    {
        AudioController.Play("Gui_Click_Gen");
        // Both the flag and the component are turned off, so the button stays inert until a
        // response arrives.
        m_noDoubleClick = true;
        m_button.enabled = false;
        Analytics.Instance.EntersName();
        // Player ID 0 means no account yet, so a new one is created; otherwise the existing
        // account is finalized. Both use the same callback.
        if (GameTools.GetPlayerID() == 0)
        {
            NetworkWrapper.Instance.OldCreateAccount(m_name, ColorSelector.SelectedColorIndex,
                PlayerCreateSucces);
        }
        else
        {
            NetworkWrapper.Instance.FinalizeAccount(m_name, ColorSelector.SelectedColorIndex,
                PlayerCreateSucces);
        }
    }

    void PlayerCreateSucces(HttpServiceJSONCall.ConnectionState state, JSONNode node)
    {
        // A connection error cancels the retry, reports "Connection lost" and makes the button
        // usable again.
        if (state.Status == HttpServiceJSONCall.ConnectionStateStatus.Error)
        {

            if (Listener != null)
            {
                Listener.SendMessage("NewProfileError", "Connection lost", SendMessageOptions.DontRequireReceiver);
            }
            state.CancelRetry = true;
            m_button.enabled = true;
            m_noDoubleClick = false;
            return;
        }

        var result = (string)node["status"];

        // Status "0" is success; every other value goes to the reason handling below.
        if (result == "0")
        {
            
            AudioController.Play("Gui_Button_Fight");
            var token = (string)node["security_hash"];
            PlayerPrefs.SetString("Login", m_name);
            // The security hash is stored only for a newly created account.
            if (GameTools.GetPlayerID() == 0)
            {
                PlayerPrefs.SetString("Hash", token);
            }

            if (FB.IsLoggedIn)
            {

                FacebookManager.CheckLinkedAccount();

            }

            AudioController.Stop("Amb_Wind01_Lp");

            Color color = ColorTool.GetColorFromIndex(ColorSelector.SelectedColorIndex);
            PlayerPrefsX.SetColor("PlayerColor", color);
            SpriteColor.color = color;

            VideoParent.SetActive(true);
            CreateAcountParent.SetActive(false);

            // The video panel is shown at once and given a scale bump.
            GenericTool.TweenScaleBump(VideoParent, Vector3.one, 0.3f, 1.5f, 0.9f);
        }
        else
        {
            AudioController.Play("Gui_Wrong_Gen");
            m_noDoubleClick = false;
            m_button.enabled = true;
            var reason = (string)node["reason"];

            // A missing reason is handled the same as a used or duplicate login.
            if (reason == "LOGINUSED" || reason == "LOGINDUPLICATE" || reason == null)
            {
                if (Listener != null)
                {
                    Listener.SendMessage("NewProfileError", "Login_3", SendMessageOptions.DontRequireReceiver);
                }

            }
            else if (reason == "LOGINBAN")
            {
                if (Listener != null)
                {
                    Listener.SendMessage("NewProfileError", "Login_10", SendMessageOptions.DontRequireReceiver);
                }

            }
            else if (reason == "LOGINBADFORMAT")
            {
                if (Listener != null)
                {
                    Listener.SendMessage("NewProfileError", "Login_8", SendMessageOptions.DontRequireReceiver);
                }

            }
            else
            {
                // Any unrecognized reason falls back to the Login_5 message.
                if (Listener != null)
                {
                    Listener.SendMessage("NewProfileError", "Login_5", SendMessageOptions.DontRequireReceiver);
                }

            }
        }
    }

    /// <summary>
    /// Ignores both response arguments and starts the ad flow.
    /// </summary>
    void PlayerBoostGoldGiven(HttpServiceJSONCall.ConnectionState state, JSONNode node)
    {
        NetworkWrapper.Instance.StartCoroutine(PlayAd());
    }

    public void WatchVideo()
    {
        if (m_videoClicked)
        {
            return;
        }
        m_videoClicked = true;
        // Hosted on NetworkWrapper, so the coroutine keeps running if this object is later
        // deactivated.
        NetworkWrapper.Instance.StartCoroutine(PlayAd());

    }
    void AdEnd()
    {
        NetworkWrapper.Instance.StartCoroutine(ChangeLevel());
    }
    /// <summary>
    /// The reward of 100 money is granted only when the ad reports finishing, not on AdEnd alone.
    /// </summary>
    void AdFinished(string partner)
    {
        NetworkWrapper.Instance.UpdatePlayerMoney(100);
    }
    private IEnumerator PlayAd()
    {
        // Callbacks are registered before the availability check and the show, so AdEnd and
        // AdFinished are in place when the ad runs.
        AdManager.Instance.InitEvents(null, AdEnd, AdFinished);
        if (!AdManager.Instance.IsAdAvailable())
        {

            Logger.LogError("Ad not available");
            // With no ad available the level change starts directly, and no reward is given.
            NetworkWrapper.Instance.StartCoroutine(ChangeLevel());
            yield break;
        }
        AdManager.Instance.ShowVideoAd();
        yield return new WaitForSeconds(0.3f);
    }

    public void DontWatchVideo()
    {
        if (m_videoClicked)
        {
            return;
        }
        m_videoClicked = true;

        NetworkWrapper.Instance.StartCoroutine(ChangeLevel());
    }

    void HashRecevied(HttpServiceJSONCall.ConnectionState state, JSONNode node)
    {
        // Either way the level changes; the hash and login are stored only on success.
        if (state.Status == HttpServiceJSONCall.ConnectionStateStatus.Success)
        {
            PlayerPrefs.SetString("Hash", (string)node["value"]);
            PlayerPrefs.SetString("Login", m_name);
            StartCoroutine(ChangeLevel());
        }
        else
        {
            Logger.LogError("Can't get Player");
            StartCoroutine(ChangeLevel());
        }
    }

    private IEnumerator ChangeLevel()
    {
        CameraFade.StartAlphaFade(Color.black, false, 1, 0f);
        // The wait matches the one-second fade, so the screen is black before the loading screen
        // starts.
        yield return new WaitForSeconds(1f);
        Analytics.Instance.StartLoadingScreen(Analytics.LoadingScreenType.StartToCreation);
        LoadingScreen.LoadLevel("CreationMap");
    }

    private void Update()
    {
        // The label is looked up by name every frame; the name is also kept for the request and
        // for saving the login.
        m_name = GameObject.Find("newLabelPseudo").GetComponent<UILabel>().text;
        bool isNameValid = IsNameValid(m_name);

        bool isValid = false;
        // The modifier is searched for each frame until it is found. While it is absent the color
        // check is skipped and treated as valid.
        if (m_modifier == null)
        {
            GameObject modifierObject = GameObject.Find("TexturesModifier");
            if (modifierObject != null)
            {
                m_modifier = modifierObject.GetComponent<TexturesModifier>();
            }
        }
        if (m_modifier != null)
        {
            // GetColorIndex returning -1 means the current player color is not one of the indexed
            // colors, so the button stays off.
            isValid = !(ColorTool.GetColorIndex(GameTools.PlayerColor) == -1);
        }
        else
        {
            isValid = true;
        }

        m_button.isEnabled = isNameValid && isValid && !m_noDoubleClick;
    }

    public bool IsNameValid(string text)
    {
        // In the offline version any name is accepted.
        if (OfflineVersion.IsOffline)
        {
            return true;
        }
        bool condition = true;
        // Length must be 2 to 13 characters inclusive: "ab" passes, "a" and any 14-character name
        // fail.
        condition &= ( text.Length > 1 ) && !( text.Length > 13 );
        condition &= !text.Contains( "." );
        condition &= !text.Contains( " " );
        if ( TranslationBase.Instance != null && TranslationBase.Instance.current != null )
        {
            // A name equal to the current translation of Login_6 is rejected; the check runs only
            // when a translation table is loaded.
            condition &= !( text == TranslationBase.Instance.current.GetTranslationFor( "Login_6" ) );
        }
        return condition;
    }
}
