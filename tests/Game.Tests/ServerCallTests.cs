/*
 * Sends NetworkWrapper calls to the running server and checks what comes back to the callback: a
 * decoded player, an error status, and the retry rule. Received records every callback's state and
 * keeps the last JSON node, so the tests can count answers.
 */
using System.Collections.Generic;
using HttpServiceJSONCall;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class ServerCallTests : ServerTest
{
    private readonly List<ConnectionState> m_states = new List<ConnectionState>();
    private JSONNode m_node;

    private void Received(ConnectionState state, JSONNode node)
    {
        m_states.Add(state);
        m_node = node;
    }

    [Fact]
    public void ACallReachesTheServerAndItsAnswerComesBackDecrypted()
    {
        string name = NewName();
        Account account = CreateAccount(name, 3);
        // The money and keys updates go to the server asynchronously, and RunUntil waits until the
        // stored account shows both.
        NetworkWrapper.Instance.UpdatePlayerMoney(40);
        NetworkWrapper.Instance.SetPlayerData(name, account.Hash, "Keys", 5);
        RunUntil(() => account.Profile["keys"].AsInt == 5 && account.Money == 40);

        NetworkWrapper.Instance.GetPlayer(name, Received);
        RunUntil(() => m_states.Count == 1);

        Assert.Equal(ConnectionStateStatus.Success, m_states[0].Status);
        NetworkPlayer player = new NetworkPlayer(m_node);
        Assert.Equal(name, player.Name);
        // The colour index 3 used at creation comes back as the matching colour.
        Assert.Equal(ColorTool.GetColorFromIndex(3), player.Color);
        Assert.Equal(40, player.Money);
        Assert.Equal(5, player.Keys);
    }

    [Fact]
    public void AFailedCallGivesItsStatusCodeAndOnlyALostOneIsSentOnceMore()
    {
        // An unknown name answers 422. The 500 ms wait confirms no second callback follows an
        // error the server answered.
        NetworkWrapper.Instance.GetPlayer(NewName(), Received);
        RunUntil(() => m_states.Count == 1);
        Wait(500);
        Assert.Equal(ConnectionStateStatus.Error, m_states[0].Status);
        Assert.Equal(422, Assert.Single(m_states).StatusCode);

        // An unreachable server gives status 0 and exactly one retry, so this call makes two more
        // callbacks, three in total.
        WWWRequest.ServerUrl = "http://127.0.0.1:1/";
        NetworkWrapper.Instance.GetPlayer(NewName(), Received);
        RunUntil(() => m_states.Count == 3);
        Assert.Equal(0, m_states[2].StatusCode);
    }

    [Fact]
    public void ACallbackThatCancelsTheRetryGetsOneAnswer()
    {
        WWWRequest.ServerUrl = "http://127.0.0.1:1/";
        NetworkWrapper.Instance.GetPlayer(NewName(), (state, node) =>
        {
            // Setting CancelRetry in the callback stops the resend that a lost connection would
            // otherwise cause.
            state.CancelRetry = true;
            Received(state, node);
        });
        RunUntil(() => m_states.Count == 1);
        Wait(500);

        Assert.Single(m_states);
    }
}
