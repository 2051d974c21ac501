/*
 * Event pairing a player with the card they play.
 */
namespace PistiClub
{
    public class PlayCardEvent : PcEvent
    {
        public PlayerBase Player { get; set; }

        public Card Card { get; set; }
    }
}
