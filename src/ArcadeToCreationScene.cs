/*
 * Sets up a win or lost screen. Awake picks the texture and mask from the static Win flag, tints
 * the material with both players' colours and sets a random tip label. Update pulses a timer
 * sprite, and OnDestroy unloads the four textures and clears Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArcadeToCreationScene : MonoBehaviour {

    public static ArcadeToCreationScene Instance = null;
    /// <summary>
    /// Read only in Awake, so it must be set before this object wakes; changing it later does not
    /// swap the images.
    /// </summary>
    public static bool Win = false;

    public UITexture Texture;

    public Texture2D TextureWin;
    public Texture2D TextureLost;

    public Texture2D MaskWin;
    public Texture2D MaskLost;

    public UILabel Label;

    public UIWidget[] ObjectsToReload;

    public UISprite SpriteTimer;

    private float m_lastLoadingChange = 0.0f;
    private int m_currentIndex = 0;

    void OnDestroy()
    {
        Resources.UnloadAsset(this.TextureWin);
        Resources.UnloadAsset(this.TextureLost);
        Resources.UnloadAsset(this.MaskWin);
        Resources.UnloadAsset(this.MaskLost);
        Instance = null;
    }

    void Awake()
    {
        Instance = this;

        Texture2D texture = TextureWin;
        Texture2D mask = MaskWin;

        if (!Win)
        {
            texture = TextureLost;
            mask = MaskLost;
        }

        // Each colour is set only when its player exists; otherwise the material keeps whatever
        // colour it already held.
        if(GameTools.Player != null)
        {
            Texture.material.SetColor("_MyColor", GameTools.PlayerColor);
        }

        if(LevelAttack.PlayerToAttack != null)
        {
            Texture.material.SetColor("_TheirColor", LevelAttack.PlayerToAttack.Color);
        }
        Texture.material.SetTexture("_MaskTex", mask);
        Texture.mainTexture = texture;
      
        // The int overload of Random.Range excludes the upper bound, so i is 0, 1 or 2. A win
        // shows Tip_17 to Tip_19 and a loss Tip_20 to Tip_22; for example, a loss with i = 1 gives
        // Tip_21.
        int i = Random.Range(0, 3);
        if (Win)
        {
            if (GameTools.Player != null)
            {
                Label.GetComponent<UILabelParameters>().Parameters = new List<string>();
                Label.GetComponent<UILabelParameters>().Parameters.Add(GameTools.Player.Name);
            }
            Label.text = "Tip_" + (17 + i);
        }
        else
        {
            if (LevelAttack.PlayerToAttack != null)
            {
                Label.GetComponent<UILabelParameters>().Parameters = new List<string>();
                Label.GetComponent<UILabelParameters>().Parameters.Add(LevelAttack.PlayerToAttack.Name);
            }
            Label.text = "Tip_" + (20 + i);
        }
    }

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        // Uses real time, so a zero Time.timeScale does not stop it. Every 0.1 s the counter
        // advances and the sprite alternates between scale 1.0 on odd counts and 1.5 on even ones.
        if (Time.realtimeSinceStartup - m_lastLoadingChange > 0.1f)
        {
            m_lastLoadingChange = Time.realtimeSinceStartup;
            m_currentIndex++;

            float scale = m_currentIndex % 2 == 1 ? 1.0f : 1.5f;
            SpriteTimer.transform.localScale = Vector3.one * scale;
        }
	}
}
