/*
 * Represents a playing card as a shape and value pair, with a text ID built from both that also
 * serves as its hash code.
 */
namespace PistiClub
{
    public class Card
    {
        /// <summary>
        /// Leaves Shape, Value and ID at their defaults, so _id stays null here.
        /// </summary>
        public Card()
        {
        }

        public Card(CardShape shape, CardValue value)
        {
            Shape = shape;
            Value = value;
            ID = CreateId(shape, value);
        }

        public CardShape Shape { get; private set; }

        public CardValue Value { get; private set; }

        public string ID
        {
            get
            {
                return _id;
            }

            private set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Equality needs an exact type match and compares only Shape and Value; cards built from
        /// the same pair also share an ID, so hashing agrees.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            var item = (Card)obj;
            return Shape == item.Shape && Value == item.Value;
        }

        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        public bool Equals(CardShape shape, CardValue value)
        {
            if (Shape == shape && Value == value)
            {
                return true;
            }

            return false;
        }

        public static string CreateId(CardShape shape, CardValue value)
        {
            // Joins the value's enum name, the text "Of", and the shape's enum name.
            return value.ToString() + "Of" + shape.ToString();
        }

        private string _id;
    }
}
