/*
 * Holds the UI references and replay data of one debrief entry, which ButtonShowReplay reads from
 * its parent. On enable, it moves ColoredArea onto the marker for the entry's area type and tints
 * it with the player's color.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class DebriefItem : MonoBehaviour
{
	public UILabel LabelPseudo;
	public UILabel LabelDate;
	public UILabel LabelXP;
	public UILabel LabelMedals;
	public UILabel LabelDefeat;
	public UILabel LabelRank;
	public UILabel LabelPlusRank;

	public string SoldierSkin;

	public GameObject Victory;
	public GameObject Defeat;
	public SimpleJSON.JSONNode Description;

	public int ColorIndex;

	public List<UISprite> AreasLeft;
	public List<UISprite> AreasRight;

    public UISprite Flag;
	public UISprite Medal;

	public List<UISprite> SpriteEnemies;
	public List<UISprite> SpritesPlayer;

	public GameObject RevengeButton;
	public GameObject RevengeNotAvailable;
	public GameObject RIP;

    public UISprite ColoredArea;
    public Transform[] AreaPositions;
    public GameObject[] Stars;
    public UISprite SpriteLeague;

    public int AreaID;

    private bool m_initialized = false;

    /// <summary>
    /// Placement runs once. If MacroLevelCommon has no areas yet, the method returns without
    /// setting m_initialized, so a later enable tries again.
    /// </summary>
    private void OnEnable()
    {
        //delay: init is done deferred
        if (MacroLevelCommon.Instance == null || MacroLevelCommon.Instance.Areas.Count == 0)
        {
            return;
        }

        if (m_initialized == true)
        {
            return;
        }

        m_initialized = true;

        int areaId = AreaID;
        // An AreaID past the end of the area list falls back to area 0.
        if (areaId >= MacroLevelCommon.Instance.Areas.Count)
        {
            areaId = 0;
        }

        int areaType = 0;
        if (areaId < MacroLevelCommon.Instance.Areas.Count)
        {
            areaType = MacroLevelCommon.Instance.Areas[areaId].AreaId;
        }

        // Area types index AreaPositions from 1: AreaId 1 uses AreaPositions[0].
        ColoredArea.transform.position = AreaPositions[areaType - 1].transform.position;
        ColoredArea.color = GameTools.Player.Color;
    }
}
