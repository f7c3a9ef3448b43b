/*
 * Stores hashed long and string entries in Unity PlayerPrefs as an IDataContainer, and is marked
 * Obsolete. Each entry takes two string keys, the name plus a type suffix plus either "_value" or
 * "_hash", and each type also keeps one index key listing saved names separated by spaces. Save
 * writes both keys, adds the name to the index when missing and flushes PlayerPrefs; GetLongs and
 * GetStrings read the index and load each name through GetLong or GetString. The app, game and
 * order members and OnDestroy and OnPause throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using Model;
using net.branovia.developer.Model.Data;
using UnityEngine;

namespace net.branovia.developer.Helpers
{
    /// <summary>
    /// Класс для загрузки/сохранения иерархических данных
    /// </summary>
    [Obsolete]
    public class PlayerPrefsDataContainer : IDataContainer
    {
        /// <summary>
        /// Key parts: a long named "cash" is stored under "cash_long_value" and "cash_long_hash", a
        /// string under "_string_value" and "_string_hash".
        /// </summary>
        private const string ValueSuffix = "_value";
        private const string HashSuffix = "_hash";
        private const string LongSuffix = "_long";
        private const string StringSuffix = "_string";
        /// <summary>
        /// Index keys holding every saved name of one type, separated by single spaces.
        /// </summary>
        private const string SavedLongPrefNames = "saved_long_pref_names";
        private const string SavedStringPrefNames = "saved_string_pref_names";

        #region Long

        public HashedLong GetLong(string name)
        {
            // Spaces in the name are read as underscores, e.g. "max energy" is looked up as
            // "max_energy_long_value", and the returned entry carries that changed name.
            name = name.Replace (" ", "_");
            // Both the value and the hash key must exist; otherwise a new default entry is
            // returned.
            if (PlayerPrefs.HasKey(name + LongSuffix + ValueSuffix) && PlayerPrefs.HasKey(name + LongSuffix + HashSuffix))
            {
                // The value is stored as decimal text, so text that is not a valid long makes
                // long.Parse throw.
                return new HashedLong(name, long.Parse(PlayerPrefs.GetString(name + LongSuffix + ValueSuffix)), PlayerPrefs.GetString(name + LongSuffix + HashSuffix));
            }
            return new HashedLong(name);
        }

        public void Save(HashedLong hashedLong)
        {
            PlayerPrefs.SetString(hashedLong.PrefName + LongSuffix + ValueSuffix, hashedLong.Value.ToString());
            PlayerPrefs.SetString(hashedLong.PrefName + LongSuffix + HashSuffix, hashedLong.Hash);
            
            string savedLongs = PlayerPrefs.GetString(SavedLongPrefNames);
            // The index is split on spaces and the name is appended only when absent, e.g. an
            // empty index plus "cash" becomes "cash", then adding "energy" gives "cash energy".
            if (Array.IndexOf(savedLongs.Split(' '), hashedLong.PrefName) < 0)
            {
                PlayerPrefs.SetString(SavedLongPrefNames, (savedLongs.Length > 0 ? savedLongs + " " : string.Empty) + hashedLong.PrefName);
            }
            // Every save flushes PlayerPrefs to disk.
            PlayerPrefs.Save();
        }

        public HashedLong[] GetLongs()
        {
            // Entries come back in the order their names were first added to the index.
            string[] longNames = GetSavedLongNames();
            HashedLong[] hashedLongs = new HashedLong[longNames.Length];

            for (int i = 0; i < longNames.Length; i++)
            {
                hashedLongs[i] = GetLong(longNames[i]);
            }
            return hashedLongs;
        }

        #endregion

        #region String

        public HashedString GetString(string name)
        {
            name = name.Replace (" ", "_");
            // Same two-key rule as GetLong, using the string suffix.
            if (PlayerPrefs.HasKey(name + StringSuffix + ValueSuffix) && PlayerPrefs.HasKey(name + StringSuffix + HashSuffix))
            {
                return new HashedString(name, PlayerPrefs.GetString(name + StringSuffix + ValueSuffix), PlayerPrefs.GetString(name + StringSuffix + HashSuffix));
            }
            return new HashedString(name);
        }

        public void Save(HashedString hashedString)
        {
            PlayerPrefs.SetString(hashedString.PrefName + StringSuffix + ValueSuffix, hashedString.Value);
            PlayerPrefs.SetString(hashedString.PrefName + StringSuffix + HashSuffix, hashedString.Hash);

            string savedStrings = PlayerPrefs.GetString(SavedStringPrefNames);
            // Same index update as for longs, kept in its own key.
            if (Array.IndexOf(savedStrings.Split(' '), hashedString.PrefName) < 0)
            {
                PlayerPrefs.SetString(SavedStringPrefNames, (savedStrings.Length > 0 ? savedStrings + " " : string.Empty) + hashedString.PrefName);
            }
            PlayerPrefs.Save();
        }

        public HashedString[] GetStrings()
        {
            string[] stringNames = GetSavedStringNames();
            HashedString[] hashedStrings = new HashedString[stringNames.Length];

            for (int i = 0; i < stringNames.Length; i++)
            {
                hashedStrings[i] = GetString(stringNames[i]);
            }
            return hashedStrings;
        }

        #endregion

        public List<App> GetApps()
        {
            throw new NotImplementedException();
        }

        public void Save(App app)
        {
            throw new NotImplementedException();
        }

        public List<Order> GetOrders()
        {
            throw new NotImplementedException();
        }

        public void Save(Order order)
        {
            throw new NotImplementedException();
        }

        public void Remove(Order order)
        {
            throw new NotImplementedException();
        }

        public List<Game> GetGames()
        {
            throw new NotImplementedException();
        }

        public void Save(Game game)
        {
            throw new NotImplementedException();
        }

        private string[] GetSavedLongNames()
        {
            var savedLongs = PlayerPrefs.GetString(SavedLongPrefNames);
            // An empty index gives an empty array, because splitting an empty string would yield
            // one empty name.
            return (savedLongs.Length > 0) ? savedLongs.Split(' ') : new string[0];
        }

        private string[] GetSavedStringNames()
        {
            var savedStrings = PlayerPrefs.GetString(SavedStringPrefNames);
            return (savedStrings.Length > 0) ? savedStrings.Split(' ') : new string[0];
        }

        /// <summary>
        /// Only the two index keys are deleted: the value and hash keys stay, so GetLongs and
        /// GetStrings return nothing while GetLong and GetString by name still find the old values.
        /// </summary>
        public void Reset()
        {
            PlayerPrefs.DeleteKey(SavedLongPrefNames);
            PlayerPrefs.DeleteKey(SavedStringPrefNames);
        }

        public void OnDestroy()
        {
            throw new NotImplementedException();
        }

        public void OnPause()
        {
            throw new NotImplementedException();
        }
    }
}
