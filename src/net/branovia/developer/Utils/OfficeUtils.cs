/*
 * Creates random office orders and tracks which workplace each order occupies, reading and writing
 * all state through DataHelper.Instance. A new order gets a matched name and description pair and
 * a random icon, with price and duration scaled by how many apps and games exist. TakeOrderToWork
 * stamps the order with a workplace and start time and saves it; CancelOrder and SetOrderSold
 * remove it. Workplace purchase flags are long prefs stored under each workplace's pref name, and
 * each change broadcasts WORKPLACES_CHANGED.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Model;
using Helpers;
using net.branovia.developer.Helpers;
using UnityEngine;
using Random = UnityEngine.Random;

namespace net.branovia.developer.Utils {
    public static class OfficeUtils {
        private static readonly string[] OrderNameKeys = {
            @"order_name_1",
            @"order_name_2",
            @"order_name_3",
            @"order_name_4",
            @"order_name_5",
            @"order_name_6",
            @"order_name_7",
            @"order_name_8",
            @"order_name_9",
            @"order_name_10"
        };
        
        private static readonly string[] OrderDescriptionKeys = {
            @"order_description_1",
            @"order_description_2",
            @"order_description_3",
            @"order_description_4",
            @"order_description_5",
            @"order_description_6",
            @"order_description_7",
            @"order_description_8",
            @"order_description_9",
            @"order_description_10"
        };
        
        private static readonly string[] OrderIconNames = {
            @"app",
            @"game"
        };
        
        /// <summary>
        /// The base price grows with the square root of the average of the app and game counts. A
        /// draw in [0, 450) then picks a multiplier from bands 90, 80, 70 and so on down to 10
        /// wide, so 0.6 is the most likely (20%) and 1.4 the least (about 2%). Example: 3 apps and
        /// 5 games give ag 4 and p ≈ 335.4; a draw of 100 selects 0.7, giving 234.
        /// </summary>
        private static long GetOrderPrice() {
            float ag = (DataHelper.Instance.GetApps().Count + DataHelper.Instance.GetGames().Count) / 2.0f;
            float p = 150.0f * Mathf.Sqrt(1 + ag);
            float r = Random.Range(0.0f, 450.0f);
            if (r < 90.0f) {
                return (long) (p * 0.6f);
            }
            if (r < 170.0f) {
                return (long) (p * 0.7f);
            }
            if (r < 240.0f) {
                return (long) (p * 0.8f);
            }
            if (r < 300.0f) {
                return (long) (p * 0.9f);
            }
            if (r < 350.0f) {
                return (long) (p * 1.0f);
            }
            if (r < 390.0f) {
                return (long) (p * 1.1f);
            }
            if (r < 420.0f) {
                return (long) (p * 1.2f);
            }
            if (r < 440.0f) {
                return (long) (p * 1.3f);
            }
            return (long) (p * 1.4f);
        }

        /// <summary>
        /// Experience grows with the square root of the order id. An order with no id yet (id &lt;=
        /// 0) uses the next id after the largest stored one, or 1 when none are stored. For
        /// example, id 1 gives 10 and id 100 gives 102.
        /// </summary>
        public static long GetOrderExp(Order order) {
            long orderId = order.Id;
            if (orderId <= 0) {
                var orders = DataHelper.Instance.GetOrders();
                orderId = orders.Count > 0 ? orders.Max(order1 => order1.Id) + 1 : 1;
            }
            float ex = 10 * Mathf.Sqrt(orderId * 1.05f);
            return (long) ex;
        }

        private static long GetOrderDuration() {
            float ag = (DataHelper.Instance.GetApps().Count + DataHelper.Instance.GetGames().Count) / 2.0f;
            // At 100 ns per DateTime tick, the base is 30 minutes plus one hour scaled by sqrt(1 +
            // ag/8). With no apps or games this is 5.4e10 ticks, or 90 minutes.
            float d = 1.8e10f + 3.6e10f * Mathf.Sqrt(1.0f + ag / 8.0f);
            // Uses the same bands as the price but with the multipliers reversed: the long
            // multiplier 1.4 is the most likely and the short 0.6 the least.
            float r = Random.Range(0.0f, 450.0f);
            if (r < 90.0f) {
                return (long) (d * 1.4f);
            }
            if (r < 170.0f) {
                return (long) (d * 1.3f);
            }
            if (r < 240.0f) {
                return (long) (d * 1.2f);
            }
            if (r < 300.0f) {
                return (long) (d * 1.1f);
            }
            if (r < 350.0f) {
                return (long) (d * 1.0f);
            }
            if (r < 390.0f) {
                return (long) (d * 0.9f);
            }
            if (r < 420.0f) {
                return (long) (d * 0.8f);
            }
            if (r < 440.0f) {
                return (long) (d * 0.7f);
            }
            return (long) (d * 0.6f);
        }

        public static Order GetRandomOrder() {
            // One index selects both the name and the description, so the pair stays matched. The
            // index is bounded by the description array, so the name array must be at least as
            // long. The icon is drawn independently.
            int index = Random.Range(0, OrderDescriptionKeys.Length);
            var order = new Order {
                NameKey = OrderNameKeys[index],
                DescriptionKey = OrderDescriptionKeys[index],
                IconName = OrderIconNames[Random.Range(0, OrderIconNames.Length)],
            };
            order.SetPriceChecked(GetOrderPrice());
            order.SetDurationChecked(GetOrderDuration());
            order.SetSoldChecked(0);
            return order;
        }

        public static void TakeOrderToWork([NotNull] Workplace workplace, [NotNull] Order order) {
            // The workplace and start time are set before saving so the stored order carries them.
            // The broadcast comes after the save so listeners read the updated data.
            order.WorkplaceNumber = workplace.Number;
            order.StartTime = DateTime.UtcNow.Ticks;
            DataHelper.Instance.SaveOrder(order);
            Messenger.Broadcast(@"WORKPLACES_CHANGED");
            Debug.Log(@"[OfficeUtils] TakeOrderToWork : " + DataHelper.Instance.GetOrders().Count);
        }

        public static void CancelOrder([NotNull] Workplace workplace, [NotNull] Order order) {
            DataHelper.Instance.RemoveOrder(order);
            Messenger.Broadcast(@"WORKPLACES_CHANGED");
        }

        public static void SetOrderSold([NotNull] Workplace workplace, [NotNull] Order order, bool sold) {
            // The sold flag is written to the order object, and then the order is removed from the
            // stored orders whichever flag is passed.
            order.SetSoldChecked(sold ? 1 : 0);
            DataHelper.Instance.RemoveOrder(order);
            Messenger.Broadcast(@"WORKPLACES_CHANGED");
        }

        public static void SetWorkplacePurchased(Workplace workplace, bool purchased) {
            DataHelper.Instance.SetLong(workplace.GetPrefName(), purchased ? 1L : 0L);
            Messenger.Broadcast(@"WORKPLACES_CHANGED");    
        }

        public static bool IsWorkplacePurchased(Workplace workplace) {
            // Any positive stored value counts as purchased.
            return DataHelper.Instance.GetLong(workplace.GetPrefName()) > 0L;
        }

        [CanBeNull]
        public static Workplace GetFreeWorkspace() {
            // Returns the first purchased workplace, in container order, that has no unsold order
            // assigned, or null if there is none. For example, if workplaces 1, 2 and 3 are
            // purchased and unsold orders sit on 1 and 3, the result is 2.
            var purchasedWorkplaces = WorkplacesContainer.GetWorkplaces().Where(workplace => workplace.Purchased);
            var orders = DataHelper.Instance.GetOrders().Where(order => order.Sold <= 0L);
            return purchasedWorkplaces.FirstOrDefault(workplace => orders.All(order => order.WorkplaceNumber != workplace.Number));
        }

        [CanBeNull]
        public static Order GetWorkspaceOrder(Workplace workplace) {
            var orders = DataHelper.Instance.GetOrders().Where(order => order.Sold <= 0L);
            return orders.FirstOrDefault(order => order.WorkplaceNumber == workplace.Number);
        }

        public static bool IsWorkplaceUnlocked(Workplace workplace) {
            // Workplaces unlock in sequence: number 1 is always unlocked, and any other only once
            // the previous number is purchased. For example, workplace 3 needs 2 to be bought.
            return (workplace.Number == 1L) || IsWorkplacePurchased(WorkplacesContainer.GetWorkplace(workplace.Number - 1));
        }
    }
}
