/*
 * Describes an office workplace by number, with a price stored as two parts and summed on read.
 * Purchased and unlocked state are not stored here; OfficeUtils is asked on every read.
 */
namespace Model
{
    public class Workplace
    {
        private readonly long _price1;
        private readonly long _price2;

        public Workplace(long number, long price1, long price2)
        {
            Number = number;
            _price1 = price1;
            _price2 = price2;
        }
        public long Number { get; private set; }
        public long Price { get { return _price1 + _price2; }}

        public bool Purchased {
            get { return net.branovia.developer.Utils.OfficeUtils.IsWorkplacePurchased(this); }
        }

        public bool Unlocked
        {
            get { return net.branovia.developer.Utils.OfficeUtils.IsWorkplaceUnlocked(this); }
        }

        /// <summary>
        /// Example: workplace 3 gives "workplace_3".
        /// </summary>
        public string GetPrefName()
        {
            return "workplace_" + Number;
        }
    }
}
