using System.Collections.Generic;
using UnityEngine;

namespace PistiClub
{
    /// <summary>
    /// General purpose card deck, note that 'DECK' might be confused with card game's deck.
    /// This Deck class deals with Cards, nothing else.
    /// </summary>
    public class Deck
    {
        public List<Card> _cardPool;
        public List<Card> _usedCards;

        /// <summary>
        /// More cards makes mathematically more chance for player to win, decreasing the fun.
        /// </summary>
        /// <param name="numberOfDeck"></param>
        public Deck(int numberOfDeck = 1)
        {
            _cardPool = new List<Card>();
            _usedCards = new List<Card>();
            for (var i = 0; i < numberOfDeck; i++)
            {
                foreach (CardShape type in System.Enum.GetValues(typeof(CardShape)))
                {
                    foreach (CardValue value in System.Enum.GetValues(typeof(CardValue)))
                    {
                        _cardPool.Add(new Card(type, value));
                    }
                }
            }

            Shuffle();
        }

        public void Shuffle()
        {
            _cardPool.Shuffle();
        }

        public Card Draw()
        {
            // An empty pool is rebuilt with exactly one deck whatever numberOfDeck was, and the
            // used list is cleared.
            if (RemainingCount() == 0)
            {
                _cardPool.Clear();
                _usedCards.Clear();
                for (var i = 0; i < 1; i++)
                {
                    foreach (CardShape type in System.Enum.GetValues(typeof(CardShape)))
                    {
                        foreach (CardValue value in System.Enum.GetValues(typeof(CardValue)))
                        {
                            _cardPool.Add(new Card(type, value));
                        }
                    }
                }
            }

            // The upper bound is exclusive, so the index is 0 to count − 1, and picking a random
            // index stands in for a shuffle here.
            var index = UnityEngine.Random.Range(0, RemainingCount());
            // The shape and value overload does the removal, the bookkeeping and the event. With
            // several decks it removes the first equal copy, which is interchangeable.
            return Draw(_cardPool[index].Shape, _cardPool[index].Value);
        }

        /// <summary>
        /// Draws the card with given type and value.
        /// </summary>
        /// <returns>A card instance if the card is inside the deck, null otherwise</returns>
        /// <param name="shape">Shape.</param>
        /// <param name="value">Value.</param>
        public Card Draw(CardShape shape, CardValue value)
        {
            var searchCard = new Card(shape, value);
            // Removing during foreach works only because the method returns right after;
            // continuing the loop would throw.
            foreach (var item in _cardPool)
            {
                if (item.Equals(searchCard))
                {
                    _usedCards.Add(item);
                    _cardPool.Remove(item);
                    var evnt = new DrawCardEvent()
                    {
                        Remaining = _cardPool.Count
                    };
                    MessageBus.Publish(evnt);
                    // Returns a new instance equal to the removed card, not the pooled object
                    // itself.
                    return searchCard;
                }
            }

            // No refill on this path; a card with no copies left gives null.
            return null;
        }

        public int RemainingCount()
        {
            return _cardPool.Count;
        }
    }
}
