/*
 * Represents a game level by its number, with an experience amount stored as two parts and
 * reported as their sum.
 */
namespace Model
{
    public class Level
    {
        public Level(int number, long exp1, long exp2)
        {
            Number = number;
            _exp1 = exp1;
            _exp2 = exp2;
        }
        public int Number { get; private set; }

        private readonly long _exp1;
        private readonly long _exp2;
        public long Exp { get { return _exp1 + _exp2; } }
    }
}
