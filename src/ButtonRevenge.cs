/*
 * Starts a revenge attack against a listed player. A click fades the screen to black and, at the
 * same time, requests that player's data from the server. The coroutine waits for the reply, hands
 * the opponent to LevelAttack and loads that scene. A failed request undoes the fade and
 * re-enables the button.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class ButtonRevenge : MonoBehaviour
{
	public string PlayerName;
	public int PlayerID;
	public string PlayerVersion; //Special Mobile

    /// <summary>
    /// This static lock is shared with ButtonShowReplay and LevelCreation_Menu; while it is set,
    /// further revenge and replay clicks are ignored.
    /// </summary>
    public static bool LockRevengeStarted = false;

    public void ClickRevenge()
    {
        if (LockRevengeStarted)
        {
            return;
        }

        //Special Mobile
        if (GameTools.IsSuperiorVersion(PlayerVersion))
        {
            // When GameTools judges PlayerVersion superior, an upgrade prompt is shown instead,
            // and neither the lock nor the fade is started.
            GameObject upgradeAlert = GameObjectExtension.Instantiate("SoftUpgrade", new Vector3(-5000.0f, 5000.0f, 0), Quaternion.identity);
            upgradeAlert.GetComponent<SoftUpgrade>().SetText("Replay_Update");
            return;
        }

        LockRevengeStarted = true;

		StartCoroutine(StartRevenge());
		NetworkWrapper.Instance.GetPlayer(PlayerName, PlayerReceived);
		collider.enabled = false;
	}

	void PlayerReceived(HttpServiceJSONCall.ConnectionState state, JSONNode result)
	{
		if (state.Status == HttpServiceJSONCall.ConnectionStateStatus.Success)
		{
			m_player = new NetworkPlayer(result);
		}
		else
		{
			// Without the opponent there is no attack: the fade is taken back and the lock let go.
			StopAllCoroutines();
			CameraFade.StartAlphaFade(Color.black, true, 0.3f, 0.0f);
			LockRevengeStarted = false;
			collider.enabled = true;
		}
	}

	private IEnumerator StartRevenge()
	{
		GameTools.Player.AddRevengeDone(PlayerID);
		yield return new WaitForSeconds(0.1f);

		CameraFade.StartAlphaFade(Color.black, false, 1.3f, 0.0f);

		yield return new WaitForSeconds(0.3f);

		// Clears any previous scoring data and flags the coming attack as a revenge before the
		// scene loads.
		ScoringLevel.MapScoringData = null;

		ScoringLevel.IsRevenge = true;
		// A failed request stops this coroutine in PlayerReceived.
		while(m_player == null)
		{
			yield return new WaitForSeconds(0.1f);
		}

		GameTools.EnemyColor = m_player.Color;
		LevelAttack.PlayerToAttack = m_player;
		SkinMacroBuilder.SoldierSkin = m_player.SoldierSkinName;

		LevelAttack.StartNewAttack();

		yield return new WaitForSeconds(0.1f);

        LoadingScreen.LoadLevel("LevelAttack");
	}

	NetworkPlayer m_player;
}
