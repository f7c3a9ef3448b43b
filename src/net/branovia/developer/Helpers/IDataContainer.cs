/*
 * Declares a store that saves and returns hashed longs, hashed strings, apps, orders and games,
 * with reset, pause and destroy hooks.
 */
using System.Collections.Generic;

using Model;
using net.branovia.developer.Model.Data;

namespace net.branovia.developer.Helpers
{
	public interface IDataContainer
	{
		void Save( HashedLong hashedLong );
		
		HashedLong[] GetLongs();
		
		void Save( HashedString hashedString );
		
		HashedString[] GetStrings();
		
		List<App> GetApps();

		void Save( App app );

		List<Order> GetOrders();
		
		void Save( Order order );

		/// <summary>
		/// Orders are the only record kind that has a removal operation here.
		/// </summary>
		void Remove( Order order );
		
		List<Game> GetGames();

		void Save( Game game );

		void Reset();

		void OnDestroy();

		void OnPause();
	}
}
