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
        NetworkWrapper.Instance.UpdatePlayerMoney(40);
        NetworkWrapper.Instance.SetPlayerData(name, account.Hash, "Keys", 5);
        RunUntil(() => account.Profile["keys"].AsInt == 5 && account.Money == 40);

        NetworkWrapper.Instance.GetPlayer(name, Received);
        RunUntil(() => m_states.Count == 1);

        Assert.Equal(ConnectionStateStatus.Success, m_states[0].Status);
        NetworkPlayer player = new NetworkPlayer(m_node);
        Assert.Equal(name, player.Name);
        Assert.Equal(ColorTool.GetColorFromIndex(3), player.Color);
        Assert.Equal(40, player.Money);
        Assert.Equal(5, player.Keys);
    }

    [Fact]
    public void AFailedCallGivesItsStatusCodeAndIsSentOnceMore()
    {
        NetworkWrapper.Instance.GetPlayer(NewName(), Received);
        RunUntil(() => m_states.Count == 2);
        EngineHost.Run(0.5f);

        Assert.Equal(2, m_states.Count);
        Assert.All(m_states, state => Assert.Equal(ConnectionStateStatus.Error, state.Status));
        Assert.All(m_states, state => Assert.Equal(422, state.StatusCode));
    }

    [Fact]
    public void ACallbackThatCancelsTheRetryGetsOneAnswer()
    {
        NetworkWrapper.Instance.GetPlayer(NewName(), (state, node) =>
        {
            state.CancelRetry = true;
            Received(state, node);
        });
        RunUntil(() => m_states.Count == 1);
        EngineHost.Run(0.5f);

        Assert.Single(m_states);
        Assert.Equal(422, m_states[0].StatusCode);
    }
}
