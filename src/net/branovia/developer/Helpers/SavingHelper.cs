/*
 * Writes DataHelper's hashed longs, hashed strings, apps, games and orders as one JSON text
 * through JsonUtils. Loading reads the five lists back and passes them to DataHelper.Reset. Both
 * operations run synchronously and call the handler before they return. Awake keeps the first
 * instance, and any later copy destroys its own game object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Model;
using net.branovia.developer.Model.Data;
using net.branovia.developer.Utils;
using UnityEngine;

namespace net.branovia.developer.Helpers
{
    /// <summary>
    /// Saves the whole game state to one file in the data folder and loads it back. A single
    /// instance is kept across scene loads.
    /// </summary>
    public class SavingHelper : MonoBehaviour
    {
        /// <summary>
        /// The file sits under Application.persistentDataPath, and each save overwrites it.
        /// </summary>
        private const string SaveFileName = "saved_game.json";

        private static SavingHelper _instance;

        public delegate void OperationCompletedHandler(bool success);

        public static SavingHelper Instance
        {
            get { return _instance; }
        }

        private void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
            }
            else
            {
                _instance = this;
                DontDestroyOnLoad(gameObject);
            }
        }

        private static string GetSaveFilePath()
        {
            return Path.Combine(Application.persistentDataPath, SaveFileName);
        }

        public void SaveGame(OperationCompletedHandler completedHandler)
        {
            DataHelper data = DataHelper.Instance;
            bool success;
            try
            {
                // The file is written in one call. A failure in serializing or writing is logged
                // and reported as false, with no retry.
                File.WriteAllText(GetSaveFilePath(), JsonUtils.ToJsonString(data.GetHashedLongs(), data.GetHashedStrings(),
                    data.GetApps(), data.GetGames(), data.GetOrders()));
                success = true;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                success = false;
            }
            // The handler runs outside the try, so an exception thrown by the handler itself is
            // not caught or reported as a failed save.
            completedHandler(success);
        }

        /// <summary>
        /// A missing or unreadable file answers false and changes nothing. Otherwise the saved state
        /// replaces the current one and every screen is told to refresh.
        /// </summary>
        public void LoadGame(OperationCompletedHandler completedHandler)
        {
            List<HashedLong> hashedLongs;
            List<HashedString> hashedStrings;
            List<App> apps;
            List<Game> games;
            List<Order> orders;
            try
            {
                JsonUtils.FromJsonString(File.ReadAllText(GetSaveFilePath()), out hashedLongs, out hashedStrings,
                    out apps, out games, out orders);
            }
            catch (Exception e)
            {
                Debug.Log("[SavingHelper] LoadGame : " + e.Message);
                completedHandler(false);
                return;
            }
            // Reset gets the lists in the order they were saved. The broadcasts come before the
            // handler, so listeners have refreshed by the time it hears true.
            DataHelper.Instance.Reset(hashedLongs, hashedStrings, apps, games, orders);
            Messenger.Broadcast(Constants.MessagePlayerStateChanged);
            Messenger.Broadcast(Constants.MessagePlayerViewChanged);
            Messenger.Broadcast(Constants.MessageUpgradesChanged);
            completedHandler(true);
        }
    }
}
