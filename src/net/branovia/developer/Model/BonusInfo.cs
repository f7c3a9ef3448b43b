/*
 * Pairs a bonus type with the key of its display name; both are fixed at construction.
 */
namespace net.branovia.developer.Model
{
    public class BonusInfo
    {
        public BonusInfo(BonusType bonusType, string nameKey)
        {
            BonusType = bonusType;
            NameKey = nameKey;
        }

        public BonusType BonusType { get; private set; }
        public string NameKey { get; private set; }
    }
}
