/*
 * Base for items in the in-game store. It holds an unlock level, text keys, an icon name and
 * folder, a price stored as two summed parts, and a list of bonuses. Virtual properties give
 * defaults: not purchased, purchasable, not activated, activable, a single item, and
 * characteristics summed up. Subclasses override these with state from their utility classes.
 */
using Helpers;
using net.branovia.developer.Utils;
using UnityEngine;

namespace net.branovia.developer.Model
{
    public abstract class PurchaseItem
    {
        private readonly long _price1;
        private readonly long _price2;

        public PurchaseItem(int unlockLevel, string titleKey, string unlockedDescriptionKey,
            string lockedDescriptionKey, string iconName, string iconsFolder, long price1, long price2,
            params Bonus[] bonuses)
        {
            UnlockLevel = unlockLevel;
            TitleKey = titleKey;
            UnlockedDescriptionKey = unlockedDescriptionKey;
            LockedDescriptionKey = lockedDescriptionKey;
            IconName = iconName;
            IconsFolder = iconsFolder;
            _price1 = price1;
            _price2 = price2;
            // Bonuses comes from a params argument, so omitting bonuses gives an empty array.
            Bonuses = bonuses;
        }

        public int UnlockLevel { get; private set; }
        public string TitleKey { get; private set; }
        public string UnlockedDescriptionKey { get; private set; }
        public string LockedDescriptionKey { get; private set; }
        public string IconName { get; private set; }
        public string IconsFolder { get; private set; }
        public long Price { get { return _price1 + _price2; } }
        public Bonus[] Bonuses { get; private set; }

        public virtual bool UnlockedByLevel
        {
            // The item unlocks once the current level from LevelsContainer reaches UnlockLevel.
            // Example: UnlockLevel 5 is unlocked at level 5 and above.
            get { return LevelsContainer.GetCurrentLevel().Number >= UnlockLevel; }
        }

        public virtual bool Purchased
        {
            get { return false; }
        }

        public virtual bool Purchaseable
        {
            get { return true; }
        }

        public virtual bool Activated
        {
            get { return false; }
        }

        public virtual bool Activable
        {
            get { return true; }
        }

        public virtual bool SingleItem
        {
            get
            {
                return true;
            }
        }

        public virtual long Count
        {
            get
            {
                // For single items the count follows Purchased, giving 1 or 0. Food overrides this
                // with its stored count.
                return Purchased ? 1 : 0;
            }
        }

        public virtual bool SumUpChars
        {
            get
            {
                return true;
            }
        }
    }
}
