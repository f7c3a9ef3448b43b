/*
 * Stores an order as a SimpleSQL row keyed by Id and guards its price, duration and sold count
 * with hashes from HashHelper. Each hash covers the type name, the Id and the value. Each
 * Set...Checked method writes a value and refreshes its hash. Each GetChecked... method recomputes
 * the hash; on a mismatch it overwrites the field with a fixed fallback, saves the order through
 * DataHelper and throws. Completed reads the checked duration, so reading Completed can also take
 * that path.
 */
using System;
using Helpers;
using net.branovia.developer.Helpers;
using SimpleSQL;
using UnityEngine;

namespace Model
{
    public class Order
    {
        /// <summary>
        /// Id starts at -1 until the setter or SetIdChecked assigns a real one.
        /// </summary>
        public Order() { Id = -1; }

        public Order(long id, string nameKey, string descriptionKey, string iconName, long price, string priceHash, long durationTicks, string durationHash, long sold, string soldHash, long startTime, long workplaceNumber)
        {
            Id = id;
            NameKey = nameKey;
            DescriptionKey = descriptionKey;
            IconName = iconName;
            Price = price;
            PriceHash = priceHash;
            DurationTicks = durationTicks;
            DurationHash = durationHash;
            Sold = sold;
            SoldHash = soldHash;
            StartTime = startTime;
            WorkplaceNumber = workplaceNumber;
        }

        [PrimaryKey]
        public long Id { get; set; }
        public string NameKey { get; set; }
        public string DescriptionKey { get; set; }
        public string IconName { get; set; }
        /// <summary>
        /// The plain setters let rows be filled directly. Writing Price this way without
        /// SetPriceChecked leaves a stale hash, and GetCheckedPrice will then reject it.
        /// </summary>
        public long Price { get; set; }
        public string PriceHash { get; set; }
        public long DurationTicks { get; set; }
        public string DurationHash { get; set; }
        /// <summary>
        /// Compares UTC ticks against StartTime plus the duration, so StartTime has to be in UTC
        /// ticks too. A corrupted duration hash makes this getter throw.
        /// </summary>
        public bool Completed { get { return StartTime + GetCheckedDuration() < DateTime.UtcNow.Ticks; } }
        public long Sold { get; set; }
        public string SoldHash { get; set; }
        public long StartTime { get; set; }
        public long WorkplaceNumber { get; set; }

        /// <summary>
        /// Id is part of every hash string, so changing it invalidates all three hashes. The values
        /// are therefore read and verified under the old Id first, then rewritten so their hashes
        /// match the new Id. Changing Id before these reads would make them fail.
        /// </summary>
        public void SetIdChecked(long id)
        {
            var price = GetCheckedPrice();
            var duration = GetCheckedDuration();
            var sold = GetCheckedSold();

            Id = id;
            SetPriceChecked(price);
            GetCheckedPrice();
            SetDurationChecked(duration);
            SetSoldChecked(sold);
        }

        private string GetStringForPriceHash()
        {
            // Example: order 5 with price 300 produces the string "Order_5_300" to hash.
            return GetType().Name + '_' + Id + '_' + Price;
        }

        public void SetPriceChecked(long price)
        {
            Price = price;
            PriceHash = HashHelper.GetHash(GetStringForPriceHash());
        }

        public long GetCheckedPrice()
        {
            if (HashHelper.GetHash(GetStringForPriceHash()).Equals(PriceHash))
            {
                return Price;
            }
            else
            {
                // Price falls back to 0. The reset order is saved before throwing, so the fallback
                // persists.
                SetPriceChecked(0);
                DataHelper.Instance.SaveOrder(this);
                throw new SystemException("Price value corrupted!");
            }
        }

        private string GetStringForDurationHash()
        {
            return GetType().Name + '_' + Id + '_' + DurationTicks;
        }

        public void SetDurationChecked(long durationTicks)
        {
            DurationTicks = durationTicks;
            DurationHash = HashHelper.GetHash(GetStringForDurationHash());
        }

        public long GetCheckedDuration()
        {
            if (HashHelper.GetHash(GetStringForDurationHash()).Equals(DurationHash))
            {
                return DurationTicks;
            }
            else
            {
                // Duration falls back to ten days in ticks.
                SetDurationChecked(TimeSpan.FromDays(10).Ticks);
                DataHelper.Instance.SaveOrder(this);
                throw new SystemException("Duration value corrupted!");
            }
        }

        private string GetStringForSoldHash()
        {
            return GetType().Name + '_' + Id + '_' + Sold;
        }

        public void SetSoldChecked(long sold)
        {
            Sold = sold;
            SoldHash = HashHelper.GetHash(GetStringForSoldHash());
        }

        public long GetCheckedSold()
        {
            if (HashHelper.GetHash(GetStringForSoldHash()).Equals(SoldHash))
            {
                return Sold;
            }
            else
            {
                // Sold falls back to 1.
                SetSoldChecked(1);
                DataHelper.Instance.SaveOrder(this);
                throw new SystemException("Sold value corrupted!");
            }
        }
    }
}
