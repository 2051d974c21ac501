/*
 * Drives the card table through the message bus and through host clicks, and checks the events the
 * game publishes. The constructor subscribes the events list to five event types, so each test
 * reads back play, turn, round, score and game-end events in publishing order. Rule tests take the
 * table's GameRuleManager from a fresh menu session. Play then overwrites the table cards and one
 * hand slot before publishing a play command, so a test can stage any position without dealing.
 * Plays are published for alternating players, because a command from the player not on turn
 * raises nothing.
 */
using System.Collections.Generic;
using System.Linq;
using PistiClub;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Filled by the bus subscriptions in the constructor. Play clears it before each staged move,
    /// while the click tests read it across a whole session.
    /// </summary>
    List<PcEvent> events = new List<PcEvent>();

    public GameTests()
    {
        MessageBus.OnEvent<PlayCardEvent>().Subscribe(events.Add);
        MessageBus.OnEvent<TurnStartEvent>().Subscribe(events.Add);
        MessageBus.OnEvent<RoundStartEvent>().Subscribe(events.Add);
        MessageBus.OnEvent<PlayerGotScoreEvent>().Subscribe(events.Add);
        MessageBus.OnEvent<GameEndEvent>().Subscribe(events.Add);
    }

    /// <summary>
    /// Starts a menu session with default prefs and returns the rule manager of the Table object in
    /// it, with the cards already dealt.
    /// </summary>
    static GameRuleManager Table()
    {
        Session.Menu(Session.NewPrefs());
        return Session.Object("Table").GetComponent<GameRuleManager>();
    }

    static Card Card(CardShape shape, CardValue value)
    {
        return new Card(shape, value);
    }

    // Puts the cards on the table and the card in the player's first slot, and plays it.
    List<int> Play(GameRuleManager manager, int player, Card card, params Card[] table)
    {
        events.Clear();
        manager.table.Clear();
        manager.table.AddRange(table);
        // Only slot 0 is overwritten; the other slots keep their dealt cards.
        manager.hands[player][0] = card;
        MessageBus.Publish(new PlayCardCommand { Player = manager.players[player], Card = card });
        return events.OfType<PlayerGotScoreEvent>().Select(e => e.Score).ToList();
    }

    [Fact]
    public void AClickPlaysACardOfThePlayerWhoseTurnItIs()
    {
        string shown = Session.Menu(Session.NewPrefs(), "show", "click P1Card0");
        Assert.Contains("P0Card0 [", shown);
        Assert.Matches("P0Card3 \\[\\w+Of\\w+\\] clickable", shown);
        Assert.Contains("P1Card3 [CardBack] not clickable", shown);
        Assert.Matches("Pile \\[\\w+Of\\w+\\] not clickable", shown);
        Assert.Empty(events.OfType<PlayCardEvent>());

        Host.Do("click P0Card0");

        Assert.Equal(0, events.OfType<PlayCardEvent>().Single().Player.PlayerID);
        Assert.Equal(1, events.OfType<TurnStartEvent>().Last().Player.PlayerID);
        Assert.False(Session.Object("P0Card0").activeSelf);
        Assert.True(Session.Object("P1Card0").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void AWholeGameByClicksDealsSixRoundsAndEnds()
    {
        // The player alternates with k % 2 and the slot advances every two clicks. k = 0..7 give
        // P0Card0, P1Card0, P0Card1 … P1Card3, and k = 8 starts again at slot 0, so 48 clicks are
        // six rounds of four cards for each player.
        string[] clicks = Enumerable.Range(0, 48).Select(k => "click P" + k % 2 + "Card" + k / 2 % 4).ToArray();
        string printed = Session.Menu(Session.NewPrefs(), clicks);
        Assert.Equal(6, events.OfType<RoundStartEvent>().Count());
        Assert.Equal(48, events.OfType<PlayCardEvent>().Count());
        Assert.Single(events.OfType<GameEndEvent>());
        Assert.Matches("Game over. Player 0: \\d+, Player 1: \\d+", printed);
    }

    [Fact]
    public void APlayerTakesTheTableByEqualValueOrAJack()
    {
        GameRuleManager manager = Table();
        // At the start it is player 0's turn, so this command from player 1 raises no event at
        // all.
        Assert.Empty(Play(manager, 1, manager.hands[1][1]));
        Assert.Empty(events);

        // The top card is the last one listed, so the Seven takes the table. A Four and two Sevens
        // carry no points, hence a score of 0.
        Assert.Equal(new[] { 0 }, Play(manager, 0, Card(CardShape.Clubs, CardValue.Seven), Card(CardShape.Hearts, CardValue.Four), Card(CardShape.Spades, CardValue.Seven)));
        Assert.Empty(manager.table);
        Assert.Empty(Play(manager, 1, Card(CardShape.Clubs, CardValue.Seven), Card(CardShape.Hearts, CardValue.Four)));
        Assert.Equal(2, manager.table.Count);
        // A Jack takes any table. The 7 adds up one point for the ace, two for the two of clubs,
        // three for the ten of diamonds and one for the jack itself.
        Assert.Equal(new[] { 7 }, Play(manager, 0, Card(CardShape.Spades, CardValue.Jack), Card(CardShape.Hearts, CardValue.Ace), Card(CardShape.Clubs, CardValue.Two), Card(CardShape.Diamonds, CardValue.Ten)));
    }

    [Fact]
    public void APistiScoresTenAndAJackOnALoneJackTwenty()
    {
        GameRuleManager manager = Table();
        Assert.Equal(new[] { 10 }, Play(manager, 0, Card(CardShape.Hearts, CardValue.Five), Card(CardShape.Spades, CardValue.Five)));
        // The 22 is the 20 of a pişti by Jack on a lone Jack, plus one point for each of the two
        // jacks.
        Assert.Equal(new[] { 22 }, Play(manager, 1, Card(CardShape.Hearts, CardValue.Jack), Card(CardShape.Spades, CardValue.Jack)));
        // A Jack on a lone card of another value takes it without a pişti, so only the jack's own
        // point is scored.
        Assert.Equal(new[] { 1 }, Play(manager, 0, Card(CardShape.Clubs, CardValue.Jack), Card(CardShape.Spades, CardValue.Five)));
    }

    [Fact]
    public void TheGameEndsWithTheRestToTheLastTakerAndThreeForMoreCards()
    {
        GameRuleManager manager = Table();
        // With the deck empty and both hands cleared, no new deal can follow, so the game ends
        // once player 1's single card is played.
        manager.deck._cardPool.Clear();
        manager.hands[0] = new Card[4];
        manager.hands[1] = new Card[4];
        manager.hands[1][0] = Card(CardShape.Spades, CardValue.Ace);
        // Player 0 takes by pişti. Player 1 still holds the Ace, so the game goes on.
        Assert.Equal(new[] { 10 }, Play(manager, 0, Card(CardShape.Hearts, CardValue.Nine), Card(CardShape.Clubs, CardValue.Nine)));
        Assert.Empty(events.OfType<GameEndEvent>());

        // This is published directly rather than through Play, so the previous move's events stay
        // and the ace already in slot 0 is played.
        MessageBus.Publish(new PlayCardCommand { Player = manager.players[1], Card = Card(CardShape.Spades, CardValue.Ace) });

        // The Ace stays on the empty table, and player 0, as the last taker, gets it for 1 point.
        // Player 0 then gets 3 more for having taken more cards: three against none.
        Assert.Equal(new[] { 10, 1, 3 }, events.OfType<PlayerGotScoreEvent>().Select(e => e.Score));
        Assert.All(events.OfType<PlayerGotScoreEvent>(), e => Assert.Equal(0, e.Player.PlayerID));
        Assert.IsType<GameEndEvent>(events.Last());
    }
}
