/*
 * Runs a one-minute typing mini-game. Letters scroll down a grid of _width columns and _height + 1
 * rows, and some cells that enter are blanks that the player fills by pressing the keyboard
 * button. The first press calls StartTalkConf; Update then moves each column on its own timer and
 * takes points for blanks that leave the bottom, and each press fills the lowest blank or costs
 * points. The round ends when the timer reaches 60 seconds or the score reaches 50, which raises
 * ConferenceEnded, spends energy and hides the dialog.
 */
using net.branovia.Dialogs.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Model;
using net.branovia.developer.Utils;
using net.branovia.developer.View;
using Helpers;
using net.branovia.developer.Helpers;
using UnityEngine.EventSystems;

namespace net.branovia.developer.Dialogs {
  public class ConferenceTalkDialog : Dialog{
    /// <summary>
    /// Builds an opening tag from Color.green's RGB plus alpha FF, so filled letters show bold
    /// green.
    /// </summary>
    private readonly string _greenColorTagsLeft = 
      "<b><color=#" 
      + ((int) (255 * Color.green.r)).ToString("X2")
      + ((int) (255 * Color.green.g)).ToString("X2")
      + ((int) (255 * Color.green.b)).ToString("X2")
      + 255.ToString("X2") + ">";
    private readonly string _greenColorTagsRight = "</color></b>";
    private const string TimerFormat = "{0:00}.{1:00}";
    /// <summary>
    /// Reaching this score ends the round early and fills the progress bar, but EndTalkConf counts
    /// a round as done for any score above 20.
    /// </summary>
    private const int ReqScore = 50;
    private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    private const float ConfDuration = 60.0f;
    public ConfCompetition ConfCompetition { get; set;}
    [SerializeField]
    private int _width;
    [SerializeField]
    private int _height;
    [SerializeField]
    private int _rowsCount;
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
    /// <summary>
    /// Counts every letter from GetRandomLetter, including the ones the player types, and decides
    /// when blanks may start to appear.
    /// </summary>
    private int _addedLettersCount;
    /// <summary>
    /// One list of row strings per column, with index 0 at the top; the last entry is the bottom
    /// row that is checked for missed blanks.
    /// </summary>
    private readonly List<List<string>> _columnRowsStrings = new List<List<string>>();
    private int _score;
    private float _timer;
    private bool _active;
    private bool _ended;

    /// <summary>
    /// Seconds between one-row shifts for each column, chosen once in Start between 0.4 and 0.55,
    /// so the columns fall at slightly different speeds.
    /// </summary>
    private float[] _columnUpdateDurations;
    private float[] _columnUpdateTimers;

    public delegate void ResultHandler(ConfCompetition confCompetition, bool done);

    public event ResultHandler ConferenceEnded;

    protected override void Start() {
      _closeButton.onClick.AddListener(Hide);
      _keyboardButton.onClick.AddListener(OnKeyboardClicked);
      _alertObject.SetActive(false);
      _rowsCount = _height + 1;
      _texts.Size = _width;
      _columnUpdateDurations = new float[_width];
      _columnUpdateTimers = new float[_width];
      for (var i = 0; i < _width; i++) {
        _texts.Texts[i].text = string.Empty;
        _columnUpdateDurations[i] = UnityEngine.Random.Range(0.4f, 0.55f);
      }
      _timer = 0.0f;
      UpdateScore();
      _score = 0;
      UpdateTimer();
    }

    private void StartTalkConf() {
      // Resets score, timer and letter count and fills every column with empty rows, so there are
      // no blanks until new cells shift in.
      _active = true;
      _ended = false;
      _addedLettersCount = 0;
      _timer = 0.0f;
      UpdateTimer();      
      _score = 0;
      UpdateScore();
      _columnRowsStrings.Clear();
      for (var columnIndex = 0; columnIndex < _width; ++columnIndex) {
        List<string> columnRowsStrings = Enumerable.Range(0, _rowsCount).Select(x => string.Empty).ToList();
        _columnRowsStrings.Add(columnRowsStrings);
        _texts.Texts[columnIndex].text = string.Join("\n", columnRowsStrings.ToArray());
      }
    }

    void EndTalkConf() {
      _active = false;
      _ended = true;
      // done is true only above 20: a score of 21 counts, 20 does not.
      ConferenceEnded.Invoke(ConfCompetition, _score > 20);
      // Energy is spent at every round end, whether the timer ran out or the score was reached.
      PlayerStateContainer.AddEnergy(-Constants.EnergyPerAction);
      Messenger.Broadcast("PLAYER_STATE_CHANGED");
      Hide();
    }

