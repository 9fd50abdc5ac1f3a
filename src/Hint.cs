/*
 * Declares what every hint offers: its kind, price, hidden flag and Use.
 */
namespace FourPics
{
    public abstract class Hint
    {
        public abstract HintType Type { get; }

        public abstract int Price { get; }

        public abstract bool IsHidden { get; }

        public abstract void Use();
    }
}
