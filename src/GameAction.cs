/*
 * Holds one gameplay event: a type, a main value, an optional second value and a timer. The timer
 * is set from Time.time at construction. CreateFromText rebuilds an event from space-separated
 * fields.
 */
using UnityEngine;
using System;

class GameAction {

    public enum GameActionType {
        LoseSoldier = 0,
        GainSoldiers,
        CapturePointStart,
        CapturePointEnd,
        LoseSoldierFromItem,
        DestroyItem,
        GameOverCircle,
        DestroyLandItem,
        SetMercenary,
        MercenaryDeath,
        PiecesCollected,
        AttackerVictory,
        AttackerGameOver,
        HasBoss,
        StartBossFight

    }

    public GameActionType ActionType;
    public int Value;
    public int? Value2;

    public float Timer;

    public GameAction() {
        Timer = Time.time;
    }

    public bool IsCumulativeGameAction() {
        return ActionType == GameActionType.LoseSoldier;
    }

    public bool MoveAfterThisAction() {
        return ActionType == GameActionType.LoseSoldierFromItem;
    }

    public static GameAction CreateFromText(string description) {
        GameAction gameAction = new GameAction();
        string[] action = description.Split(' ');
        int offset = 0;
        // Fields are read in order through offset. For example, "4 2 17 0.5" gives
        // LoseSoldierFromItem, Value 2, Value2 17 and Timer 0.5.
        gameAction.ActionType = (GameActionType)(int.Parse(action[offset++]));
        gameAction.Value = int.Parse(action[offset++]);
        if (gameAction.UseValue2()) {
            gameAction.Value2 = int.Parse(action[offset++]);
        }
        // This overwrites the constructor's Time.time and is read with the invariant culture that
        // GameHistory.SaveToText writes with.
        gameAction.Timer = float.Parse(action[offset++], System.Globalization.CultureInfo.InvariantCulture);
         
        return gameAction;
    }

    bool UseValue2() {
        return ActionType == GameActionType.LoseSoldierFromItem ||
               ActionType == GameActionType.DestroyItem;
    }
}
