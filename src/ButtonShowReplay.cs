/*
 * Launches a replay of the attack shown in a debrief entry. The click takes the shared revenge
 * lock and fades out. After one second it copies the parent DebriefItem's data into
 * LevelAttackReplay and related statics, then loads LevelAttack in replay mode.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class ButtonShowReplay : MonoBehaviour
{
	public string DateStr;
	public string DateParameter;
	public int AttackerStep;

	public void ShowReplay()
	{
        if (ButtonRevenge.LockRevengeStarted)
        {
            return;
        }

        // This is the same static lock that ButtonRevenge uses, so a revenge and a replay cannot
        // both start.
        ButtonRevenge.LockRevengeStarted = true;

		AudioController.Play("Gui_Click_Gen");
		CameraFade.StartAlphaFade(Color.black, false, 1.5f, 0.0f);
		StartCoroutine(StartReplay());
		collider.enabled = false;
	}

	private IEnumerator StartReplay()
	{
		yield return new WaitForSeconds(1.0f);
		GameObject parent = transform.parent.gameObject;
		DebriefItem debrief = parent.GetComponent<DebriefItem>();

		LevelAttackReplay.ReplaysDescription = debrief.Description;
		LevelAttackReplay.PlayerAttacker = debrief.LabelPseudo.text;
		SkinMacroBuilder.Reversed = true;
		SkinMacroBuilder.SoldierSkin = debrief.SoldierSkin;
		LevelAttackReplay.AttackerStep = AttackerStep;
		LevelAttackReplay.DateParameter = DateParameter;
		LevelAttackReplay.DateStr = DateStr;
		LevelAttack.ReplayMode = true;

        GameTools.EnemyColor = GameTools.PlayerColor;

        // The enemy takes the player's usual color. If the attacker's color index equals the
        // player's own, the player is shown with the next index so the two sides differ; for
        // example, both at 3 gives the player color 4.
        if (debrief.ColorIndex == GameTools.Player.ColorID)
        {
            GameTools.Player.Color = ColorTool.GetColorFromIndex(debrief.ColorIndex + 1);
        }
        else
        {
            GameTools.Player.Color = ColorTool.GetColorFromIndex(debrief.ColorIndex);
        }
        
        Analytics.Instance.StartLoadingScreen(Analytics.LoadingScreenType.CreationToDebrief);
		ScenesManager.ForcedAwake = true;

		LoadingScreen.LoadLevel("LevelAttack");
	}


}
