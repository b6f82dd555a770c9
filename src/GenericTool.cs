/*
 * Static helpers for Unity scenes: squared and planar distances, signed angles, in-place vector
 * and local-position setters, scale "bump" tweens made by reshaping a tween's animation curve, a
 * screenshot-based fade, and hierarchy searches. The fade is a pair. FadeAndFakeScreenIn captures
 * the frame into a texture shown over the UI and hides scene roots. FadeAndFakeScreenOut
 * re-enables those roots and fades the texture away. Both work through shared singletons and
 * objects looked up by name, so those must exist in the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GenericTool
{
    public static readonly Vector3 Zero = Vector3.zero;
    #region QuaternionRotRight / QuaternionRotLeft
    /// <summary>
    /// Unity is left-handed, so +90° about Y turns clockwise seen from above: QuaternionRotRight *
    /// Vector3.forward gives Vector3.right. RotLeft gives Vector3.left, and SemiLeft points halfway
    /// between forward and left.
    /// </summary>
    public static Quaternion QuaternionRotRight = Quaternion.AngleAxis(90, new Vector3(0, 1, 0));   
    public static Quaternion QuaternionRotLeft = Quaternion.AngleAxis(-90, new Vector3(0, 1, 0));
    public static Quaternion QuaternionRotSemiLeft = Quaternion.AngleAxis(-45, new Vector3(0, 1, 0));
    #endregion

    public static int GetNavmeshMaskFromLayer(string layerName)
    {
        // Turns a layer index into a one-bit area mask, so index 3 gives 1 << 3 = 8.
        return 1 << NavMesh.GetNavMeshLayerFromName(layerName);
    }

    public static float GetDistanceSq(Vector3 one, Vector3 two)
    {
        // Skips the square root so callers can compare against a squared threshold; (0,0,0) to
        // (3,4,0) gives 25.
        return (
            (one.x - two.x) * (one.x - two.x) +
            (one.y - two.y) * (one.y - two.y) +
            (one.z - two.z) * (one.z - two.z));
    }

    public static float GetDistanceWithoutYSq(Vector3 one, Vector3 two)
    {
        // Measures only in the XZ plane: (1,5,1) to (4,9,5) gives 9 + 16 = 25, and the Y values
        // never matter.
        return (
            (one.x - two.x) * (one.x - two.x) +
            (one.z - two.z) * (one.z - two.z));
    }

    public static float GetDistanceWithoutY(Vector3 one, Vector3 two)
    {
        return
            Mathf.Sqrt((one.x - two.x) * (one.x - two.x) + (one.z - two.z) * (one.z - two.z));
    }

    public static float GetDistanceWithoutZ(Vector3 one, Vector3 two)
    {
        // Measures in the XY plane, ignoring depth.
        return
            Mathf.Sqrt((one.x - two.x) * (one.x - two.x) +
                       (one.y - two.y) * (one.y - two.y));
    }

    /// <summary>
    /// `this ref` writes back into the caller's variable, so it works only on an assignable Vector3
    /// and not on a property such as transform.position.
    /// </summary>
    public static void SetXZ(this ref Vector3 vector, Vector3 other)
    {
        vector = new Vector3(other.x, vector.y, other.z);
    }

    public static void SetX(this ref Vector3 vector, float x)
    {
        vector = new Vector3(x, vector.y, vector.z);
    }

    public static void SetY(this ref Vector3 vector, float y)
    {
        vector = new Vector3(vector.x, y, vector.z);
    }

    #region SetLocal
    public static void SetXLocal(this Transform transform, float x)
    {
        // localPosition returns a copy, so the whole vector is rebuilt with one axis replaced and
        // assigned back.
        transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
    }

    public static void SetYLocal(this Transform transform, float y)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
    }

    public static void SetZLocal(this Transform transform, float z)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
    }
    #endregion

    // Function qui permet de faire un .parent mais en preservant le scale intialiser par le prefab
    public static void SetParentNGUI(this GameObject child, GameObject parent)
    {
        // Assigning parent keeps the world transform, which rescales localScale against the new
        // parent. Restoring the saved local scale undoes that.
        Vector3 scaleInit = child.transform.localScale;
        child.transform.parent = parent.transform;
        child.transform.localScale = scaleInit;
    }

    public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
    {
        // atan2 of the sine part (cross product projected on n) over the cosine part (dot) gives
        // degrees in (-180, 180]. v1 = right, v2 = forward and n = up give atan2(-1, 0) = -90.
        return Mathf.Atan2(Vector3.Dot(n, Vector3.Cross(v1, v2)), Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
    }

    public static float GetDistanceAngle(float x, float y)
    {
        // Wraps a difference of radians into [-π, π]. With x = 0.1 and y = 2π - 0.1, the raw -6.08
        // becomes 0.2.
        return Mathf.Atan2(Mathf.Sin(x - y), Mathf.Cos(x - y));
    }

    #region Fonctions more set with the function interpretor

    public static void TweenScaleBump(GameObject gameObject, Vector3 scale, float timing = 0.3f, float maxScaleSize = 1.5f,
                                      float initialSizeX = 0.9f)
    {
        if (Math.Abs(scale.x - gameObject.transform.localScale.x) < 0.1f)
        {
            gameObject.transform.localScale *= 0.75f;
        }
        // The tween starts from this uniform size. The curve value is the interpolation factor, so
        // the 0.6 key above 1 overshoots the target, and the 0.9 key brings the value back below
        // it before the end.
        gameObject.transform.localScale = Vector3.one * initialSizeX;
        TweenScale tw = TweenScale.Begin(gameObject, timing, scale);
        tw.animationCurve.AddKey(0.6f, maxScaleSize);
        tw.animationCurve.AddKey(0.9f, 0.9f);
    }

    /// <summary>
    /// Set initial X1 and tweens it towards X0, .6f to 1.5f then shrink back to 0.9f
    /// </summary>
    public static void TweenScaleBumpOneY(GameObject gameObject, Vector3 scale, float timing = 0.3f,
    float maxScaleSize = 1.5f, float initialSizeX = 0.9f, float lower = 0.9f)
    {
        if (Math.Abs(scale.x - gameObject.transform.localScale.x) < 0.1f)
        {
            gameObject.transform.localScale *= 0.75f;
        }
        // Only Y starts away from the target, because X and Z are already set to their final
        // values, so the bump shows on one axis.
        gameObject.transform.localScale = new Vector3(scale.x, initialSizeX, scale.z);
        TweenScale tw = TweenScale.Begin(gameObject, timing, scale);
        tw.animationCurve.AddKey(0.6f, maxScaleSize);
        tw.animationCurve.AddKey(0.9f, lower);
    }

    /// <summary>
    /// maxValue is the overshoot key. With the default defaultScale the tween starts from zero
    /// scale.
    /// </summary>
    public static void TweenScaleBump2(GameObject gameObject, Vector3 scale, float timing = 0.3f, Vector3 defaultScale = new Vector3(), float maxValue = 1.22f)
    {
        // The default parameter is the zero vector, so the object grows from nothing. It peaks at
        // maxValue of the way at 46% of the time, then dips to 0.96 at 70%.
        gameObject.transform.localScale = defaultScale;
        TweenScale tw = TweenScale.Begin(gameObject, timing, scale);
        tw.animationCurve.AddKey(0.46f, maxValue);
        tw.animationCurve.AddKey(0.7f, 0.96f);
    }

    public static void TweenScaleBumpIn(GameObject gameObject, Vector3 scale)
    {
        if (Math.Abs(scale.x - gameObject.transform.localScale.x) < 0.1f)
        {
            gameObject.transform.localScale *= 0.75f;
        }
        gameObject.transform.localScale = Vector3.one * 0.9f;

        TweenScale tw = TweenScale.Begin(gameObject, 0.2f, scale);
        // AnimationCurve.AddKey fails when a key already exists at that time, so the first key is
        // removed before the curve is made to start at 1.
        tw.animationCurve.RemoveKey(0);
        tw.animationCurve.AddKey(0f, 1f);
        // The shape jumps straight to the target, falls to a quarter of the way at 30%, and
        // overshoots to 1.25 at 85%.
        tw.animationCurve.AddKey(0.3f, 0.25f);
        tw.animationCurve.AddKey(0.85f, 1.25f);

        gameObject.transform.localScale = Vector3.one;
    }

    public static void TweenBumpButton(GameObject gameObject)
    {
        gameObject.transform.localScale = Vector3.zero;
        // The curve starts at 1, so the button appears at full size at once, dips to 0.9 at 20% of
        // the time, then settles.
        TweenScale tw = TweenScale.Begin(gameObject, 0.15f, Vector3.one * 0.6109194f);
        tw.animationCurve.RemoveKey(0);
        tw.animationCurve.AddKey(0f, 1f);
        tw.animationCurve.AddKey(0.2f, 0.9f);
        // Ignoring time scale lets the bump play while the game is paused with timeScale 0.
        tw.ignoreTimeScale = true;
    }

    public static TweenScale TweenBumpBounce(GameObject target, float tweenTiming = 0.15f, float initialKey = 1f, float mediumKey= 0.9f, bool ignoreTimeScale = true)
    {
        Vector3 newScale = target.transform.localScale;
        // The object's current scale becomes the tween target, and from is then forced to zero, so
        // any scale grows in from nothing. The tween is returned so the caller can tune it
        // further.
        TweenScale scale = TweenScale.Begin(target, tweenTiming, newScale);

        scale.from = Vector3.zero;
        scale.animationCurve.RemoveKey(0);
        scale.animationCurve.AddKey(0f, initialKey);
        scale.animationCurve.AddKey(0.25f, mediumKey);
        scale.ignoreTimeScale = ignoreTimeScale;

        return scale;
    }

    public static void TweenFadeOff(GameObject gameObject)
    {
        // Fades to transparent and shrinks to three quarters size over the same 0.15 s.
        TweenAlpha.Begin(gameObject, 0.15f, 0f);
        TweenScale.Begin(gameObject, 0.15f, Vector3.one * 0.75f);
        TweenAlpha.Begin(gameObject, 0.15f, 0f);
    }
    #endregion

    #region FadeOut
    /// <summary>
    /// Display image and do a fake screen shot of the game before hide everything
    /// </summary>
    public static IEnumerator FadeAndFakeScreenIn(bool disableComponent = true)
    {
        // Must run as a coroutine. Waiting for the end of the frame makes the capture happen after
        // the frame has been rendered.
        yield return new WaitForEndOfFrame();

        RenderTexture renderTexture2D = CaptureScreen();

        LevelCreation.Instance.DarkMoney = true;

        UIRoot treeUIRoot = GameObject.Find("Root_ColorWar").GetComponent<UIRoot>();
        UITexture texture = GameObject.Find("FakeTexture").GetComponent<UITexture>();

        if (texture.mainTexture != null)
        {
            // Frees the previous capture before the new one is assigned.
            UnityEngine.Object.Destroy(texture.mainTexture);
        }

        texture.enabled = true;
        texture.alpha = 1;
        texture.mainTexture = renderTexture2D;
        texture.height = treeUIRoot.manualHeight;
        // Sizes the texture to fill the virtual screen: manualHeight 720 and aspect 16/9 give a
        // width of 1280.
        texture.width = (int) (treeUIRoot.manualHeight*treeUIRoot.GetComponentInChildren<Camera>().aspect);

        TweenAlpha.Begin(LevelCreation.Instance.BackgroundGrey.gameObject, 0, 0);
        LevelCreation.Instance.BackgroundGrey.alpha = 0.0f;

        if (disableComponent)
        {
            DisabledManager.Instance.DisableObject("FrontUI");
            // FrontUI is hidden one frame before the other roots.
            yield return new WaitForEndOfFrame();

            DisabledManager.Instance.DisableObject("Code");
            DisabledManager.Instance.DisableObject("Root_Gameplay");
        }

        yield break;
    }

    public static void FadeAndFakeScreenOut()
    {
        // The real scene is enabled first, so it is already visible under the fake texture when
        // the texture fades.
        DisabledManager.Instance.EnabledObject("Code");
        DisabledManager.Instance.EnabledObject("Root_Gameplay");
        DisabledManager.Instance.EnabledObject("FrontUI");

        // A static class cannot run coroutines, so the singleton's MonoBehaviour runs the fade.
        DisabledManager.Instance.StartCoroutine(FadeAndFakeScreenOutEnumerator());
    }

    public static IEnumerator FadeAndFakeScreenOutEnumerator()
    {
        yield return new WaitForSeconds(0.3f);
        LevelCreation.Instance.RealCreationMapHidden = false;

        UITexture texture = GameObject.Find("FakeTexture").GetComponent<UITexture>();

        TweenAlpha.Begin(texture.gameObject, 0.2f, 0f);
        // Waits out the 0.2 s alpha tween before disabling the texture, so the fade finishes.
        yield return new WaitForSeconds(0.2f);
        texture.enabled = false;
        LevelCreation.Instance.BlockMapModification = false;

        MenusManager.Instance.IsUsed = false;

        yield break;
    }


    private static RenderTexture CaptureScreen()
    {
        return DrawToTexture();
    }

    private static RenderTexture DrawToTexture()
    {
        Camera finalScreenShotCamera = null;
        // The loop does not stop at a match, so the last camera tagged FinalCamera is used.
        foreach (Camera camera in Camera.allCameras)
        {
            if (camera.tag == "FinalCamera")
            {
                finalScreenShotCamera = camera;
            }
        }

        RenderTexture rt = new RenderTexture((int)finalScreenShotCamera.pixelWidth, (int)finalScreenShotCamera.pixelHeight, 24, RenderTextureFormat.ARGBHalf);
        rt.filterMode = FilterMode.Trilinear;

        // The main camera renders into the texture first and the final camera renders over it, so
        // its output lies on top. Setting targetTexture back to null returns each camera to the
        // screen.
        Camera.main.targetTexture = rt;
        Camera.main.Render();
        Camera.main.targetTexture = null;

        finalScreenShotCamera.targetTexture = rt;
        finalScreenShotCamera.Render();
        finalScreenShotCamera.targetTexture = null;

        return rt;
    }
    #endregion

    #region Find Component
    public static T GetComponentInChildren<T>(Transform parent) where T : Component
    {
        // Depth-first and pre-order, excluding parent itself. A child's whole subtree is searched
        // before its next sibling. Returns the first match, or null if none is found.
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform transform = parent.GetChild(i);
            T component = transform.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
            T childComponent = GetComponentInChildren<T>(transform);
            if (childComponent != null)
            {
                return childComponent;
            }
        }
        return null;
    }

    public static List<T> GetComponentsInChildren<T>(Transform parent) where T : Component
    {
        List<T> listComponents = new List<T>();

        // Unlike the single-result search, this includes parent itself. It collects at most one
        // component per transform, in pre-order, and returns an empty list when nothing matches.
        T component = parent.GetComponent<T>();
        if (component != null)
        {
            listComponents.Add(component);
        }

        for (int i = 0; i < parent.childCount; i++)
        {
            Transform transform = parent.GetChild(i);
            listComponents.AddRange(GetComponentsInChildren<T>(transform));
        }
        return listComponents;
    }

    public static Transform FindInChildren(Transform parent, string name)
    {
        // A null or empty name returns parent itself.
        if (String.IsNullOrEmpty(name))
            return parent;
        return FindChildrenRecursively(parent, name);
    }

    public static Transform FindChildrenRecursively(Transform parent, string name)
    {
        // Unity's GetComponentsInChildren includes parent itself and, by default, skips inactive
        // objects, so a matching parent is returned. Hidden children are never found.
        Transform[] transforms = parent.GetComponentsInChildren<Transform>();
        foreach (Transform transform in transforms)
        {
            if (transform.name == name)
                return transform;
        }
        return null;
    }
    #endregion
}
