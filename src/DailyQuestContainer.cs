/*
 * Displays one daily quest's title, reward and progress, and lets the player collect the reward.
 * Initialise builds the view from the quest's state and gives completed quests a faded look with a
 * tilted finish stamp. Update then watches the quest state, enables the reward button when the
 * state becomes Unlocked, and refreshes the progress bar every frame. GetReward collects through
 * the quest, grants one key, saves it through NetworkWrapper and re-runs Initialise inside the
 * success animation.
 */
using System.Collections;
using UnityEngine;

public class DailyQuestContainer : MonoBehaviour
{
	public DailyQuest DailyQuest;

	public UILabel Title;

	public UILabel Description;

	public UIButton RewardButton;

	public UIGrid RewardGrid;

	public GameObject StepsParent;

	/// <summary>
	/// The last state the view was built for; Update compares it with the quest state to detect
	/// changes.
	/// </summary>
	public SuccesState UIState;

	public UILabel RewardCountLabel;

	public GameObject XPRewardObj;

	public GameObject SCRewardObj;

	public GameObject HCRewardObj;

	public GameObject FinishObj;

	public GameObject IconAtt;

	public GameObject IconDef;

	public GameObject IconPro;

	public GameObject KeySprite;

	public GameObject KeyX;

	public GameObject KeyLabel;

	public GameObject XSprite;

	public GameObject RewardRect;

	public UISlider ProgressBar;

	public UILabel ProgressLabel;

	public TextAsset File;

	private bool m_initialised;

	public void Initialise()
	{
		UIState = DailyQuest.State;
		// A QuestColor of -1 skips this; otherwise the translated colour name becomes the title's
		// only label parameter, replacing any earlier list.
		if (DailyQuest.QuestColor != -1)
		{
			UILabelParameters labelParameters = Title.GetComponent<UILabelParameters>();
			if (labelParameters == null)
			{
				labelParameters = Title.gameObject.AddComponent<UILabelParameters>();
			}
			labelParameters.Parameters = new System.Collections.Generic.List<string>();
			labelParameters.Parameters.Add(TranslationBase.Instance.GetTranslationFor("Color_" + DailyQuest.QuestColor));
		}
		Title.text = DailyQuest.ID;
		// Only the count that matches the reward type is non-zero, e.g. a SOFT reward of 50 gives
		// softCount 50 and 0 for the other three.
		int xpCount = DailyQuest.DailyRewardType == DailyRewardType.XP ? DailyQuest.rewardCount : 0;
		int softCount = DailyQuest.DailyRewardType == DailyRewardType.SOFT ? DailyQuest.rewardCount : 0;
		int hardCount = DailyQuest.DailyRewardType == DailyRewardType.HARD ? DailyQuest.rewardCount : 0;
		int cardCount = DailyQuest.DailyRewardType == DailyRewardType.CARD ? DailyQuest.rewardCount : 0;
		FinishObj.SetActive(false);
		XSprite.SetActive(true);
		// The reward button shows only when the quest is Unlocked, and the reward box only when it
		// is Locked.
		RewardButton.gameObject.SetActive(DailyQuest.State == SuccesState.Unlocked);
		RewardButton.enabled = DailyQuest.State == SuccesState.Unlocked;
		RewardRect.SetActive(DailyQuest.State == SuccesState.Locked);
		if (DailyQuest.State == SuccesState.Completed)
		{
			InitialiseCompleteState(hardCount, xpCount, softCount);
			m_initialised = true;
			return;
		}
		// Starts as a space; any non-zero count overwrites it, and a CARD count shows a number
		// with no reward icon.
		RewardCountLabel.text = " ";
		if (xpCount > 0)
		{
			RewardCountLabel.text = xpCount.ToString();
		}
		if (softCount > 0)
		{
			RewardCountLabel.text = softCount.ToString();
		}
		if (hardCount > 0)
		{
			RewardCountLabel.text = hardCount.ToString();
		}
		if (cardCount > 0)
		{
			RewardCountLabel.text = cardCount.ToString();
		}
		XPRewardObj.SetActive(xpCount > 0);
		SCRewardObj.SetActive(softCount > 0);
		HCRewardObj.SetActive(hardCount > 0);
		m_initialised = true;
	}

