/*
 * Runs a clicking race against 19 simulated rivals inside a dialog and reports the player's
 * finishing place. Start picks a GameLogic from the competition type, wires the keyboard button to
 * it and lets Update drive it every frame. The first press starts the race and later presses count
 * as clicks. Medal competitions rank by clicks made within 30 seconds, and cup competitions rank
 * by who reaches 300 clicks first. When a logic ends, it calls OnGameEnded, which raises
 * CompetitionEnded, spends energy, broadcasts the state change and hides the dialog;
 * ConfCompetition must be set before Start runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Helpers;
using Model;
using net.branovia.developer;
using net.branovia.developer.Helpers;
using net.branovia.developer.View;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace Dialogs
{
	public class Competition : Dialog
	{
		/// <summary>
		/// Receives the competition and the player's 1-based place, where 1 is best.
		/// </summary>
		public delegate void ResultHandler(ConfCompetition confCompetition, int place);

		/// <summary>
		/// Minutes and seconds, two digits each: 75 seconds shows as 01.15.
		/// </summary>
		private const string TimerFormat = "{0:00}.{1:00}";

		[UnityEngine.SerializeField]
		private Button _closeButton;

		[UnityEngine.SerializeField]
		private ConfCompetitionPcCoderScript _coderScript;

		[UnityEngine.SerializeField]
		private Button _keyboardButton;

		[UnityEngine.SerializeField]
		private ProgressBar _progessBar;

		[UnityEngine.SerializeField]
		private Text _timerText;

		[UnityEngine.SerializeField]
		private Text _clicksText;

		[UnityEngine.SerializeField]
		[UnityEngine.Header("name-place-value")]
		private TextsList _resultTextsList;

		private ConfCompetition _confCompetition;
		private GameLogic _gameLogic;

		public ConfCompetition ConfCompetition
		{
			get { return _confCompetition; }
			set { _confCompetition = value; }
		}

		/// <summary>
		/// Raised from OnGameEnded without a null check, so a handler must be attached before the
		/// race ends.
		/// </summary>
		public event ResultHandler CompetitionEnded;

		protected override void Start()
		{
			base.Start();
			// The type decides the rules; any type other than medal or cup throws here.
			switch (_confCompetition.Type)
			{
				case ConfCompetitionType.MedalCompetition:
					_gameLogic = new MaxClicksInTime(this);
					break;
				case ConfCompetitionType.CupCompetition:
					_gameLogic = new FastestClicksCount(this);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			_closeButton.onClick.AddListener(Hide);

			// Every key press goes to the chosen logic, which both starts the race and counts
			// clicks.
			_keyboardButton.onClick.AddListener(_gameLogic.TypeProgrammClicked);

			_progessBar.SetProgress(1);

			_resultTextsList.Strings = new List<string[]>();

			// OnStart only fills the labels; the race itself waits for the first key press.
			_gameLogic.OnStart();
		}

		private void Update()
		{
			_gameLogic.Update();
		}

		/// <summary>
		/// Reached from a logic's EndCompetition with the place computed there.
		/// </summary>
		private void OnGameEnded(int place)
		{
			UnityEngine.Debug.Log("[Competition] OnGameEnded : " + place);
			CompetitionEnded(_confCompetition, place);

			PlayerStateContainer.AddEnergy(-Constants.EnergyPerAction);
			Messenger.Broadcast("PLAYER_STATE_CHANGED");

			Hide();
		}

		/// <summary>
		/// Shared state machine: idle when neither flag is set, running while _active, finished
		/// once _ended. _timer grows only while running, and _playerClicks counts presses made
		/// while running.
		/// </summary>
		private abstract class GameLogic
		{
			protected Competition _competition;
			protected bool _active;
			protected bool _ended;
			protected float _timer;
			protected long _playerClicks;

			protected GameLogic(Competition competition)
			{
				_competition = competition;
			}

			public virtual void OnStart()
			{
			}

			protected virtual void StartCompetition()
			{
				UnityEngine.Debug.Log("[GameLogic] StartCompetition : ");
				_active = true;
				_ended = false;
			}

			protected virtual void EndCompetition()
			{
				UnityEngine.Debug.Log("[GameLogic] EndCompetition : ");
				_active = false;
				_ended = true;
			}

			/// <summary>
			/// The press that starts the race is not counted as a click, and presses after the end
			/// do nothing.
			/// </summary>
			public virtual void TypeProgrammClicked()
			{
				UnityEngine.Debug.Log("[GameLogic] TypeProgrammClicked : a=" + _active + "; e=" + _ended);
				if (_active)
				{
					_playerClicks++;
					_competition._coderScript.PrintChars(20);
				}
				else if (!_ended)
				{
					StartCompetition();
				}
			}

			public virtual void Update()
			{
				if (_active)
				{
					_timer += Time.deltaTime;
				}
			}
		}

		/// <summary>
		/// Medal rules: the race lasts Duration seconds of running time and places are decided by
		/// clicks.
		/// </summary>
		private class MaxClicksInTime : GameLogic
		{
			private const float Duration = 30;

			private List<Enemy> _enemies;

			public MaxClicksInTime(Competition competition)
				: base(competition)
			{
			}

			public override void OnStart()
			{
				base.OnStart();

				UpdateTimer();
				UpdateClicks();
			}

			protected override void StartCompetition()
			{
				base.StartCompetition();

				UnityEngine.Debug.Log("[MaxClicksInTime] StartCompetition : ");

				_enemies = new List<Enemy>();
				// Rival speed in clicks per second grows with index and difficulty: i=10 at
				// difficulty 20 gives 3 + 1 + 0.1*(0.8..1.2)*20, so 5.6 to 6.4.
				for (int i = 0; i < 19; i++)
				{
					_enemies.Add(new Enemy
					{
						// for difficulty == 0 => max speed == 5
						Speed = 3 + (2 * i / 20f) + (0.1f * UnityEngine.Random.Range(0.8f, 1.2f) * _competition._confCompetition.Difficulty)
					});
				}
			}

			protected override void EndCompetition()
			{
				base.EndCompetition();

				UnityEngine.Debug.Log("[MaxClicksInTime] EndCompetition : ");

				UpdateResults();

				// The place is one more than the number of rivals whose whole clicks exceed the
				// player's, so ties go to the player; with 3 rivals ahead, the place is 4.
				_competition.OnGameEnded(_enemies.Count(enemy => Mathf.Floor(enemy.ClicksCount) > _playerClicks) + 1);
			}

			public override void TypeProgrammClicked()
			{
				base.TypeProgrammClicked();

				UnityEngine.Debug.Log("[MaxClicksInTime] TypeProgrammClicked : a=" + _active + "; e=" + _ended);
				UpdateClicks();
			}

			public override void Update()
			{
				base.Update();

				if (_active)
				{
					foreach (var enemy in _enemies)
					{
						// Each frame a rival gains its speed times a 0.7 to 1.3 jitter times the
						// frame time, so counts are fractional and are floored when compared or
						// shown.
						enemy.ClicksCount += enemy.Speed * UnityEngine.Random.Range(0.7f, 1.3f) * Time.deltaTime;
					}

					UpdateResults();
					UpdateTimer();
				}
			}

			private void UpdateTimer()
			{
				// Remaining time is clamped at zero so the label never goes negative, while the
				// bar shows the elapsed share. Reaching Duration ends the race from inside Update.
				// The call from OnStart happens before any rivals exist, but with _timer at 0 it
				// cannot end the race.
				float remaining = Mathf.Max(Duration - _timer, 0);
				_competition._progessBar.SetProgress(Mathf.Min(_timer / Duration, 1));
				_competition._timerText.text = string.Format(TimerFormat, (int)(remaining / 60), (int)(remaining % 60));

				if (_timer >= Duration)
				{
					EndCompetition();
				}
			}

			private void UpdateClicks()
			{
				_competition._clicksText.text = _playerClicks.ToString();
			}

			/// <summary>
			/// Rebuilds the name-place-value rows every frame. Rivals are sorted by clicks
			/// descending and the player is inserted before the first rival whose floored clicks do
			/// not exceed theirs. Places 1 to 3 and 20 are shown, with '...' rows standing in for
			/// the rest.
			/// </summary>
			private void UpdateResults()
			{
				int playerPlace = 0;

				_enemies.Sort((enemy1, enemy2) =>
				{
					if (enemy1.ClicksCount > enemy2.ClicksCount)
					{
						return -1;
					}

					if (enemy1.ClicksCount < enemy2.ClicksCount)
					{
						return 1;
					}

					return 0;
				});

				List<string[]> strings = new List<string[]>();

				int i = 1;
				// i is the place being assigned and advances one extra time when the player is
				// inserted, so each rival after the player is pushed down one place. With the
				// player 10th the rows are 1., 2., 3., '...', you 10., '...', 20.
				for (int j = 0; j < _enemies.Count; j++)
				{
					// playerPlace stays 0 until the player's row is added, so the player is
					// inserted only once.
					if (playerPlace <= 0 && Mathf.Floor(_enemies[j].ClicksCount) <= _playerClicks)
					{
						if (i >= 5)
						{
							strings.Add(new [] { string.Empty, "...", string.Empty });
						}

						if (i >= 19)
						{
							strings.Add(new[] { string.Empty, "...", string.Empty });
						}

						strings.Add(new [] { "competition_you", i + ".", _playerClicks.ToString() });

						playerPlace = i;

						if (i >= 4 && i <= 18)
						{
							strings.Add(new [] { string.Empty, "...", string.Empty });
						}

						if (i == 4)
						{
							strings.Add(new [] { string.Empty, "...", string.Empty });
						}

						i++;
					}

					if (i < 4 || i == 20)
					{
						strings.Add(new [] { string.Empty, i + ".", Mathf.Floor(_enemies[j].ClicksCount).ToString() });
					}
					else if (i == 4 && playerPlace > 0)
					{
						strings.Add(new [] { string.Empty, "...", string.Empty });
					}

					i++;
				}

				// No rival was at or below the player, so the player is last: place 20 with 19
				// rivals.
				if (playerPlace == 0)
				{
					strings.Add(new [] { string.Empty, "...", string.Empty });
					strings.Add(new [] { string.Empty, "...", string.Empty });
					strings.Add(new [] { "competition_you", _enemies.Count + 1 + ".", _playerClicks.ToString() });
				}

				_competition._resultTextsList.LocalizedCount = 1;
				_competition._resultTextsList.Strings = strings;
			}

			private class Enemy
			{
				public float Speed;
				public float ClicksCount;
			}
		}

		// unlimited time
		private class FastestClicksCount : GameLogic
		{
			/// <summary>
			/// Cup rules: the race ends when the player reaches ClicksCount clicks or when every
			/// rival has; the timer only counts up for display.
			/// </summary>
			private const int ClicksCount = 300;
			private List<Enemy> _enemies;

			public FastestClicksCount(Competition competition)
				: base(competition)
			{
			}

			public override void OnStart()
			{
				base.OnStart();

				UpdateTimer();
				UpdateClicks();
			}

			protected override void StartCompetition()
			{
				base.StartCompetition();

				UnityEngine.Debug.Log("[MaxClicksInTime] StartCompetition : ");

				_enemies = new List<Enemy>();
				for (int i = 0; i < 19; i++)
				{
					_enemies.Add(new Enemy
					{
						Speed = 3 + (2 * i / 20f) + (0.1f * UnityEngine.Random.Range(0.8f, 1.2f) * _competition._confCompetition.Difficulty)
					});
				}
			}

			protected override void EndCompetition()
			{
				base.EndCompetition();

				UnityEngine.Debug.Log("[MaxClicksInTime] EndCompetition : ");

				UpdateResults();

				// Rivals with a CompleteTime finished first, and the player's place is that count
				// plus one. CompleteTime > 0 works as a finished flag because base.Update adds the
				// frame time before any rival can finish, so _timer is already positive.
				_competition.OnGameEnded(_enemies.Count(enemy => enemy.CompleteTime > 0) + 1);
			}

			public override void TypeProgrammClicked()
			{
				base.TypeProgrammClicked();

				UnityEngine.Debug.Log("[MaxClicksInTime] TypeProgrammClicked : a=" + _active + "; e=" + _ended);
				UpdateClicks();
			}

			public override void Update()
			{
				base.Update();

				if (_active)
				{
					foreach (var enemy in _enemies)
					{
						if (enemy.ClicksCount < ClicksCount)
						{
							// Counts are capped at ClicksCount, and the finishing time is stored
							// once because capped rivals skip this branch afterwards.
							enemy.ClicksCount = Mathf.Min(enemy.ClicksCount + (enemy.Speed * UnityEngine.Random.Range(0.7f, 1.3f) * Time.deltaTime), ClicksCount);
							if (enemy.ClicksCount >= ClicksCount)
							{
								enemy.CompleteTime = _timer;
							}

							// When the last rival finishes, the race ends and the loop stops at
							// once.
							if (_enemies.Count(tmpEnemy => tmpEnemy.CompleteTime > 0) == _enemies.Count)
							{
								EndCompetition();
								break;
							}
						}
					}

					UpdateResults();
					UpdateTimer();
				}
			}

			private void UpdateTimer()
			{
				// Shows elapsed time, so 75.4 seconds reads 01.15.
				_competition._timerText.text = string.Format(TimerFormat, (int)(_timer / 60), (int)(_timer % 60));
			}

			private void UpdateClicks()
			{
				// The label shows clicks left, for example 260 after 40 presses with the bar at
				// 40/300. This runs on every press and in OnStart, and _ended keeps the race from
				// ending twice.
				_competition._clicksText.text = (ClicksCount - _playerClicks).ToString();
				_competition._progessBar.SetProgress(Mathf.Min(_playerClicks / (float)ClicksCount, 1));

				if (!_ended && _playerClicks >= ClicksCount)
				{
					EndCompetition();
				}
			}

			private void UpdateResults()
			{
				int playerPlace = 0;

				// Two finished rivals rank by the earlier CompleteTime; otherwise rivals rank by
				// more clicks. A finished rival holds ClicksCount clicks, so it sorts ahead of any
				// unfinished one.
				_enemies.Sort((enemy1, enemy2) =>
				{
					if (enemy1.CompleteTime > 0 && enemy2.CompleteTime > 0)
					{
						if (enemy1.CompleteTime > enemy2.CompleteTime)
						{
							return 1;
						}

						if (enemy1.CompleteTime < enemy2.CompleteTime)
						{
							return -1;
						}

						return 0;
					}

					if (enemy1.ClicksCount > enemy2.ClicksCount)
					{
						return -1;
					}

					if (enemy1.ClicksCount < enemy2.ClicksCount)
					{
						return 1;
					}

					return 0;
				});

				List<string[]> strings = new List<string[]>();

				int i = 1;
				for (int j = 0; j < _enemies.Count; j++)
				{
					// The player is inserted only before an unfinished rival they have matched or
					// passed, so finished rivals stay above them. The rows and '...' fillers
					// follow the medal layout, with values shown as clicks left.
					if (playerPlace <= 0 && Mathf.Floor(_enemies[j].ClicksCount) <= _playerClicks && _enemies[j].CompleteTime == 0)
					{
						if (i >= 5)
						{
							strings.Add(new [] { string.Empty, "...", string.Empty });
						}

						if (i >= 19)
						{
							strings.Add(new[] { string.Empty, "...", string.Empty });
						}

						strings.Add(new [] { "competition_you", i + ".", (ClicksCount - _playerClicks).ToString() });

						playerPlace = i;

						if (i >= 4 && i <= 18)
						{
							strings.Add(new [] { string.Empty, "...", string.Empty });
						}

						if (i == 4)
						{
							strings.Add(new [] { string.Empty, "...", string.Empty });
						}

						i++;
					}

					if (i < 4 || i == 20)
					{
						strings.Add(new [] { string.Empty, i + ".", (ClicksCount - Mathf.Floor(_enemies[j].ClicksCount)).ToString() });
					}
					else if (i == 4 && playerPlace > 0)
					{
						strings.Add(new [] { string.Empty, "...", string.Empty });
					}

					i++;
				}

				if (playerPlace == 0)
				{
					strings.Add(new [] { string.Empty, "...", string.Empty });
					strings.Add(new [] { string.Empty, "...", string.Empty });
					strings.Add(new [] { "competition_you", _enemies.Count + 1 + ".", (ClicksCount - _playerClicks).ToString() });
				}

				_competition._resultTextsList.LocalizedCount = 1;
				_competition._resultTextsList.Strings = strings;
			}

			private class Enemy
			{
				public float Speed;
				public float ClicksCount;
				public float CompleteTime;
			}
		}
	}
}
