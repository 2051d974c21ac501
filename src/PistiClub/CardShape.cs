namespace PistiClub
{
    /// <summary>
    /// The four shapes of a deck; each has the thirteen values of CardValue.
    /// </summary>
    public enum CardShape
    {
        Clubs,
        Diamonds,
        Hearts,
        Spades
    }

    public enum CardValue
    {
        Ace,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Ten,
        Jack,
        Queen,
        King
    }
}
