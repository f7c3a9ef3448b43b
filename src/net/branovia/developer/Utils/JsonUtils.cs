/*
 * Converts saved data (hashed longs and strings, apps, games and orders) to and from one JSON
 * string with Unity's JsonUtility. ToJsonString copies each model object into a private
 * [Serializable] wrapper struct of public fields. It then puts the five wrapper arrays and a UTC
 * timestamp into one container object and serializes that. FromJsonString parses the same
 * container shape and rebuilds model objects from each wrapper through their constructors,
 * returning them as five out lists. The wrapper field names are the JSON keys, so both directions
 * depend on them matching.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Model;
using net.branovia.developer.Model.Data;

namespace net.branovia.developer.Utils {
    public static class JsonUtils {
        /// <summary>
        /// Flat copy of a HashedString. JsonUtility writes the public fields of [Serializable]
        /// types, so the values are copied out of the model here, and these field names become the
        /// JSON keys.
        /// </summary>
        [System.Serializable]
        private struct HashedStringJsonWrapper {
            public string PrefName;
            public string Value;
            public string Hash;
            
            public HashedStringJsonWrapper(HashedString hashedString) {
                PrefName = hashedString.PrefName;
                Value = hashedString.Value;
                Hash = hashedString.Hash;
            }
        }

        [System.Serializable]
        private struct HashedLongJsonWrapper {
            public string PrefName;
            public long Value;
            public string Hash;
            
            public HashedLongJsonWrapper(HashedLong hashedLong) {
                PrefName = hashedLong.PrefName;
                Value = hashedLong.Value;
                Hash = hashedLong.Hash;
            }
        }

        [System.Serializable]
        private struct AppJsonWrapper {
            public long Id;
            public string Name;
            public long Progress;
            public string ProgressHash;
            public long SellPrice;
            public long Sold;
            
            public AppJsonWrapper(App app) {
                Id = app.Id;
                Name = app.Name;
                Progress = app.Progress;
                ProgressHash = app.ProgressHash;
                SellPrice = app.SellPrice;
                Sold = app.Sold;
            }
        }

        [System.Serializable]
        private struct GameJsonWrapper {
            public long Id;
            public string Name;
            public long Progress;
            public string ProgressHash;
            public string Date;
            public long Published;
            
            public GameJsonWrapper(Game game) {
                Id = game.Id;
                Name = game.Name;
                Progress = game.Progress;
                ProgressHash = game.ProgressHash;
                Date = game.Date;
                Published = game.Published;
            }
        }

        /// <summary>
        /// Price, duration and sold count each travel with their own hash field, while StartTime
        /// and WorkplaceNumber have none. FromJsonString passes these fields to the Order
        /// constructor in the same order as they are declared here.
        /// </summary>
        [System.Serializable]
        private struct OrderJsonWrapper {
            public long Id;
            public string NameKey;
            public string DescriptionKey;
            public string IconName;
            public long Price;
            public string PriceHash;
            public long DurationTicks;
            public string DurationHash;
            public long Sold;
            public string SoldHash;
            public long StartTime;
            public long WorkplaceNumber;
            
            public OrderJsonWrapper(Order order) {
                Id = order.Id;
                NameKey = order.NameKey;
                DescriptionKey = order.DescriptionKey;
                IconName = order.IconName;
                Price = order.Price;
                PriceHash = order.PriceHash;
                DurationTicks = order.DurationTicks;
                DurationHash = order.DurationHash;
                Sold = order.Sold;
                SoldHash = order.SoldHash;
                StartTime = order.StartTime;
                WorkplaceNumber = order.WorkplaceNumber;
            }
        }

        /// <summary>
        /// Holds the five arrays as fields of one root object. JsonUtility cannot take a bare array
        /// or list as the top-level value, so the arrays travel inside this object; the orders are
        /// stored under the singular key HashedOrder.
        /// </summary>
        [System.Serializable]
        private class HashedJsonWrappersContainer {
            public long TimeTicks;
            public HashedLongJsonWrapper[] HashedLongs;
            public HashedStringJsonWrapper[] HashedStrings;
            public AppJsonWrapper[] HashedApps;
            public GameJsonWrapper[] HashedGames;
            public OrderJsonWrapper[] HashedOrder;
            
            public HashedJsonWrappersContainer(long timeTicks, HashedLongJsonWrapper[] hashedLongs,
                HashedStringJsonWrapper[] hashedStrings, AppJsonWrapper[] hashedApps,
                GameJsonWrapper[] hashedGames, OrderJsonWrapper[] hashedOrder) {
                TimeTicks = timeTicks;
                HashedLongs = hashedLongs;
                HashedStrings = hashedStrings;
                HashedApps = hashedApps;
                HashedGames = hashedGames;
                HashedOrder = hashedOrder;
            }
        }

        /// <summary>
        /// Each input list is projected one-to-one into a wrapper array in its original order, so
        /// an empty list gives an empty JSON array. All five lists must be non-null, because Select
        /// is called on each.
        /// </summary>
        public static string ToJsonString(List<HashedLong> hashedLongs, List<HashedString> hashedStrings,
            List<App> apps, List<Game> games, List<Order> orders) {
            // TimeTicks records the moment of saving as UTC DateTime ticks in 100 ns units.
            var hashedJsonWrappersContainer = new HashedJsonWrappersContainer(System.DateTime.UtcNow.Ticks,
                hashedLongs.Select(hashedLong => new HashedLongJsonWrapper(hashedLong)).ToArray(),
                hashedStrings.Select(hashedString => new HashedStringJsonWrapper(hashedString)).ToArray(),
                apps.Select(app => new AppJsonWrapper(app)).ToArray(),
                games.Select(game => new GameJsonWrapper(game)).ToArray(),
                orders.Select(order => new OrderJsonWrapper(order)).ToArray()
            );
            return JsonUtility.ToJson(hashedJsonWrappersContainer);
        }

        public static void FromJsonString(string jsonString, out List<HashedLong> hashedLongs, out List<HashedString> hashedStrings,
            out List<App> apps, out List<Game> games, out List<Order> orders) {
            // The JSON must have the container's shape. Each of the five arrays is then mapped
            // with Select, so each must be present in the parsed result.
            var hashedJsonWrappersContainer = JsonUtility.FromJson<HashedJsonWrappersContainer>(jsonString);
            // Each wrapper becomes a new model object through its constructor, so the returned
            // lists hold fresh instances in the JSON's order.
            hashedLongs = hashedJsonWrappersContainer.HashedLongs.Select(json 
                => new HashedLong(json.PrefName, json.Value, json.Hash)).ToList();
            hashedStrings = hashedJsonWrappersContainer.HashedStrings.Select(json 
                => new HashedString(json.PrefName, json.Value, json.Hash)).ToList();
            apps = hashedJsonWrappersContainer.HashedApps.Select(json
                => new App(json.Id, json.Name, json.Progress, json.ProgressHash, json.SellPrice, json.Sold)).ToList();
            games = hashedJsonWrappersContainer.HashedGames.Select(json
                => new Game(json.Id, json.Name, json.Progress, json.ProgressHash, json.Date, json.Published)).ToList();
            orders = hashedJsonWrappersContainer.HashedOrder.Select(json
                => new Order(json.Id, json.NameKey, json.DescriptionKey, json.IconName, json.Price, json.PriceHash, 
                    json.DurationTicks, json.DurationHash, json.Sold, json.SoldHash, json.StartTime, 
                    json.WorkplaceNumber)).ToList();
            // Logs, for each kind, the parsed array length next to the resulting list count. Each
            // Select maps one wrapper to one object, so the two numbers match.
            Debug.Log($@"[JsonUtils] FromJsonString: " +
                      $@"hlc=({hashedJsonWrappersContainer.HashedLongs.Length}; {hashedLongs.Count}), " +
                      $@"hsc=({hashedJsonWrappersContainer.HashedStrings.Length}; {hashedStrings.Count}), " +
                      $@"ac=({hashedJsonWrappersContainer.HashedApps.Length}; {apps.Count}), " +
                      $@"gc=({hashedJsonWrappersContainer.HashedGames.Length}; {games.Count}), " +
                      $@"oc=({hashedJsonWrappersContainer.HashedOrder.Length}; {orders.Count})");
        }
    }
}
