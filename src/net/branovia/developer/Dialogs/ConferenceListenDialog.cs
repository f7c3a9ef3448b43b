/*
 * Runs a timed listening game in which columns of single letters scroll downward and the player
 * must press the key while the code word is on screen. Start builds blank columns, the first press
 * starts the game, and Update steps each column on its own random beat, refills it from the top
 * and restyles hit or missed words. A hit scores 5 and turns green, fading over
 * ProcessedCodeWordDuration. A press with no code word costs 1 and shows an alert, and a code word
 * that scrolls off costs 5 and turns red. The game lasts 30 seconds plus the difficulty and
 * reports success when the final score is above zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Helpers;
using Model;
using net.branovia.developer.View;
using net.branovia.Dialogs.Dialogs;
using net.branovia.developer.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace net.branovia.developer.Dialogs
{
	public class ConferenceListenDialog : Dialog
	{
		public delegate void ResultHandler(ConfCompetition confCompetition, bool done);

		private const string TimerFormat = "{0:00}.{1:00}";
		/// <summary>
		/// The spaces are letters too, so random words can contain blank cells.
		/// </summary>
		private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ     ";
		private const string CodeWord = "BRANOVIA";
		private const float ProcessedCodeWordDuration = 2.0f;
		private const float BaseConfDuration = 30;

		[SerializeField]
		private int _width;

		[SerializeField]
		private int _height;

		[SerializeField]
		private float _columnPath;

		[SerializeField]
		private Button _closeButton;

		[SerializeField]
		private ConferenceTextList _texts;

		[SerializeField]
		private Button _keyboardButton;

		[SerializeField]
		private Text _timerText;

		[SerializeField]
		private ProgressBar _progressBar;

		[SerializeField]
		private Text _scoreText;

		[SerializeField]
		private GameObject _alertObject;

		private int _score;
		private float _timer;
		private bool _active;
		private bool _ended;

		private readonly List<string> _textStrings = new List<string>();
		private ConfCompetition _confCompetition;
		/// <summary>
		/// Per column: the beat length and the time since that column's last step.
		/// </summary>
		private float[] _columnUpdateDurations;
		private float[] _columnUpdateTimers;
		/// <summary>
		/// Code words on screen that have not been hit. Row counts the lines below the word's last
		/// letter, so a word is missed once Row drops under 0.
		/// </summary>
		private List<CodeWordState> _acticeCodeWords;
		/// <summary>
		/// Hit words kept for their fade, until the fade ends or the word has scrolled fully off.
		/// </summary>
		private List<CodeWordState> _processedCodeWords;
		private float _duration;

		public ConfCompetition ConfCompetition
		{
			get { return _confCompetition; }
			set { _confCompetition = value; }
		}

		public event ResultHandler ConferenceEnded;

		protected override void Start()
		{
			// Difficulty adds seconds, so difficulty 10 gives a 40-second game.
			_duration = BaseConfDuration + _confCompetition.Difficulty;

			_closeButton.onClick.AddListener(Hide);

			_keyboardButton.onClick.AddListener(OnKeyboardClicked);

			_alertObject.SetActive(false);

			_texts.Size = _width;
			_columnUpdateDurations = new float[_width];
			_columnUpdateTimers = new float[_width];
			for (int i = 0; i < _width; i++)
			{
				// Each column starts as _height single spaces joined by newlines.
				string s = string.Join("\n", Enumerable.Range(0, _height).Select(x => " ").ToArray());
				_textStrings.Add(s);
				_texts.Texts[i].text = s;
				// Random beats keep the columns out of step with each other.
				_columnUpdateDurations[i] = Random.Range(0.5f, 0.65f);
			}

			_acticeCodeWords = new List<CodeWordState>();
			_processedCodeWords = new List<CodeWordState>();

			_timer = 0;
			UpdateTimer();

			_score = 0;
			UpdateCounter();
		}

		private void StartListenConf()
		{
			_active = true;
			_ended = false;
			_timer = 0;
			UpdateTimer();

			_score = 0;
			UpdateCounter();

			AddTextsIfNeeded(true);
		}

		private void EndListenConf()
		{
			_active = false;
			_ended = true;

			// Invoked without a null check; done is true only for a positive score.
			ConferenceEnded(_confCompetition, _score > 0);

			PlayerStateContainer.AddEnergy(-Constants.EnergyPerAction);
			Messenger.Broadcast("PLAYER_STATE_CHANGED");

			Hide();
		}

		private void Update()
		{
			if (!_active)
			{
				return;
			}

			bool add = false;
			for (int i = 0; i < _width; i++)
			{
				_columnUpdateTimers[i] += Time.deltaTime;

				if (_columnUpdateTimers[i] > _columnUpdateDurations[i])
				{
					// Keeps the overshoot: a beat of 0.6 with 0.62 elapsed leaves 0.02.
					_columnUpdateTimers[i] = _columnUpdateTimers[i] % _columnUpdateDurations[i];
					add = true;
					// Drops the bottom line, so every tracked word in this column moves one row
					// closer to the bottom.
					_textStrings[i] = _textStrings[i].Substring(0, _textStrings[i].LastIndexOf("\n"));

					for (int j = _acticeCodeWords.Count - 1; j >= 0; j--)
					{
						CodeWordState codeWordState = _acticeCodeWords[j];
						if (codeWordState.Column == i)
						{
							codeWordState.Row--;
							if (codeWordState.Row < 0)
							{
								_acticeCodeWords.RemoveAt(j);
								OnCodeWordMissed(codeWordState);
							}
						}
					}

					for (int j = _processedCodeWords.Count - 1; j >= 0; j--)
					{
						CodeWordState codeWordState = _processedCodeWords[j];
						if (codeWordState.Column == i)
						{
							codeWordState.Row--;
							if (codeWordState.Row < -CodeWord.Length)
							{
								_processedCodeWords.RemoveAt(j);
							}
						}
					}

					_texts.Texts[i].text = _textStrings[i];
				}

				// Slides the column by up to _columnPath between steps, so the text moves smoothly
				// and snaps back when a line is dropped.
				_texts.Texts[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, _columnPath * _columnUpdateTimers[i] / _columnUpdateDurations[i]);
			}

			for (int i = _processedCodeWords.Count - 1; i >= 0; i--)
			{
				CodeWordState codeWord = _processedCodeWords[i];
				codeWord.Timer += Time.deltaTime;
				Color color = Color.green;
				color.a = Mathf.Max(1 - (codeWord.Timer / ProcessedCodeWordDuration), 0);
				// Restyling every frame lowers the alpha from 1 to 0 over
				// ProcessedCodeWordDuration.
				string modifiedLine = SetLetersStyle(_textStrings[codeWord.Column], color, codeWord.Row, CodeWord.Length);
				_textStrings[codeWord.Column] = modifiedLine;
				_texts.Texts[codeWord.Column].text = modifiedLine;
				if (codeWord.Timer >= ProcessedCodeWordDuration)
				{
					_processedCodeWords.RemoveAt(i);
				}
			}

			// Only columns that lost a line need refilling.
			if (add)
			{
				AddTextsIfNeeded(true);
			}

			// Clamping makes the timer land on _duration exactly, so UpdateTimer ends the game.
			_timer = Mathf.Min(_timer + Time.deltaTime, _duration);
			UpdateTimer();
		}

		private void UpdateTimer()
		{
			_progressBar.SetProgress(Math.Max(0, _timer / _duration));

			_timerText.text = string.Format(TimerFormat, (int)(_timer / 60), (int)(_timer % 60));

			if (_timer >= _duration)
			{
				EndListenConf();
			}
		}

		private void UpdateCounter()
		{
			_scoreText.text = _score.ToString();
		}

		private void OnKeyboardClicked()
		{
			if (!_active && !_ended)
			{
				StartListenConf();
			}
			else if (_active)
			{
				if (_acticeCodeWords.Count > 0)
				{
					Debug.Log("[ConferenceDialog] OnKeyboardClicked : true");
					// The oldest entry in the active list is the one credited.
					CodeWordState codeWord = _acticeCodeWords[0];
					_acticeCodeWords.RemoveAt(0);
					string modifiedLine = SetLetersStyle(_textStrings[codeWord.Column], Color.green, codeWord.Row, CodeWord.Length);
					_textStrings[codeWord.Column] = modifiedLine;
					_texts.Texts[codeWord.Column].text = modifiedLine;
					_processedCodeWords.Add(codeWord);
					_score += 5;
				}
				else
				{
					Debug.Log("[ConferenceDialog] OnKeyboardClicked : false");
					_score--;
					ShowAlert();
				}

				UpdateCounter();
			}
		}

		private void OnCodeWordMissed(CodeWordState codeWord)
		{
			_score -= 5;
			string modifiedLine = SetLetersStyle(_textStrings[codeWord.Column], Color.red, codeWord.Row, CodeWord.Length);
			_textStrings[codeWord.Column] = modifiedLine;
			_texts.Texts[codeWord.Column].text = modifiedLine;

			UpdateCounter();
		}

		/// <summary>
		/// Prepends random words to each column until its newline count reaches _height, so new
		/// letters enter at the top. A code word's Row is the old newline count plus one, which is
		/// the number of lines under its last letter.
		/// </summary>
		private void AddTextsIfNeeded(bool codeWordEnabled)
		{
			for (int i = 0; i < _textStrings.Count; i++)
			{
				var addedWord = false;
				while (GetRowsCount(_textStrings[i]) < _height)
				{
					string word = GetRandomWord(codeWordEnabled);
					if (word.Equals(CodeWord))
					{
						Debug.Log("[ConferenceDialog] AddTextsIfNeeded : CodeWordState : " + i + "; " + _textStrings[i].Length);
						_acticeCodeWords.Add(new CodeWordState
						{
							Column = i,
							Row = GetRowsCount(_textStrings[i]) + 1,
						});
					}

					_textStrings[i] =
						string.Join("\n", word.ToCharArray().Select(c => c.ToString()).ToArray()) +
						((GetRowsCount(_textStrings[i]) > 0) ? "\n" : string.Empty) +
						_textStrings[i];

					addedWord = true;
				}

				if (addedWord)
				{
					_texts.Texts[i].text = _textStrings[i];
				}
			}
		}

		/// <summary>
		/// Counts newlines, except that a nonempty line without any counts as 1: A, B and C joined
		/// by newlines gives 2, a lone A gives 1 and an empty string gives 0.
		/// </summary>
		private int GetRowsCount(string s)
		{
			int rows = s.Count(c => c == '\n');
			return rows > 0 ? rows : (s.Length > 0 ? 1 : 0);
		}

		private string GetRandomWord(bool codeWordEnabled)
		{
			// About 95 percent of words are random; the code word appears only when enabled.
			if (!codeWordEnabled || Random.Range(0.0f, 1.0f) < 0.95f)
			{
				string s = string.Empty;

				// Random.Range with ints excludes the top value, so words are 5 to 8 letters long.
				for (int length = Random.Range(5, 9), i = 0; i < length; i++)
				{
					s += Alphabet[Random.Range(0, Alphabet.Length)];
				}

				return s;
			}

			return CodeWord;
		}

		private string SetLetersStyle(string text, Color color, int wordRow, int count)
		{
			string[] lines = text.Split('\n');
			// Converts Row, counted from the bottom, into the index of the word's last letter,
			// then walks up count lines. Indexes past the end belong to letters that have already
			// scrolled off and are skipped.
			int i = lines.Length - wordRow - 1;

			for (int j = 0; j < count; i--, j++)
			{
				if (i >= lines.Length)
				{
					continue;
				}

				string letter = lines[i];

				if (letter.Length > 1)
				{
					// A line longer than one character is already wrapped in bold and color tags.
					// The third piece after splitting on '>', cut at '<', is the letter, so
					// restyling replaces the tags instead of nesting them.
					letter = letter.Split('>')[2].Split('<')[0];
				}

				// The color is written as RRGGBBAA hex, so green at alpha 0.5 gives 00FF007F.
				lines[i] = "<b><color=#" +
									string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", (int)(255 * color.r), (int)(255 * color.g), (int)(255 * color.b), (int)(255 * color.a)) +
									">" + letter + "</color></b>";
			}

			return string.Join("\n", lines);
		}

		private void ShowAlert()
		{
			// Each alert is a new active copy of the hidden template.
			Instantiate(_alertObject, GetComponent<RectTransform>()).SetActive(true);
		}

		private class CodeWordState
		{
			public int Column;
			public int Row;
			public float Timer;
		}
	}
}
