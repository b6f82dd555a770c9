/*
 * Checks how GameHistory records actions, writes them as text, reads them back and analyses
 * captures and kills. The constructor switches the thread to French culture, which writes decimals
 * with a comma; the expected strings use points, so the text format must not depend on culture. It
 * also resets the static LevelAttack map state that the kill test reads. A saved text is a count,
 * then one "type value [value2] timer" segment per action, each ending in "@".
 */
using System.Globalization;
using System.Threading;
using UnityEngine;
using Xunit;

public class GameHistoryTests : EngineTest
{
    public GameHistoryTests()
    {
        Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
        LevelAttack.OpponentMapDescription = new MapDescription();
        LevelAttack.CurrentMapToAttackSelected = 0;
    }

    /// <summary>
    /// Builds one action. Value2 stays null unless it is given.
    /// </summary>
    private static GameAction Action(GameAction.GameActionType type, int value, int? value2 = null)
    {
        GameAction action = new GameAction();
        action.ActionType = type;
        action.Value = value;
        action.Value2 = value2;
        return action;
    }

    [Fact]
    public void AnAttackIsRecordedSavedAndReadBack()
    {
        GameHistory history = new GameHistory();
        // Actions added before StartRecord or after StopRecord are not kept, so the loss of 9 and
        // the victory never appear in the text.
        history.AddAction(Action(GameAction.GameActionType.LoseSoldier, 9));
        EngineHost.Run(1f);
        history.StartRecord();
        EngineHost.Run(1f);
        history.AddAction(Action(GameAction.GameActionType.LoseSoldier, 2));
        EngineHost.Run(3f);
        history.AddAction(Action(GameAction.GameActionType.LoseSoldier, 3));
        EngineHost.Run(2f);
        history.AddAction(Action(GameAction.GameActionType.LoseSoldierFromItem, 4, 12));
        EngineHost.Run(2f);
        history.AddAction(Action(GameAction.GameActionType.CapturePointStart, 1));
        EngineHost.Run(2f);
        history.StopRecord();
        history.AddAction(Action(GameAction.GameActionType.AttackerVictory, 1));

        string text = history.SaveToText();

        // Timers are one tenth of the seconds since StartRecord: 1 s gives 0.1, 6 s gives 0.6 and
        // 8 s gives 0.8. The losses of 2 and 3, three seconds apart, merge into 5 and keep the
        // first timer. In this trace LoseSoldier is written as 0, CapturePointStart as 2 and
        // LoseSoldierFromItem as 4.
        Assert.Equal("3@0 5 0.1@4 4 12 0.6@2 1 0.8@", text);
        GameHistory read = GameHistory.CreateFromText(text);
        Assert.Equal(3, read.ActionsCount);
        Assert.Equal(GameAction.GameActionType.LoseSoldier, read.GetAction(0).ActionType);
        Assert.Equal(5, read.GetAction(0).Value);
        Assert.Null(read.GetAction(0).Value2);
        Assert.Equal(12, read.GetAction(1).Value2);
        Assert.Equal(0.6f, read.GetAction(1).Timer, 3);
        Assert.Equal(GameAction.GameActionType.CapturePointStart, read.LastGameAction.ActionType);
        // An index past the end returns null.
        Assert.Null(read.GetAction(3));
    }

    [Fact]
    public void OnlyCloseLossesOfSoldiersMerge()
    {
        GameHistory history = new GameHistory();
        history.StartRecord();
        history.AddAction(Action(GameAction.GameActionType.LoseSoldier, 1));
        // Losses 5.1 s apart are kept separate, and GainSoldiers actions never merge, which leaves
        // 4 actions.
        EngineHost.Run(5.1f);
        history.AddAction(Action(GameAction.GameActionType.LoseSoldier, 1));
        history.AddAction(Action(GameAction.GameActionType.GainSoldiers, 1));
        history.AddAction(Action(GameAction.GameActionType.GainSoldiers, 1));

        Assert.Equal(4, history.ActionsCount);
    }

