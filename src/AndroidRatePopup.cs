/*
 * Shows a yes/no/later rating prompt through GenericPopup and passes each answer to RateUtils; a
 * yes also opens the game's store page.
 */
using System;
using UnityEngine;

public class AndroidRatePopup : MonoBehaviour
{
	private static readonly Action _onRatedAction = delegate
	{
		Application.OpenURL("market://details?id=com.pelnerix.tactilwar");
		RateUtils.OnRatedResult();
	};

	private static readonly Action _onRemindAction = delegate
	{
		RateUtils.OnRemindResult();
	};

	private static readonly Action _onDeclinedAction = delegate
	{
		RateUtils.OnDeclineResult();
	};

	/// <summary>
	/// The popup coroutine runs on NetworkWrapper's instance, so no instance of this component is
	/// needed.
	/// </summary>
	public static void ShowRatePopup()
	{
		NetworkWrapper.Instance.StartCoroutine(GenericPopup.CreatePopup("We need you !", "If you like this game, don't forget to rate it", GenericPopup.PopupType.YesNoLater, _onRatedAction, _onDeclinedAction, _onRemindAction));
	}
}
