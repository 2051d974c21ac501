/*
 * Runs a two-seat Pisti game on one screen. Start builds the deck, players, controllers and card
 * views, and subscribes OnPlayCard to PlayCardCommand on the MessageBus. It then lays four table
 * cards and deals four cards to each hand. Each accepted play moves a card to the table, may score
 * a take and passes the turn. The game then starts the next turn, redeals, or ends once both hands
 * and the deck are empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PistiClub
{
    public class RoundStartEvent : PcEvent { }
    public class TurnStartEvent : PcEvent
    {
        public PlayerBase Player { get; set; }
        public Card TopCard { get; set; }
    }
    public class PlayerGotScoreEvent : PcEvent
    {
        public PlayerBase Player { get; set; }
        public int Score { get; set; }
    }
    public class GameEndEvent:PcEvent{ }

    /// <summary>
    /// Two players at one screen, each through a PlayerController. Deals from a Deck, takes each
    /// PlayCardCommand of the player whose turn it is, and scores takes, pisti, and the most cards.
    /// </summary>
    public class GameRuleManager : MonoBehaviour
    {
        public Deck deck;
        public PlayerBase[] players;
        /// <summary>
        /// hands[p][i] becomes null once that slot has been played, and the view for that slot is
        /// hidden.
        /// </summary>
        public Card[][] hands;
        /// <summary>
        /// Cards in play, oldest first; the last element is the top card that a play is matched
        /// against.
        /// </summary>
        public List<Card> table = new List<Card>();

        private PlayerController[] _controllers;
        private CardView[][] _handViews;
        private CardView _pileView;
        private int[] _scores = new int[2];
        private int[] _takenCards = new int[2];
        private int _turn;
        private int _lastTaker = -1;
        private IDisposable _playCardSubscription;

        void Start()
        {
            deck = new Deck();
            players = new PlayerBase[] { new PlayerBase { PlayerID = 0 }, new PlayerBase { PlayerID = 1 } };
            _controllers = new PlayerController[] { new PlayerController(players[0]), new PlayerController(players[1]) };
            hands = new Card[][] { new Card[4], new Card[4] };
            _handViews = new CardView[2][];
            for (var p = 0; p < 2; p++)
            {
                _handViews[p] = new CardView[4];
                for (var i = 0; i < 4; i++)
                {
                    // Hand cards sit at x = -3, -1, 1 and 3, with player 0's row at y = -3, player
                    // 1's row at y = 3 and the pile at the origin.
                    _handViews[p][i] = CreateView("P" + p + "Card" + i, i * 2 - 3, p == 0 ? -3 : 3);
                }
            }

            _pileView = CreateView("Pile", 0, 0);
            _playCardSubscription = MessageBus.OnEvent<PlayCardCommand>().Subscribe(OnPlayCard);
            // The four opening table cards are drawn before the first deal, so the first play has
            // a top card to match.
            for (var i = 0; i < 4; i++)
            {
                table.Add(deck.Draw());
            }

            Deal();
        }

        void Update()
        {
            foreach (var controller in _controllers)
            {
                controller.Update();
            }
        }

        void OnDestroy()
        {
            if (_playCardSubscription != null)
            {
                _playCardSubscription.Dispose();
            }
        }

        CardView CreateView(string viewName, float x, float y)
        {
            var view = new GameObject(viewName);
            view.transform.position = new Vector3(x, y, 0);
            view.layer = LayerMask.NameToLayer("Cards");
            view.AddComponent<SpriteRenderer>();
            view.AddComponent<BoxCollider>();
            return view.AddComponent<CardView>();
        }

        void Deal()
        {
            for (var i = 0; i < 4; i++)
            {
                hands[0][i] = deck.Draw();
                hands[1][i] = deck.Draw();
            }

            MessageBus.Publish(new RoundStartEvent());
            StartTurn();
        }

        void StartTurn()
        {
            MessageBus.Publish(new TurnStartEvent() { Player = players[_turn], TopCard = TopCard() });
            ShowCards();
        }

        Card TopCard()
        {
            return table.Count > 0 ? table[table.Count - 1] : null;
        }

        /// <summary>
        /// The player whose turn it is sees his cards and can click them; the other's are face down.
        /// </summary>
        void ShowCards()
        {
            for (var p = 0; p < 2; p++)
            {
                for (var i = 0; i < 4; i++)
                {
                    var view = _handViews[p][i];
                    view.gameObject.SetActive(hands[p][i] != null);
                    if (hands[p][i] != null)
                    {
                        // The second argument is true for the seat not on turn, and
                        // isCardAccessible is set only for the seat on turn.
                        view.LoadData(hands[p][i], p != _turn);
                        view.isCardAccessible = p == _turn;
                        view.checkAccessibility();
                    }
                }
            }

            _pileView.gameObject.SetActive(table.Count > 0);
            if (table.Count > 0)
            {
                _pileView.LoadData(TopCard());
                _pileView.isCardAccessible = false;
                _pileView.checkAccessibility();
            }
        }

        void OnPlayCard(PlayCardCommand command)
        {
            var player = command.Player.PlayerID;
            // A command from the player not on turn, or for a card not in that player's hand, is
            // dropped and nothing changes.
            var slot = command.Card == null ? -1 : Array.IndexOf(hands[player], command.Card);
            if (player != _turn || slot < 0)
            {
                return;
            }

            var card = hands[player][slot];
            // The top card is read before the played card is added, because the match is against
            // the card underneath.
            var top = TopCard();
            hands[player][slot] = null;
            table.Add(card);
            MessageBus.Publish(new PlayCardEvent() { Player = players[player], Card = card });
            PlaySound(sounds => sounds.playCardSwapSoundClip());
            // A take happens when the played card has the same value as the top card, or when it
            // is a Jack, which takes any non-empty table.
            if (top != null && (card.Value == top.Value || card.Value == CardValue.Jack))
            {
                // A pisti needs exactly two cards on the table after the play plus a value match.
                // It scores 10 points, or 20 when both cards are Jacks. A Jack played on a single
                // non-Jack card takes without a bonus.
                var isPisti = table.Count == 2 && card.Value == top.Value;
                Take(player, isPisti ? (card.Value == CardValue.Jack ? 20 : 10) : 0);
            }

            _turn = 1 - player;
            if (Array.Exists(hands[0], c => c != null) || Array.Exists(hands[1], c => c != null))
            {
                StartTurn();
            }
            else if (deck.RemainingCount() > 0)
            {
                Deal();
            }
            else
            {
                EndGame();
            }
        }

        /// <summary>
        /// Scores every card on the table plus the bonus: an Ace or Jack scores 1, the two of clubs
        /// 2 and the ten of diamonds 3. For example, a pisti of two Jacks gives 20 + 1 + 1 = 22.
        /// </summary>
        void Take(int player, int bonus)
        {
            var points = bonus;
            foreach (var card in table)
            {
                if (card.Value == CardValue.Ace || card.Value == CardValue.Jack)
                {
                    points += 1;
                }
                else if (card.Equals(CardShape.Clubs, CardValue.Two))
                {
                    points += 2;
                }
                else if (card.Equals(CardShape.Diamonds, CardValue.Ten))
                {
                    points += 3;
                }
            }

            Debug.Log("Player " + player + " takes " + table.Count + " cards");
            _takenCards[player] += table.Count;
            _lastTaker = player;
            // The table is emptied here, so the next play lands on an empty table and cannot take.
            table.Clear();
            AddScore(player, points);
            PlaySound(sounds => sounds.playCardCollectedClip());
        }

        void AddScore(int player, int points)
        {
            _scores[player] += points;
            MessageBus.Publish(new PlayerGotScoreEvent() { Player = players[player], Score = points });
        }

        void EndGame()
        {
            // Cards still on the table go to the last taker with no bonus; if no one has taken
            // yet, they stay unscored.
            if (table.Count > 0 && _lastTaker >= 0)
            {
                Take(_lastTaker, 0);
            }

            if (_takenCards[0] != _takenCards[1])
            {
                AddScore(_takenCards[0] > _takenCards[1] ? 0 : 1, 3);
            }

            ShowCards();
            MessageBus.Publish(new GameEndEvent());
            Debug.Log("Game over. Player 0: " + _scores[0] + ", Player 1: " + _scores[1]);
            // A draw plays the losing clip, since only a strictly higher score for player 0 plays
            // the win clip.
            if (_scores[0] > _scores[1])
            {
                PlaySound(sounds => sounds.playGameWinClip());
            }
            else
            {
                PlaySound(sounds => sounds.playGameLosseClip());
            }
        }

        void PlaySound(Action<TraverseScreenScript> play)
        {
            if (TraverseScreenScript.traverScreen != null)
            {
                play(TraverseScreenScript.traverScreen);
            }
        }
    }
}
