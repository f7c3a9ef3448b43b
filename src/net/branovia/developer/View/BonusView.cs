/*
 * Shows a Bonus value as text and hides itself when it is given null. Bonuses that raise a maximum
 * get a "/" in front, and sumUp adds a "+" after it.
 */
using net.branovia.developer.Model;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class BonusView : MonoBehaviour
    {
        [SerializeField]
        private Text _bonusValueText;

        private Bonus _bonusData;

        public void SetBonusData(Bonus bonus, bool sumUp)
        {
            _bonusData = bonus;
            if (_bonusData != null)
            {
                var prefix = string.Empty;
                switch (bonus.Type)
                {
                    case BonusType.MaxHealth:
                    case BonusType.MaxFood:
                    case BonusType.MaxEnergy:
                        // If GetDisplayValue returns "5", a MaxHealth bonus with sumUp shows
                        // "/+5", while other types show "+5".
                        prefix += "/";
                        break;
                }
                prefix = prefix + (sumUp ? "+" : string.Empty) + _bonusData.GetDisplayValue();
                _bonusValueText.text = prefix;
                gameObject.SetActive(true);
            }
            else
            {
                // A null bonus hides the view and leaves the old text in place.
                gameObject.SetActive(false);
            }
        }
    }
}
