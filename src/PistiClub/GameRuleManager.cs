namespace PistiClub
{
    public class RoundStartEvent : PcEvent { }
    /// <summary>
    /// PlayerController enables input only when Player matches its own ID.
    /// </summary>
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
}
