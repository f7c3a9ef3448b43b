/*
 * Program record that adds a sale price and a sold count to Programm's id, name and hashed
 * progress. The name-and-progress constructor leaves Id at -1 through the base class. The full
 * constructor takes an id and an existing progress hash.
 */
using net.branovia.developer.Helpers;
using UnityEngine;

namespace net.branovia.developer.Model.Data
{
    public class App : Programm
    {
        public App(string name, long progress, long sellPrice, long sold) : base(name, progress)
        {
            SellPrice = sellPrice;
            Sold = sold;
        }

        public App(long id, string name, long progress, string progressHash, long sellPrice, long sold) : base(id, name, progress, progressHash)
        {
            SellPrice = sellPrice;
            Sold = sold;
        }

        public App()
        {
        }

        public long SellPrice { get; set; }
        public long Sold { get; set; }
    }
}
