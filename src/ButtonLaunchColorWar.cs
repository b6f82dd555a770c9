/*
 * Leaves the creation scene for ColorWarSelection. StartTransition either opens the NoMoreKeys
 * shop or calls Play, which resets state and starts PrepareLoading. PrepareLoading captures the
 * screen onto FakeTexture, keeps Root_ColorWar alive and loads the scene asynchronously.
 * WaitForLoading, running on that surviving root, shrinks and fades the capture and hexagons, then
 * scales the colour war container in. The analytics loading screen opened in Play closes at the
 * end of WaitForLoading.
 */
using UnityEngine;
using System.Collections;

public class ButtonLaunchColorWar : MonoBehaviour {

    private readonly System.Action NoAction =
    delegate
    {
    };

    private AsyncOperation m_asyncOperation;

    public void StartTransition()
    {
        // Only acts in the Normal state, so clicks during another creation state are ignored.
        if (LevelCreation.Instance.State != LevelCreation.LevelCreationState.Normal)
            return;

        // The shop prefab is shown only when the player has no keys and an ad is available; with
        // no keys and no ad, play goes ahead.
        if (GameTools.Player.Keys <= 0 && AdManager.Instance != null && AdManager.Instance.IsAdAvailable())
        {
            GameObject shop = Instantiate(Resources.Load("Shop/NoMoreKeys"), new Vector3(3000, 0, 0), Quaternion.identity) as GameObject;
        }
        else
        {
            Play();
        }
    }

    void YesAction()
    {
        Play();
    }

    public void Play()
    {

        SuccesManager.Instance.PushToDataBase(false);
        LevelCreation.Instance.SkipPlayerRewardCollection();
        ScoringLevel.IsRevenge = false;
        AudioController.Play("Gui_Click_Gen");
        
        TutoMacroManager.WaitPlayerInput = false;
        CreationCameraUpdater.DisableCamera = true;
        MusicsManager.Instance.PlaySecondaryMusic();
        StartCoroutine(PrepareLoading());
        // Blocks further clicks while the transition runs.
        this.collider.enabled = false;

        Analytics.Instance.StartLoadingScreen(Analytics.LoadingScreenType.CreationToColorMap);
    }

	IEnumerator PrepareLoading()
    {
        ColorwarContainer.GetColorWarState();
        ColorWarScene.SearchPlayers();
        GenericTool.TweenBumpButton(this.gameObject);
        // The 0.2 s wait lets the bump tween play before the frame is captured.
        yield return new WaitForSeconds(0.2f);
        // ReadPixels needs the finished frame, so the capture waits until rendering of this frame
        // ends.
        yield return new WaitForEndOfFrame();
        Texture2D capture2D = this.CaptureScreen();
        GameObject root = GameObject.Find("Root_ColorWar");
        UIRoot treeUIRoot = root.GetComponent<UIRoot>();

        UITexture tex = GameObject.Find("FakeTexture").GetComponent<UITexture>();
        tex.enabled = true;
        tex.alpha = 1.0f;
        tex.mainTexture = capture2D;
        tex.height = treeUIRoot.manualHeight;
        // Sizes the capture to the UI root's virtual height and the camera's aspect; for example,
        // a manualHeight of 640 at aspect 1.5 gives 960 by 640.
        tex.width = (int)(treeUIRoot.manualHeight * treeUIRoot.GetComponentInChildren<Camera>().aspect);

        GameObject.Find("Root_Front").SetActive(false);

        // The root and the capture must survive the scene load so the transition can keep drawing
        // the old frame.
        DontDestroyOnLoad(root);
        DontDestroyOnLoad(capture2D);

        m_asyncOperation = Application.LoadLevelAsync("ColorWarSelection");

        // Started on the surviving UI root, because this button is destroyed with its scene and
        // its coroutines would stop.
        treeUIRoot.StartCoroutine(WaitForLoading());
    }

    IEnumerator WaitForLoading()
    {
        yield return m_asyncOperation;
        yield return new WaitForSeconds(0.05f);

        ColorWarScene.Instance.TransitionHexaParent.SetActive(true);

        // Starts the container heavily magnified so it can scale down to 1 below.
        ColorWarScene.Instance.ContainerColorWar.transform.localScale = Vector3.one * 38;

        TweenScale.Begin(ColorWarScene.Instance.TransitionHexaParent, 0.5f, Vector3.zero);
        GameObject fakeTex = GameObject.Find("FakeTexture");
        TweenScale.Begin(fakeTex, 0.5f, Vector3.zero);
        TweenColor.Begin(fakeTex, 0.4f, Color.black);
        TweenAlpha.Begin(fakeTex, 0.4f, 0.0f);

        foreach (UITexture hexa in ColorWarScene.Instance.TransitionHexaParent.GetComponentsInChildren<UITexture>())
        {
            TweenColor.Begin(hexa.gameObject, 0.4f, Color.black);
            TweenAlpha.Begin(hexa.gameObject, 0.4f, 0.0f);
        }
        yield return new WaitForSeconds(0.25f);

        GameObject container = GameObject.Find("ColorWarContainer");
        TweenScale scale = TweenScale.Begin(container, 0.6f, Vector3.one);

        // Keys just above and below 1 near 60% to 70% of the tween add a small overshoot and
        // settle.
        scale.animationCurve.AddKey(0.60f, 1.001f);
        scale.animationCurve.AddKey(0.61f, 1.001f);
        scale.animationCurve.AddKey(0.70f, 0.998f);

        AudioController.Play("Gui_Macro_ColorSelect_Intro");

        Analytics.Instance.StopLoadingScreen();
    }

    Texture2D CaptureScreen()
    {
        // RGB24 with no mipmaps, in linear colour space; ReadPixels copies from the current render
        // target, and Apply uploads the pixels.
        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false, true);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();
        return tex;
    }
}
