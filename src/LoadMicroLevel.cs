/*
 * On press, this can fill all twelve CommonLoader item slots with the special item named by the
 * ItemTerrains label. It then either loads LevelToLoad directly through ScenesManager or, when
 * UseVSScreen is set, reads a versus level number from the VSLevel label. In that case, after one
 * second, it loads VersusScene with that number and LevelToLoad as the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadMicroLevel : MonoBehaviour
{
	public string LevelToLoad = "LevelSelection";
	public bool UseVSScreen = true;
	public bool SetTerrains = true;

	/// <summary>
	/// The versus level is read in OnPress and passed to VersusScene by LoadLevel.
	/// </summary>
	int VsLevelID;

	void OnPress(bool isPressed)
	{
	    if (isPressed)
		{
            if (SetTerrains)
            {
                CommonLoader.SpecialItem[] itemsSet = new CommonLoader.SpecialItem[12];

                // Label text other than the four listed names leaves every slot as None.
                CommonLoader.SpecialItem specialItem = CommonLoader.SpecialItem.None;
                switch(GameObject.Find("ItemTerrains").GetComponent<UILabel>().text)
                {
                    case "Bomb":
                        specialItem = CommonLoader.SpecialItem.Bomb;
                        break;
                        
                    case "Geyser":
                        specialItem = CommonLoader.SpecialItem.Geyser;
                        break;
                        
                    case "DalleTrap":
                        specialItem = CommonLoader.SpecialItem.DalleTrap;
                        break;
                        
                    case "Tesla":
                        specialItem = CommonLoader.SpecialItem.Tesla;
                        break;
                }

                for (int i = 0; i < 12; ++i)
                {
                    itemsSet[i] = specialItem;
                }
                CommonLoader.ItemsSet = itemsSet;
            }

			if (UseVSScreen == true)
			{
				UILabel vsLevelsLabel = GameObject.Find("VSLevel").GetComponent<UILabel>();

				VsLevelID = 0;
				// Non-numeric label text leaves VsLevelID at 0, since TryParse writes 0 on
				// failure.
				int.TryParse(vsLevelsLabel.text, out VsLevelID);

				StartCoroutine(LoadLevel());
			}
			else
			{
				ScenesManager.LoadMicroLevel(LevelToLoad);
			}
		}
	}

	private IEnumerator LoadLevel()
	{
		yield return new WaitForSeconds(1.0f);

		VersusScene.VersusToLoad = VsLevelID;
		VersusScene.SceneToLoad = LevelToLoad;

		Application.LoadLevel("VersusScene");
	}
}