	private void InitialiseCompleteState(int HCCount, int xpCount, int SoftCount)
	{
		// Fixed faded tints: the dark one for labels and markers, the light one for reward icons
		// and the XP outline.
		Color lightFadedColor = new Color(0.8156863f, 0.8156863f, 0.8156863f, 0.45882353f);
		Color darkFadedColor = new Color(0.3529412f, 0.34509805f, 0.3372549f, 0.3529412f);
		FinishObj.SetActive(true);
		Color playerColor = GameTools.PlayerColor;
		playerColor.a = 0.5f;
		FinishObj.GetComponentInChildren<UILabel>().effectColor = playerColor;
		FinishObj.GetComponentInChildren<UILabel>().color = GameTools.PlayerColor;
		// Tilts the finish stamp by up to about 10 degrees and nudges it; the offset is added to
		// the current position, so every call moves the stamp further.
		FinishObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, Random.Range(-10, 10)));
		FinishObj.transform.localPosition += new Vector3(Random.Range(-20, 20), Random.Range(-10, 20), 0f);
		RewardCountLabel.color = darkFadedColor;
		foreach (UIWidget widget in XSprite.GetComponentsInChildren<UIWidget>())
		{
			widget.color = darkFadedColor;
		}
		KeyLabel.GetComponent<UIWidget>().color = darkFadedColor;
		KeySprite.GetComponent<UIWidget>().color = darkFadedColor;
		KeyX.GetComponent<UIWidget>().color = darkFadedColor;
		XPRewardObj.GetComponent<UILabel>().color = darkFadedColor;
		XPRewardObj.GetComponent<UILabel>().effectColor = lightFadedColor;
		SCRewardObj.GetComponent<UIWidget>().color = lightFadedColor;
		HCRewardObj.GetComponent<UIWidget>().color = lightFadedColor;
		XPRewardObj.SetActive(xpCount > 0);
		SCRewardObj.SetActive(SoftCount > 0);
		HCRewardObj.SetActive(HCCount > 0);
		// Unlike the open state, a card count is not written here, so the label keeps its earlier
		// text.
		if (xpCount > 0)
		{
			RewardCountLabel.text = xpCount.ToString();
		}
		if (SoftCount > 0)
		{
			RewardCountLabel.text = SoftCount.ToString();
		}
		if (HCCount > 0)
		{
			RewardCountLabel.text = HCCount.ToString();
		}
	}

	public void Update()
	{
		if (m_initialised)
		{
			// Only a change into Unlocked updates the widgets; other changes just record the new
			// state.
			if (UIState != DailyQuest.State)
			{
				UIState = DailyQuest.State;
				if (UIState == SuccesState.Unlocked)
				{
					RewardButton.enabled = true;
					RewardButton.gameObject.SetActive(true);
					RewardRect.SetActive(false);
				}
			}
			UpdateProgressBar();
		}
	}

	public void UpdateProgressBar()
	{
		int tresholdValue = DailyQuest.TresholdValue;
		int currentValue = DailyQuest.GetCurrentValue();
		// Unlocked and Completed quests show a full bar with no text.
		if (DailyQuest.State == SuccesState.Unlocked || DailyQuest.State == SuccesState.Completed)
		{
			ProgressLabel.text = " ";
			ProgressBar.value = 1f;
		}
		else
		{
			// A zero threshold shows "0/1" and an empty bar instead of dividing by zero; otherwise
			// 3 of 5 shows "3/5" and a bar at 0.6.
			ProgressLabel.text = ((tresholdValue == 0) ? "0/1" : (currentValue.ToString() + "/" + tresholdValue));
			if (tresholdValue == 0)
			{
				ProgressBar.value = 0f;
			}
			else
			{
				ProgressBar.value = (float)currentValue / tresholdValue;
			}
		}
	}

	public void GetReward()
	{
		// Hiding the button first stops a second tap from collecting twice.
		RewardButton.enabled = false;
		RewardButton.gameObject.SetActive(false);
		DailyQuest.OnCollectReward();
		StartCoroutine(SuccessAnimation());
		// Each collection grants one key, saves the new total under the player's name and hash,
		// and queues one key for LevelCreation to display.
		GameTools.Player.Keys++;
		NetworkWrapper.Instance.SetPlayerData(GameTools.Player.Name, GameTools.GetPlayerHash(), "Keys", GameTools.Player.Keys);
		LevelCreation.KeysToAdd++;
		LevelCreation.Instance.UpdateKeys();
	}

	/// <summary>
	/// Rebuilds the view from the quest's new state, then bump-scales the panel after 0.2 seconds.
	/// </summary>
	public IEnumerator SuccessAnimation()
	{
		FinishObj.SetActive(true);
		Initialise();
		yield return new WaitForSeconds(0.2f);
		GenericTool.TweenScaleBumpIn(gameObject, Vector3.one);
	}
}
