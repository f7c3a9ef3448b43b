/*
 * Program record that adds a date string and a published count to Programm's fields. Like App, its
 * short constructor leaves Id at -1 with no progress hash, and its full constructor takes an id
 * and an existing hash.
 */
using net.branovia.developer.Helpers;
using UnityEngine;

namespace net.branovia.developer.Model.Data
{
    public class Game : Programm
    {
        public Game()
        {
        }

        public Game(string name, long progress, string date, long published) : base(name, progress)
        {
            Date = date;
            Published = published;
        }

        public Game(long id, string name, long progress, string progressHash, string date, long published) : base(id,
            name, progress, progressHash)
        {
            Date = date;
            Published = published;
        }

        public string Date { get; set; }
        public long Published { get; set; }
    }
}
