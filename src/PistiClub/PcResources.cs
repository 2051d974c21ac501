/*
 * Fetches sprites and other assets from Resources by path. Card sprites and the card back are
 * cached in static fields, so they are shared for the whole run and kept across scene loads.
 */
using UnityEngine;

namespace PistiClub
{
    public enum PcResourceType
    {
        Card
    }

    /// <summary>
    /// Loads the game's assets through Resources; each card sprite is loaded once, named by
    /// Card.CreateId.
    /// </summary>
    public static class PcResources
    {
        private static MultiKeyDictionary<CardShape, CardValue, Sprite> _cardSprites = new MultiKeyDictionary<CardShape, CardValue, Sprite>();
        private static Sprite _cardBack;

        public static T Load<T>(PcResourceType type) where T : Object, new()
        {
            // The asset path is the enum member's name, so PcResourceType.Card loads the path
            // Card.
            return Resources.Load<T>(type.ToString());
        }

        public static Sprite GetCardSprite(CardShape shape, CardValue value)
        {
            if (!_cardSprites.ContainsKey(shape, value))
            {
                _cardSprites[shape][value] = Resources.Load<Sprite>(Card.CreateId(shape, value));
            }

            return _cardSprites[shape][value];
        }

        public static Sprite GetCardBackSprite()
        {
            // Through Unity's Object equality, a card back that has been destroyed compares equal
            // to null here and is loaded again.
            if (_cardBack == null)
            {
                _cardBack = Resources.Load<Sprite>("CardBack");
            }

            return _cardBack;
        }
    }
}
