/*
 * Plays a named audio item when a chosen UI event fires; each handler checks that the component is
 * enabled and that the event matches the one configured trigger.
 */
using UnityEngine;

public class AudioItemPlayer : MonoBehaviour
{
	public enum Trigger
	{
		OnStart,
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease
	}

	public string AudioItem;

	public Trigger trigger = Trigger.OnClick;

	private void Start()
	{
		if (enabled && trigger == Trigger.OnStart)
		{
			AudioController.Play(AudioItem);
		}
	}

	private void OnHover(bool isOver)
	{
		// OnHover and OnPress each serve two triggers, chosen by the bool: true for over or press,
		// false for out or release.
		if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)))
		{
			AudioController.Play(AudioItem);
		}
	}

	private void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)))
		{
			AudioController.Play(AudioItem);
		}
	}

	private void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			AudioController.Play(AudioItem);
		}
	}
}
