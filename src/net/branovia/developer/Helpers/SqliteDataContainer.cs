/*
 * Stores save data in SQLite through SimpleSQL with deferred writes. Each Save, Remove and Reset
 * call only enqueues a SQL command under lockObject. A background thread drains the queue,
 * sleeping 100 ms between checks, and runs each batch under executeLock. Reads query the tables
 * directly on the caller's thread, so a value just saved is visible only after its command has
 * run. OnPause flushes pending commands synchronously, and OnDestroy waits until the worker has
 * emptied the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Model;
using net.branovia.developer.Model.Data;
using SimpleSQL;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace net.branovia.developer.Helpers
{
	public class SqliteDataContainer : IDataContainer
	{
		private readonly SimpleSQLManager _sqlManager;
		private Thread _thread;
		private bool _destroying;
		/// <summary>
		/// lockObject guards the queue and executeLock guards running SQL, so a worker batch and an
		/// OnPause flush never execute at the same time.
		/// </summary>
		private static readonly object lockObject = new object();
		private static readonly object executeLock = new object();
		private volatile Queue<Command> _commandsQueue = new Queue<Command>();

		public SqliteDataContainer(SimpleSQLManager sqlManager)
		{
			// The tables are set up before the worker starts, so the first queued statements find
			// them.
			_sqlManager = sqlManager;
			_sqlManager.CreateTable<HashedString>();
			_sqlManager.CreateTable<HashedLong>();
			_sqlManager.CreateTable<Order>();
			_sqlManager.CreateTable<Game>();
			_sqlManager.CreateTable<App>();
			_thread = new Thread(ExecuteCommands);
			// As a background thread, the worker alone does not keep the process running.
			_thread.IsBackground = true;
			_thread.Start();
		}

		public HashedLong GetLong(string name)
		{
			List<HashedLong> list = new List<HashedLong>(_sqlManager.Table<HashedLong>().Where(hl => hl.PrefName == name));
			// A missing name yields a new HashedLong that is stored only if later passed to Save.
			// If several rows match, the first one returned wins.
			return list.Count > 0 ? list[0] : new HashedLong(name);
		}

		public void Save(HashedLong hashedLong)
		{
			lock (lockObject)
			{
				// INSERT OR REPLACE replaces a row that conflicts on a unique key and inserts
				// otherwise.
				_commandsQueue.Enqueue(new Command(
					"INSERT OR REPLACE INTO 'HashedLong' (PrefName, Value, Hash) VALUES(?, ?, ?);",
					hashedLong.PrefName, hashedLong.Value, hashedLong.Hash));
			}
		}

		public HashedLong[] GetLongs()
		{
			List<HashedLong> hashedLongs = new List<HashedLong>(from hl in _sqlManager.Table<HashedLong>() select hl);
			return hashedLongs.ToArray();
		}

		public HashedString GetString(string name)
		{
			List<HashedString> list = new List<HashedString>(_sqlManager.Table<HashedString>().Where(hs => hs.PrefName == name));
			return list.Count > 0 ? list[0] : new HashedString(name);
		}

		public void Save(HashedString hashedString)
		{
			lock (lockObject)
			{
				_commandsQueue.Enqueue(new Command(
					"INSERT OR REPLACE INTO 'HashedString' (PrefName, Value, Hash) VALUES(?, ?, ?);",
					hashedString.PrefName, hashedString.Value, hashedString.Hash));
			}
		}

		public HashedString[] GetStrings()
		{
			List<HashedString> hashedStrings = new List<HashedString>(from hs in _sqlManager.Table<HashedString>() select hs);
			return hashedStrings.ToArray();
		}

		public List<App> GetApps()
		{
			return new List<App>(from app in _sqlManager.Table<App>() select app);
		}

		public void Save(App app)
		{
			lock (lockObject)
			{
				_commandsQueue.Enqueue(new Command(
					"INSERT OR REPLACE INTO 'App' (Id, Name, Progress, ProgressHash, SellPrice, Sold) VALUES(?, ?, ?, ?, ?, ?);",
					app.Id, app.Name, app.Progress, app.ProgressHash, app.SellPrice, app.Sold));
			}
		}

		public List<Game> GetGames()
		{
			return new List<Game>(from game in _sqlManager.Table<Game>() select game);
		}

		public void Save(Game game)
		{
			lock (lockObject)
			{
				_commandsQueue.Enqueue(new Command(
					"INSERT OR REPLACE INTO 'Game' (Id, Name, Progress, ProgressHash, Date, Published) VALUES(?, ?, ?, ?, ?, ?);",
					game.Id, game.Name, game.Progress, game.ProgressHash, game.Date, game.Published));
			}
		}

		public List<Order> GetOrders()
		{
			return new List<Order>(from order in _sqlManager.Table<Order>() select order);
		}

		public void Save(Order order)
		{
			lock (lockObject)
			{
				// The table name is quoted because ORDER is an SQL keyword.
				_commandsQueue.Enqueue(new Command(
					"INSERT OR REPLACE INTO 'Order' (Id, NameKey, DescriptionKey, IconName, Price, PriceHash, DurationTicks, DurationHash, Sold, SoldHash, StartTime, WorkplaceNumber) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?);",
					order.Id, order.NameKey, order.DescriptionKey, order.IconName, order.Price, order.PriceHash, order.DurationTicks, order.DurationHash, order.Sold, order.SoldHash, order.StartTime, order.WorkplaceNumber));
			}
		}

		public void Remove(Order order)
		{
			lock (lockObject)
			{
				_commandsQueue.Enqueue(new Command(
					"DELETE FROM 'Order' WHERE Id = ?;",
					order.Id));
			}
		}

		public void Reset()
		{
			lock (lockObject)
			{
				// The five deletes run in this order, after any saves queued earlier, and only
				// when the queue is next drained.
				_commandsQueue.Enqueue(new Command("DELETE FROM 'HashedLong';"));
				_commandsQueue.Enqueue(new Command("DELETE FROM 'HashedString';"));
				_commandsQueue.Enqueue(new Command("DELETE FROM 'Game';"));
				_commandsQueue.Enqueue(new Command("DELETE FROM 'App';"));
				_commandsQueue.Enqueue(new Command("DELETE FROM 'Order';"));
			}
		}

		public void OnDestroy()
		{
			Debug.Log("[SqliteDataContainer] OnDestroy start : commands left count = " + _commandsQueue.Count);
			// Once this flag is set the worker stops sleeping and loops until the queue is empty,
			// so Join returns only after every pending command has run.
			_destroying = true;
			_thread.Join();
			Debug.Log("[SqliteDataContainer] OnDestroy end : commands left count = " + _commandsQueue.Count);
		}

		public void OnPause()
		{
			Debug.Log("[SqliteDataContainer] OnPause start : commands left count = " + _commandsQueue.Count);
			// It first waits for a batch the worker is running, even with the queue empty, so the
			// writes keep their order and are all done when pause returns.
			lock (executeLock)
			if (_commandsQueue.Count > 0)
			{
				// Commands run here on the calling thread with lockObject held, so saves from
				// other threads block until the flush ends.
				lock (lockObject)
				{
					while (_commandsQueue.Count > 0)
					{
						Command command = _commandsQueue.Dequeue();
						try
						{
							_sqlManager.Execute(command.Sql, command.Params);
						}
						catch (Exception e)
						{
							Debug.LogException(e);
						}
					}
				}
			}
			Debug.Log("[SqliteDataContainer] OnPause end : commands left count = " + _commandsQueue.Count);
		}

		private void ExecuteCommands()
		{
			Debug.Log("[SqliteDataContainer] ================= ExecuteCommands init :  =================");
			// The loop exits only when the destroy flag is set and the queue is empty.
			while (!_destroying || _commandsQueue.Count > 0)
			{
				// This unlocked Count read only decides whether to try; the actual drain below
				// takes the lock.
				if (_commandsQueue.Count > 0)
				{
					// Commands are moved to a local queue so the lock is released before the slow
					// SQL runs, letting callers keep enqueueing meanwhile. The batch runs under
					// executeLock, so OnPause can't run newer commands before it.
					lock (executeLock)
					{
						var tempQueue = new Queue<Command>();
						lock (lockObject)
						{
							while (_commandsQueue.Count > 0)
							{
								tempQueue.Enqueue(_commandsQueue.Dequeue());
							}
						}
						while (tempQueue.Count > 0)
						{
							Command command = tempQueue.Dequeue();
							try
							{
								_sqlManager.Execute(command.Sql, command.Params);
							}
							catch (Exception e)
							{
								// A failing command is logged and dropped, and the rest of the
								// batch still runs.
								Debug.LogException(e);
							}
						}
					}
				}
				// Once destroying, the worker skips the sleep so the remaining commands are
				// drained without delay.
				if (!_destroying)
				{
					Thread.Sleep(100);
				}
			}
		}

		private class Command
		{
			/// <summary>
			/// The counter is shared by all commands, and each caller builds its command inside
			/// lockObject, which keeps the numbers sequential.
			/// </summary>
			private static long _counter = 0;
			public readonly string Sql;
			public readonly object[] Params;
			public readonly long Number;

			public Command(string sql, params object[] @params)
			{
				Sql = sql;
				Params = @params;
				// Number records the order in which commands were created.
				Number = _counter++;
			}
		}
	}
}