    [Fact]
    public void DestroyedItemsKeepTheirGroundWhenReadBack()
    {
        // The count in front decides how many segments are read, so the trailing "#@" is ignored.
        GameHistory read = GameHistory.CreateFromText("2@5 1 7 0.5@3 1 0.9@#@");

        Assert.Equal(2, read.ActionsCount);
        Assert.Equal(7, read.GetAction(0).Value2);
        Assert.Equal(0.5f, read.GetAction(0).Timer, 3);
        Assert.Null(read.GetAction(1).Value2);
        Assert.Equal(0.9f, read.GetAction(1).Timer, 3);
    }

    [Fact]
    public void CapturesGiveTheProgression()
    {
        // Traced values: no actions gives 0.25. One capture start (type 2) gives 1.25. A start
        // then an end (type 3) gives 2.25. Start, end, start after a loss gives 3.25, with the
        // capture indices 1, 2 and 3. Four starts all at timer 0 give 0.25.
        Assert.Equal(0.25f, GameHistory.CreateFromText("0@").GetProgression());
        GameHistory oneStarted = GameHistory.CreateFromText("1@2 0 0.1@");
        Assert.Equal(1.25f, oneStarted.GetProgression());
        Assert.Equal(0, oneStarted.GetFirstCaptureIndex());
        Assert.Equal(-1, oneStarted.GetFirstCaptureEndIndex());
        Assert.Equal(0, oneStarted.GetSecondCaptureIndex());
        GameHistory twoStarted = GameHistory.CreateFromText("4@0 1 0@2 0 0.1@3 0 0.2@2 0 0.3@");
        Assert.Equal(3.25f, twoStarted.GetProgression());
        Assert.Equal(1, twoStarted.GetFirstCaptureIndex());
        Assert.Equal(2, twoStarted.GetFirstCaptureEndIndex());
        Assert.Equal(3, twoStarted.GetSecondCaptureIndex());
        Assert.Equal(2.25f, GameHistory.CreateFromText("2@2 0 0.1@3 0 0.2@").GetProgression());
        Assert.Equal(0.25f, GameHistory.CreateFromText("4@2 0 0@2 0 0@2 0 0@2 0 0@").GetProgression());
    }

    [Fact]
    public void KillsAreGatheredByGroundAndCountedPerItem()
    {
        // Only map 1 is read, so the 900 item at slot 7 on map 0 never counts.
        LevelAttack.CurrentMapToAttackSelected = 1;
        LevelAttack.OpponentMapDescription.SetItemAt(1, 7, 300);
        LevelAttack.OpponentMapDescription.SetItemAt(1, 8, 300);
        LevelAttack.OpponentMapDescription.SetItemAt(1, 9, 500);
        LevelAttack.OpponentMapDescription.SetItemAt(0, 7, 900);
        // Item losses are made at grounds 7, 9, 7 and 8, with 2, 1, 3 and 4 kills. Gathering
        // combines the two at ground 7, which leaves 4 actions. Unit 300 sits at grounds 7 and 8
        // and totals 2 + 3 + 4 = 9 kills, and unit 500 gets 1.
        GameHistory history = GameHistory.CreateFromText("5@4 2 7 0.1@4 1 9 0.2@0 5 0.3@4 3 7 0.4@4 4 8 0.5@");

        history.GatherActions();

        Assert.Equal(4, history.ActionsCount);
        Assert.Equal(5, history.GetAction(0).Value);
        Assert.Equal(300, history.GetDeadliestUnitID());
        Assert.Equal("[{\"unit_id\":\"500\",\"kills\":\"1\"},{\"unit_id\":\"300\",\"kills\":\"9\"}]", history.GetDangerousUnits().ToString());
        // With no item losses there is no deadliest unit, and -1 is returned.
        Assert.Equal(-1, GameHistory.CreateFromText("1@0 5 0.3@").GetDeadliestUnitID());
    }
}
