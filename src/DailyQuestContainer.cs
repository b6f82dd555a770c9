using System.Collections;
using UnityEngine;

/// <summary>
/// Shows one daily quest: its title, its reward and its progress. When the reward is collected, it
/// gives the player one key.
/// </summary>
public class DailyQuestContainer : MonoBehaviour
{
	public DailyQuest DailyQuest;

	public UILabel Title;

	public UILabel Description;

	public UIButton RewardButton;

	public UIGrid RewardGrid;

	public GameObject StepsParent;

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
		// A colour value of -1 means no colour; any other value adds the translated colour name as
		// a parameter for the title label.
		if (DailyQuest.QuestColor != -1)
		{
			UILabelParameters uILabelParameters = Title.GetComponent<UILabelParameters>();
			if (uILabelParameters == null)
			{
				uILabelParameters = Title.gameObject.AddComponent<UILabelParameters>();
			}
			uILabelParameters.Parameters = new System.Collections.Generic.List<string>();
			string translationFor = TranslationBase.Instance.GetTranslationFor("Color_" + DailyQuest.QuestColor);
			uILabelParameters.Parameters.Add(translationFor);
		}
		Title.text = DailyQuest.ID;
		// Only one reward type can be set, so at most one of these four counts is above zero.
		int num = ((DailyQuest.DailyRewardType == DailyRewardType.XP) ? DailyQuest.rewardCount : 0);
		int num2 = ((DailyQuest.DailyRewardType == DailyRewardType.SOFT) ? DailyQuest.rewardCount : 0);
		int num3 = ((DailyQuest.DailyRewardType == DailyRewardType.HARD) ? DailyQuest.rewardCount : 0);
		int num4 = ((DailyQuest.DailyRewardType == DailyRewardType.CARD) ? DailyQuest.rewardCount : 0);
		FinishObj.SetActive(value: false);
		XSprite.SetActive(value: true);
		RewardButton.gameObject.SetActive(DailyQuest.State == SuccesState.Unlocked);
		RewardButton.enabled = DailyQuest.State == SuccesState.Unlocked;
		// The reward graphic is shown only while the quest is still locked.
		RewardRect.SetActive(DailyQuest.State == SuccesState.Locked);
		if (DailyQuest.State == SuccesState.Completed)
		{
			// Completed quests get the faded styling and stop here; card counts are not passed to
			// the complete-state view.
			InitialiseCompleteState(num3, num, num2);
			m_initialised = true;
			return;
		}
		// A single space keeps the label blank when every count is zero.
		RewardCountLabel.text = " ";
		if (num > 0)
		{
			RewardCountLabel.text = num.ToString();
		}
		if (num2 > 0)
		{
			RewardCountLabel.text = num2.ToString();
		}
		if (num3 > 0)
		{
			RewardCountLabel.text = num3.ToString();
		}
		if (num4 > 0)
		{
			RewardCountLabel.text = num4.ToString();
		}
		XPRewardObj.SetActive(num > 0);
		SCRewardObj.SetActive(num2 > 0);
		HCRewardObj.SetActive(num3 > 0);
		m_initialised = true;
	}

	private void InitialiseCompleteState(int HCCount, int xpCount, int SoftCount)
	{
		// Faded colours used for rewards that have already been claimed.
		Color color = new Color(0.8156863f, 0.8156863f, 0.8156863f, 0.45882353f);
		Color color2 = new Color(0.3529412f, 0.34509805f, 0.3372549f, 0.3529412f);
		FinishObj.SetActive(value: true);
		Color playerColor = GameTools.PlayerColor;
		playerColor.a = 0.5f;
		FinishObj.GetComponentInChildren<UILabel>().effectColor = playerColor;
		FinishObj.GetComponentInChildren<UILabel>().color = GameTools.PlayerColor;
		// A random tilt of -10 to 9 degrees and a random offset, because the integer Random.Range
		// excludes its upper bound.
		FinishObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, Random.Range(-10, 10)));
		FinishObj.transform.localPosition += new Vector3(Random.Range(-20, 20), Random.Range(-10, 20), 0f);
		RewardCountLabel.color = color2;
		UIWidget[] componentsInChildren = XSprite.GetComponentsInChildren<UIWidget>();
		foreach (UIWidget uIWidget in componentsInChildren)
		{
			uIWidget.color = color2;
		}
		KeyLabel.GetComponent<UIWidget>().color = color2;
		KeySprite.GetComponent<UIWidget>().color = color2;
		KeyX.GetComponent<UIWidget>().color = color2;
		XPRewardObj.GetComponent<UILabel>().color = color2;
		XPRewardObj.GetComponent<UILabel>().effectColor = color;
		SCRewardObj.GetComponent<UIWidget>().color = color;
		HCRewardObj.GetComponent<UIWidget>().color = color;
		XPRewardObj.SetActive(xpCount > 0);
		SCRewardObj.SetActive(SoftCount > 0);
		HCRewardObj.SetActive(HCCount > 0);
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
			// Polls the quest every frame and shows the reward button once the quest changes to
			// Unlocked.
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
		// A threshold of 0 is guarded to avoid a division by zero; in that case the bar shows 0
		// and the label shows "0/1".
		float num = ((tresholdValue != 0) ? ((float)currentValue / (float)tresholdValue) : 0f);
		if (DailyQuest.State == SuccesState.Unlocked || DailyQuest.State == SuccesState.Completed)
		{
			ProgressLabel.text = " ";
			ProgressBar.value = 1f;
		}
		else
		{
			ProgressLabel.text = ((tresholdValue == 0) ? "0/1" : (currentValue.ToString() + "/" + tresholdValue));
			if (tresholdValue == 0)
			{
				ProgressBar.value = 0f;
			}
			else
			{
				ProgressBar.value = (float)currentValue / (float)tresholdValue;
			}
		}
	}

	public void GetReward()
	{
		// Hides the button before collecting, so a second tap cannot claim the reward twice.
		RewardButton.enabled = false;
		RewardButton.gameObject.SetActive(false);
		DailyQuest.OnCollectReward();
		StartCoroutine(SuccessAnimation());
		// The key count is raised locally, saved to the server, and then passed to the level
		// screen.
		GameTools.Player.Keys++;
		NetworkWrapper.Instance.SetPlayerData(GameTools.Player.Name, GameTools.GetPlayerHash(), "Keys", GameTools.Player.Keys);
		LevelCreation.KeysToAdd++;
		LevelCreation.Instance.UpdateKeys();
	}

	public IEnumerator SuccessAnimation()
	{
		FinishObj.SetActive(value: true);
		// Runs Initialise again so the quest's new state restyles the entry before the bump
		// animation plays.
		Initialise();
		yield return new WaitForSeconds(0.2f);
		GenericTool.TweenScaleBumpIn(base.gameObject, Vector3.one);
	}
}
