/*
 * Keeps all saved player data in memory and writes each change through to an IDataContainer,
 * guarding every long and string value with an MD5 hash. Awake makes the first instance the
 * process-wide singleton, opens the SQLite-backed container from a SimpleSQLManager on the same
 * game object, loads every record into dictionaries, and then either writes starting values for an
 * empty save or runs a one-time order migration. Readers and writers of longs and strings share
 * one path: fetch or create the cached entry, verify its hash with Check, then for writes store
 * the new value with a fresh hash and persist it. Apps, games and orders are cached by Id, and new
 * records get the next Id after the current maximum. Awake must run before any other call, since
 * the container is created there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Model;
using net.branovia.developer.Model.Data;
using net.branovia.developer.Utils;
using SimpleSQL;
using UnityEngine;
using Helpers;

namespace net.branovia.developer.Helpers
{
	/// <summary>
	/// Хелпер, который админ
	/// Хранит в себе все сохраненные настройки
	/// </summary>
	public class DataHelper : MonoBehaviour
	{
        /// <summary>
        /// Key of a long flag for a one-time migration: 0 means the order wipe has not run yet, 1
        /// means it has run or was not needed.
        /// </summary>
        private const string OrdersTimeUpdated = "OrdersTimeUpdated";

        /// <summary>
        /// Assigned in Awake by the first instance that wakes; later duplicates destroy themselves
        /// and leave this unchanged.
        /// </summary>
        static public DataHelper Instance { get; private set; }

        /// <summary>
        /// One MD5 instance, reused for every hash this helper computes.
        /// </summary>
        private readonly MD5CryptoServiceProvider _md5;

        /// <summary>
        /// Null until Awake runs, so any write or failed hash check before then reaches a null
        /// container.
        /// </summary>
        private IDataContainer _data;

        /// <summary>
        /// Cache of long entries keyed by PrefName; GetHashedLong also adds entries here for names
        /// that were never saved.
        /// </summary>
        private readonly IDictionary<string, HashedLong> _longData;

        private readonly IDictionary<string, HashedString> _stringData;

        /// <summary>
        /// Apps keyed by Id; the highest key drives the Id given to the next new app.
        /// </summary>
        private readonly IDictionary<long, App> _apps;

        private readonly IDictionary<long, Game> _games;

        private readonly IDictionary<long, Order> _orders;

	    /// <summary>
	    /// Only creates empty collections; storage is opened in Awake because the SimpleSQLManager
	    /// component is not reachable from here.
	    /// </summary>
	    public DataHelper()
	    {
	        _md5 = new MD5CryptoServiceProvider();

            _longData = new Dictionary<string, HashedLong>();

            _stringData = new Dictionary<string, HashedString>();

            _apps = new Dictionary<long, App>();

            _games = new Dictionary<long, Game>();

	        _orders = new Dictionary<long, Order>();
	    }

	    private void Awake()
        {
            // A second DataHelper destroys its own game object, so only one set of caches ever
            // writes to storage.
            if (Instance != null && Instance != this)
            {
                Debug.Log("[DataHelper] Awake : destroy duplicate");
                Destroy(gameObject);
            }
            else
            {
                Debug.Log("[DataHelper] Awake : assign new instance");
                
                Instance = this;
                // Keeps the helper and its caches alive across scene loads.
                DontDestroyOnLoad(gameObject);
                
                // Reads the SimpleSQLManager from this same game object to back the container.
                _data = new SqliteDataContainer(GetComponent<SimpleSQLManager>());
                
                Load();
                
                // Both preference caches empty is taken as a new save: starting values are
                // written, and the migration flag is set to 1 at once so ApplyDataChangesIfNeeded
                // will not later wipe orders. Apps, games and orders are not counted in this
                // check.
                if (_longData.Count == 0 && _stringData.Count == 0)
                {
                    ApplyInitialValues();
                    SetDataChangesApplied();
                }
                else
                {
                    // Existing save: run the one-time order wipe if its flag is still 0.
                    ApplyDataChangesIfNeeded();
                }
            }
        }

        private void Load()
        {
            Debug.Log("[DataHelper] Load : ");

            // Each cache is cleared before filling, and records sharing a key overwrite each
            // other, so the last one read wins.
            _longData.Clear();
            foreach (HashedLong hashedLong in _data.GetLongs())
            {
                _longData[hashedLong.PrefName] = hashedLong;
            }

            _stringData.Clear();
            foreach (HashedString hashedString in _data.GetStrings())
            {
                _stringData[hashedString.PrefName] = hashedString;
            }

            _apps.Clear();
            foreach (App app in _data.GetApps())
            {
                _apps[app.Id] = app;
            }

            _games.Clear();
            foreach (Game game in _data.GetGames())
            {
                _games[game.Id] = game;
            }

            _orders.Clear();
            foreach (Order order in _data.GetOrders())
            {
                _orders[order.Id] = order;
            }
        }

        /// <summary>
        /// Upgrades are refreshed before the maxima are read, then health, food and energy are
        /// filled to those maxima and 100 cash is added; all of it goes through the hashed setters
        /// and is persisted.
        /// </summary>
        private void ApplyInitialValues()
        {
            UpgradeUtils.UpdateUpgrades();

            PlayerStateContainer.AddHealth(PlayerStateContainer.GetMaxHealth());
			PlayerStateContainer.AddFood(PlayerStateContainer.GetMaxFood());
            PlayerStateContainer.AddEnergy(PlayerStateContainer.GetMaxEnergy());
            PlayerStateContainer.AddCashMoney(100);

            UpgradeUtils.OnRoomPaid();
        }

        /// <summary>
        /// Only losing focus reaches the container; regaining focus does nothing.
        /// </summary>
        private void OnApplicationFocus(bool focusStatus)
        {
            if (!focusStatus)
            {
                _data.OnPause();
            }
        }

        private void OnDestroy()
        {
            Debug.Log("[DataHelper] OnDestroy : ");
            // A duplicate destroyed in Awake never set _data, so without this check its OnDestroy
            // would fail on a null container.
            if (_data != null)
            {
                _data.OnDestroy();
            }
        }

        #region Long

        /// <summary>
        /// An unknown name gets a fresh entry that is cached at once but only written to storage
        /// when a setter saves it.
        /// </summary>
        private HashedLong GetHashedLong(string prefName)
        {
            HashedLong hashedLong;
            if (_longData.ContainsKey(prefName))
            {
                hashedLong = _longData[prefName];
            }
            else
            {
                hashedLong = new HashedLong(prefName);
                _longData[prefName] = hashedLong;
            }

            return hashedLong;
        }

        /// <summary>
        /// Returns a new list, but its elements are the cached entries themselves, so changing one
        /// changes the cache.
        /// </summary>
        public List<HashedLong> GetHashedLongs()
        {
            return _longData.Values.ToList();
        }

        /// <summary>
        /// Check runs first, so a value whose hash does not match throws instead of being returned.
        /// </summary>
        public long GetLong(string prefName)
        {
            HashedLong hashedLong = GetHashedLong(prefName);
            Check(hashedLong);
            return hashedLong.Value;
        }

        /// <summary>
        /// Check runs before the write, so a tampered entry is reset and the call throws rather
        /// than overwriting it; otherwise the new value is stored with a fresh hash.
        /// </summary>
        public void SetLong(string prefName, long value)
        {
            HashedLong hashedLong = GetHashedLong(prefName);
            Check(hashedLong);
            hashedLong.Value = value;
            hashedLong.Hash = GetHash(hashedLong);
            Save(hashedLong);
        }

        public long AppendLong(string prefName, long value)
        {
            // Both shorter overloads fall back to the full long range for the bounds they leave
            // out.
            return AppendLong(prefName, value, long.MinValue, long.MaxValue);
        }

        public long AppendLong(string prefName, long value, long min)
        {
            return AppendLong(prefName, value, min, long.MaxValue);
        }
        
        /// <summary>
        /// Adds first, then clamps, then rehashes and saves, returning the stored result; e.g.
        /// stored 90, value 20, min 0, max 100 gives 110, clamped to 100.
        /// </summary>
        public long AppendLong(string prefName, long value, long min, long max)
        {
            HashedLong hashedLong = GetHashedLong(prefName);
            Check(hashedLong);
            hashedLong.Value = MathUtils.Clamp(hashedLong.Value + value, min, max);
            hashedLong.Hash = GetHash(hashedLong);
            Save(hashedLong);
            return hashedLong.Value;
        }

        /// <summary>
        /// A null entry is ignored rather than passed to the container.
        /// </summary>
        private void Save(HashedLong hashedLong)
        {
            if (hashedLong != null)
            {
                _data.Save(hashedLong);
            }
        }

        #endregion

        #region String

        /// <summary>
        /// Same fetch-or-create pattern as GetHashedLong, for string entries.
        /// </summary>
        private HashedString GetHashedString(string prefName)
        {
            HashedString hashedString;
            if (_stringData.ContainsKey(prefName))
            {
                hashedString = _stringData[prefName];
            }
            else
            {
                hashedString = new HashedString(prefName);
                _stringData[prefName] = hashedString;
            }
            return hashedString;
        }

        public List<HashedString> GetHashedStrings()
        {
            return _stringData.Values.ToList();
        }

        /// <summary>
        /// Throws through Check when the stored hash does not match the value.
        /// </summary>
        public string GetString(string prefName)
        {
            HashedString hashedString = GetHashedString(prefName);
            Check(hashedString);
            return hashedString.Value;
        }

        /// <summary>
        /// Checks the existing entry, then stores the value with a hash recomputed from it and
        /// persists it.
        /// </summary>
        public void SetString(string prefName, string value)
        {
            HashedString hashedString = GetHashedString(prefName);
            Check(hashedString);
            hashedString.Value = value;
            hashedString.Hash = GetHash(hashedString);
            Save(hashedString);
        }

        private void Save(HashedString hashedString)
        {
            if (hashedString != null)
            {
                _data.Save(hashedString);
            }
        }

        #endregion

        #region Hash

        /// <summary>
        /// Passes an entry that is still default or whose stored hash equals the one recomputed
        /// from its value; any other entry is reset, the reset is saved, and a SystemException is
        /// thrown.
        /// </summary>
        private void Check<T>(HashedData<T> hashedData)
        {
            if (hashedData.IsDefault () || GetHash(hashedData).Equals(hashedData.Hash)) {
                return;
            }
            // Name, value, hash and hash input are copied before Reset so the exception message
            // shows the corrupted state rather than the reset one.
            string prefName = hashedData.PrefName;
            T value = hashedData.Value;
            string hash = hashedData.Hash;
            string valueForHashString = hashedData.GetStringForHash();
            hashedData.Reset();
            // The reset is persisted, so the next load reads the reset entry rather than the
            // corrupted one.
            if (hashedData is HashedLong)
            {
                Save(hashedData as HashedLong);
            }
            else if (hashedData is HashedString)
	        {
                Save(hashedData as HashedString);
            }
            throw new SystemException("Value for '" + prefName + "' corrupted: v=" + value + "; h=" + hash + "; hs=" + valueForHashString);
        }

        /// <summary>
        /// Hashes the entry's GetStringForHash text as UTF-8 with MD5 and returns it as lowercase
        /// hex; null or empty text gives an empty string.
        /// </summary>
        private string GetHash<T>(HashedData<T> hashedData)
        {
            string valueString = hashedData.GetStringForHash();

            if (!string.IsNullOrEmpty(valueString))
            {
                // First we need to convert the string into bytes, which
                // means using a text encoder.
                UTF8Encoding utf8Encoder = new UTF8Encoding();

                // Copy the string as UTF-8 bytes.
                byte[] inputBytes = utf8Encoder.GetBytes(valueString);

                byte[] hash = _md5.ComputeHash(inputBytes);

                // Each byte becomes two lowercase hex digits, e.g. byte 10 becomes "0a", so the 16
                // MD5 bytes always make 32 characters and the PadLeft below leaves them unchanged.
                string hex = hash.Aggregate(string.Empty, (current, t) => current + Convert.ToString(t, 16).PadLeft(2, '0'));

                return hex.PadLeft(32, '0');
            }
            return string.Empty;
        }

        #endregion

        #region Programms

        /// <summary>
        /// Dispatches on the runtime type; a Programm that is neither App nor Game is not saved.
        /// </summary>
        public void SaveProgramm(Programm programm)
        {
            if (programm is App)
            {
                SaveApp((App) programm);
            }
            else if (programm is Game)
            {
                SaveGame((Game) programm);
            }
        }

        #endregion

        #region Apps

        public List<App> GetApps()
        {
            return _apps.Values.ToList();
        }

        /// <summary>
        /// An Id of zero or less marks a new app: it is given one more than the highest cached Id,
        /// e.g. cached Ids 1, 2 and 5 give 6, or 1 when none are cached. The passed object itself
        /// gets the new Id.
        /// </summary>
        public void SaveApp(App app)
        {
            if (app.Id <= 0)
            {
                if (_apps.Count > 0)
                {
                    app.Id = _apps.Values.Max(tmpApp => tmpApp.Id) + 1;
                }
                else
                {
                    app.Id = 1;
                }
                Debug.Log("[DH] SaveApp : id=" + app.Id);
            }

            // A positive Id that already exists replaces the cached app, and the container is
            // asked to save it.
            _apps[app.Id] = app;
            _data.Save(app);
        }

        #endregion

        #region Games

        public List<Game> GetGames()
        {
            return _games.Values.ToList();
        }

        /// <summary>
        /// Same Id rule as SaveApp: zero or less gets the highest cached game Id plus one, or 1
        /// when none are cached.
        /// </summary>
        public void SaveGame(Game game)
        {
            if (game.Id <= 0)
            {
                if (_games.Count > 0)
                {
                    game.Id = _games.Values.Max(tmpGame => tmpGame.Id) + 1;
                }
                else
                {
                    game.Id = 1;
                }
            }

	        _games[game.Id] = game;
            _data.Save (game);
        }

        #endregion

        #region Orders

        public List<Order> GetOrders()
        {
            return _orders.Values.ToList();
        }

        /// <summary>
        /// New orders get the highest cached order Id plus one, or 1, set through SetIdChecked.
        /// </summary>
        public void SaveOrder(Order order)
        {
            if (order.Id <= 0)
            {
                long newOrderId = _orders.Count > 0 ? _orders.Values.Max(tmpOrder => tmpOrder.Id) + 1 : 1;
                order.SetIdChecked(newOrderId);
            }

	        _orders[order.Id] = order;
            _data.Save(order);
        }

        /// <summary>
        /// Removes by Id from both the cache and the container.
        /// </summary>
        public void RemoveOrder(Order order)
        {
            _orders.Remove(order.Id);
            _data.Remove(order);
        }

        #endregion

        /// <summary>
        /// Clears storage, writes the migration flag, reloads, then empties every cache and writes
        /// the starting values again through the hashed setters.
        /// </summary>
        public void Reset ()
		{
		    _data.Reset ();
            SetDataChangesApplied ();
            Load();

            _longData.Clear();
            _stringData.Clear();
            _apps.Clear();
            _games.Clear();
            _orders.Clear();

            ApplyInitialValues();
		}

        /// <summary>
        /// Replaces all stored data with the given lists: each record is saved and cached exactly
        /// as passed, with no hash Check and no new Ids.
        /// </summary>
        public void Reset(List<HashedLong> hashedLongs, List<HashedString> hashedStrings, List<App> apps, List<Game> games,
            List<Order> orders)
        {
            _data.Reset();
            // The flag is written before the caches are cleared, so it stays in storage unless the
            // given longs contain a different value for the same key.
            SetDataChangesApplied();

            _longData.Clear();
            foreach (HashedLong hashedLong in hashedLongs)
            {
                _data.Save(hashedLong);
                _longData[hashedLong.PrefName] = hashedLong;
            }

           _stringData.Clear();
            foreach (HashedString hashedString in hashedStrings)
            {
                _data.Save(hashedString);
                _stringData[hashedString.PrefName] = hashedString;
            }

            _apps.Clear();
            foreach (App app in apps)
            {
                _data.Save(app);
                _apps[app.Id] = app;
            }

            _games.Clear();
            foreach (Game game in games)
            {
                _data.Save(game);
                _games[game.Id] = game;
            }

            _orders.Clear();
            foreach (Order order in orders)
            {
                _data.Save(order);
                _orders[order.Id] = order;
            }
        }

        /// <summary>
        /// One-time migration: while the flag is 0, every order is deleted, then the flag becomes 1
        /// so later starts skip it.
        /// </summary>
        private void ApplyDataChangesIfNeeded()
        {
            if (GetLong(OrdersTimeUpdated) == 0)
            {
                // A fresh snapshot is taken on each step, because RemoveOrder changes the
                // dictionary and enumerating it directly during removal would throw.
                for (int i = _orders.Values.ToList().Count - 1; i >= 0; i--)
                {
                    Order order = _orders.Values.ToList()[i];
                    RemoveOrder(order);
                }

                SetLong(OrdersTimeUpdated, 1);
            }
        }

        /// <summary>
        /// Marks the migration as done without touching orders, used where there are no old orders
        /// to wipe.
        /// </summary>
        private void SetDataChangesApplied()
        {
            SetLong(OrdersTimeUpdated, 1);
        }
    }
}