    void Update() {
      if (!_active) {
        return;
      }
    
      for(int i = 0; i < _width; ++i) {
        // Each Difficulty point speeds all columns up by 2%; Difficulty 10 makes time pass 1.2
        // times faster.
        _columnUpdateTimers[i] += Time.deltaTime * (1.0f + ConfCompetition.Difficulty * 0.02f);
        if (_columnUpdateTimers[i] > _columnUpdateDurations[i]) {
          // Keeps the overshoot as a remainder; then the bottom row is dropped and a new cell
          // enters at the top, which moves every row down by one.
          _columnUpdateTimers[i] = _columnUpdateTimers[i] % _columnUpdateDurations[i];
          // A cell that is still a plain space when it leaves the bottom was never filled and
          // costs points.
          if (_columnRowsStrings[i].Last().Equals(" ")) {
            OnSpaceMissed();
          }
          _columnRowsStrings[i].RemoveAt(_columnRowsStrings[i].Count - 1);
          _columnRowsStrings[i].Insert(0, GetRandomLetter(true));
          _texts.Texts[i].text = string.Join("\n", _columnRowsStrings[i].ToArray());
        }

        // Moves the column by the part of the current step already passed: halfway through a step
        // the text sits at half of _columnPath, so the scroll is smooth between shifts.
        _texts.Texts[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, _columnPath * _columnUpdateTimers[i] / _columnUpdateDurations[i]);
      }

      _timer = Mathf.Min(_timer + Time.deltaTime, ConfDuration);
      UpdateTimer();    
    }

    private void UpdateTimer() {
      // The first field is 1 only when the timer is 0 and 0 after that; the second is the
      // remaining whole seconds. At 0 it shows 01.00, at 10.5 seconds 00.49.
      _timerText.text = string.Format(TimerFormat, (int)((ConfDuration - _timer)  / ConfDuration), (int)((ConfDuration - _timer) % ConfDuration));
      if (_timer >= ConfDuration) {
        EndTalkConf();
      }
    }

    private void UpdateScore() {
      _scoreText.text = _score.ToString();
      if (_score >= ReqScore) {
        EndTalkConf();
      }
      // The bar shows score over 50, capped at 1; a score of 25 fills half.
      _progressBar.SetProgress(System.Math.Min(1.0f, (_score / (ReqScore * 1.0f))) );
    }

    private void OnKeyboardClicked() {
      // The first press starts the round; once it has ended, further presses do nothing.
      if (!_active && !_ended) {
        StartTalkConf();
      }
      else if (_active) {
        int filledColumnIndex = -1;
        // Find the 1st (from bottom) available column with spaces.
        for (int rowIndex = _rowsCount - 1; rowIndex >= 0; rowIndex--) {
          // Within a row the columns are tried from left to right, so if several are free the
          // leftmost one is filled.
          for (int columnIndex = 0; columnIndex < _columnRowsStrings.Count; columnIndex++) {
            if (_columnRowsStrings[columnIndex][rowIndex].Equals(" ")) {
              // The typed cell becomes a bold green letter, which no longer equals a space, so it
              // is not counted as missed when it reaches the bottom.
              _columnRowsStrings[columnIndex][rowIndex] = _greenColorTagsLeft + GetRandomLetter(false) + _greenColorTagsRight;
              filledColumnIndex = columnIndex;
              break;
            }
          }
          if (filledColumnIndex >= 0) {
            break;
          }
        }
        if (filledColumnIndex >= 0) {
          Debug.Log("[ConferenceDialog] OnKeyboardClicked : true");
          _texts.Texts[filledColumnIndex].text = string.Join("\n", _columnRowsStrings[filledColumnIndex].ToArray());
          ++_score;
        }
        else {
          Debug.Log("[ConferenceDialog] OnKeyboardClicked : false");
          // A press when no blank exists anywhere costs 5 points, never going below 0, and shows
          // an alert.
          _score = MathUtils.Max(_score - 5, 0);
          ShowAlert();
        }
        UpdateScore();
      }
    }

    private void OnSpaceMissed() {
      Debug.Log("[ConferenceDialog] OnSpaceMissed : ");
      ShowAlert();
      _score = MathUtils.Max(_score - 5, 0);
      UpdateScore();
    }

    private string GetRandomLetter(bool spaceEnabled) {
      ++_addedLettersCount;
      // The first _width * 2 letters are never blanks, and letters the player types never are;
      // after that each new top cell is a blank with about a 4% chance. With _width 5, blanks can
      // appear from the 11th letter on.
      if (_addedLettersCount <= _width * 2 || !spaceEnabled || UnityEngine.Random.Range(0.0f, 1.0f) < 0.96f) {
          return Alphabet[UnityEngine.Random.Range(0, Alphabet.Length)].ToString();
      }
      return " ";
    }

    private void ShowAlert() {
      var alert = Instantiate(_alertObject, GetComponent<RectTransform>());
      alert.SetActive(true);
    }
  }
}
