/*
 * Checks the library types the game is built on, each on its own: the deck and its draw events,
 * card equality, the two-key dictionary and the message bus. The deck test subscribes to draw
 * events on the bus to read the remaining count after each draw.
 */
using System.Collections.Generic;
using System.Linq;
using PistiClub;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void DeckHoldsFiftyTwoCardsAndDrawTakesThemOut()
    {
        Deck deck = new Deck();
        Assert.Equal(52, deck._cardPool.Select(c => c.ID).Distinct().Count());
        List<int> remaining = new List<int>();
        MessageBus.OnEvent<DrawCardEvent>().Subscribe(e => remaining.Add(e.Remaining));

        Card card = deck.Draw();

        Assert.Equal(new[] { 51 }, remaining);
        Assert.DoesNotContain(card, deck._cardPool);
        // A card drawn once is gone, so asking for it by shape and value returns null.
        Assert.Null(deck.Draw(card.Shape, card.Value));
        for (int i = 0; i < 51; i++)
            deck.Draw();
        Assert.Equal(0, deck.RemainingCount());
        // Drawing from an empty deck still returns a card: the pool is refilled with all 52 and
        // one is taken, which leaves 51.
        Assert.NotNull(deck.Draw());
        Assert.Equal(51, deck.RemainingCount());
    }

    [Fact]
    public void CardsAreEqualByShapeAndValue()
    {
        Card card = new Card(CardShape.Spades, CardValue.Ace);
        Assert.Equal(new Card(CardShape.Spades, CardValue.Ace), card);
        Assert.NotEqual(new Card(CardShape.Hearts, CardValue.Ace), card);
        // The ID is the value name, then "Of", then the shape name.
        Assert.Equal("AceOfSpades", card.ID);
        Assert.Equal(new Card(CardShape.Spades, CardValue.Ace).GetHashCode(), card.GetHashCode());
    }

    [Fact]
    public void MultiKeyDictionaryLooksUpBothKeys()
    {
        MultiKeyDictionary<string, int, string> dictionary = new MultiKeyDictionary<string, int, string>();
        dictionary["a"][1] = "one";
        Assert.True(dictionary.ContainsKey("a", 1));
        Assert.False(dictionary.ContainsKey("a", 2));
        Assert.False(dictionary.ContainsKey("b", 1));
        // Reading an unknown first key returns an empty inner map and adds that key, as the next
        // assertion shows.
        Assert.Empty(dictionary["c"]);
        Assert.True(dictionary.ContainsKey("c"));
    }

    [Fact]
    public void MessageBusDeliversOnlyTheSubscribedType()
    {
        List<PcEvent> received = new List<PcEvent>();
        MessageBus.OnEvent<RoundStartEvent>().Subscribe(e => received.Add(e));
        GameEndEvent end = new GameEndEvent();
        RoundStartEvent round = new RoundStartEvent();

        MessageBus.Publish(end);
        MessageBus.Publish(round);

        // The GameEndEvent published first never reaches the RoundStartEvent subscriber.
        Assert.Equal(new PcEvent[] { round }, received);
    }
}
