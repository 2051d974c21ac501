/*
 * Holds only a settable integer PlayerID for a player.
 */
namespace PistiClub
{
    public class PlayerBase
    {
        public int PlayerID { get; set; }
    }
}
