/*
 * Describes a competition entry whose experience, money and popularity rewards are each stored as
 * two parts and read back as their sum. Price is derived as half the money reward. One constructor
 * takes the parts directly. The other takes totals and splits each one at a random point using
 * Unity's Random.Range.
 */
using net.branovia.developer.Model;
using UnityEngine;

namespace Model
{
    public class ConfCompetition
    {
        /// <summary>
        /// Leaves every field at its default: null keys and zero rewards.
        /// </summary>
        public ConfCompetition() { }
        public ConfCompetition(ConfCompetitionType type, string nameKey, string descriptionKey, string iconName, long exp1, long exp2,
            long money1, long money2, long popularity1, long popularity2, float difficulty, UpgradeType upgradeType)
        {
            Type = type;
            NameKey = nameKey;
            DescriptionKey = descriptionKey;
            IconName = iconName;
            _exp1 = exp1;
            _exp2 = exp2;
            _money1 = money1;
            _money2 = money2;
            _popularity1 = popularity1;
            _popularity2 = popularity2;
            Difficulty = difficulty;
            UpgradeType = upgradeType;
        }

        public ConfCompetition(ConfCompetitionType type, string nameKey, string descriptionKey, string iconName, long exp,
            long money, long popularity, float difficulty, UpgradeType upgradeType)
        {
            Type = type;
            NameKey = nameKey;
            DescriptionKey = descriptionKey;
            IconName = iconName;
            // The float Random.Range can return either end of 0 to 1, so the first part can be
            // anywhere from 0 to the total. The cast truncates toward zero and the second part
            // takes the rest, so the sum stays exact. Example: exp 100 with a roll of 0.37 gives
            // 37 and 63.
            _exp1 = (long)(exp * Random.Range(0f, 1f));
            _exp2 = exp - _exp1;
            _money1 = (long)(money * Random.Range(0f, 1f));
            _money2 = money - _money1;
            _popularity1 = (long)(popularity * Random.Range(0f, 1f));
            _popularity2 = popularity - _popularity1;
            Difficulty = difficulty;
            UpgradeType = upgradeType;
        }

        public ConfCompetitionType Type { get; private set; }
        public string NameKey { get; private set; }
        public string DescriptionKey { get; private set; }
        public string IconName { get; private set; }
        private long _exp1;
        private long _exp2;
        public long Exp { get { return _exp1 + _exp2; } }
        public long Money { get { return _money1 + _money2; } }
        private long _money1;
        private long _money2;
        public long Popularity { get { return _popularity1 + _popularity2; } }
        private long _popularity1;
        private long _popularity2;
        public float Difficulty { get; private set; }
        public UpgradeType UpgradeType { get; private set; }

        /// <summary>
        /// Money is turned into a float, halved and truncated, so odd amounts round down: 75 gives
        /// 37.
        /// </summary>
        public long Price { get { return (long)(Money*0.5f); } }
    }
}
