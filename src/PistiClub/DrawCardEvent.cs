/*
 * Message published after each draw, carrying how many cards remain.
 */
namespace PistiClub
{
    public class DrawCardEvent : PcEvent
    {
        public int Remaining;
    }
}
