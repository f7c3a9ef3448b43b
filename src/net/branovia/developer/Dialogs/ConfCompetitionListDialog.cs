/*
 * Shows a list of competitions to choose from, titled after the first entry's type, and opens the
 * chosen one in the parent scene. ConfCompetitions must be set before Start, which hooks up the
 * sample item and builds the list.
 */
using System;
using System.Collections.Generic;
using Model;
using net.branovia.developer.View;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.Dialogs
{
	public class ConfCompetitionListDialog : Dialog
	{
		[SerializeField]
		private LocalizedText _titleText;

		[SerializeField]
		private Button _closeButton;

		[SerializeField]
		private GameObject _itemSample;

		private List<ConfCompetition> _confCompetitions;
		private List<GameObject> _items;

		public List<ConfCompetition> ConfCompetitions
		{
			get { return _confCompetitions; }
			set { _confCompetitions = value; }
		}

		protected override void Start()
		{
			base.Start();

			_closeButton.onClick.AddListener(Hide);

			_itemSample.GetComponent<ConfCompetitionItemView>().ButtonHandler += OnItemClicked;

			UpdateCreateItems();
		}

		/// <summary>
		/// Pools item objects. The sample is the first item, clones are made under the same parent
		/// only when competitions outnumber items, and surplus items are hidden. With 2 items and 5
		/// competitions, 3 clones are added; a later call with 1 competition hides 4 of them.
		/// </summary>
		public void UpdateCreateItems()
		{
			// An empty list leaves the title unchanged and hides every item.
			if (_confCompetitions.Count > 0)
			{
				switch (_confCompetitions[0].Type)
				{
					case ConfCompetitionType.MedalCompetition:
						_titleText.SetText("competition_dialog_medal_title");
						break;
					case ConfCompetitionType.CupCompetition:
						_titleText.SetText("competition_dialog_cup_title");
						break;
					case ConfCompetitionType.TalkConf:
						_titleText.SetText("competition_dialog_talk_title");
						break;
					case ConfCompetitionType.ListenConf:
						_titleText.SetText("competition_dialog_listen_title");
						break;
				}
			}

			if (_items == null)
			{
				_items = new List<GameObject> { _itemSample };
			}

			Transform parent = _itemSample.GetComponent<RectTransform>().parent;
			for (int i = 0; i < _items.Count || i < _confCompetitions.Count; i++)
			{
				if (i < _confCompetitions.Count)
				{
					if (i >= _items.Count)
					{
						_items.Add(Instantiate(_itemSample, parent));
						// Each clone is subscribed once, at creation, so repeated calls do not add
						// handlers.
						_items[i].GetComponent<ConfCompetitionItemView>().ButtonHandler += OnItemClicked;
					}

					_items[i].SetActive(true);
					ConfCompetitionItemView confCompetitionItemView = _items[i].GetComponent<ConfCompetitionItemView>();
					confCompetitionItemView.SetData(_confCompetitions[i]);
				}
				else
				{
					_items[i].SetActive(false);
				}
			}
		}

		/// <summary>
		/// Finds the scene among the parent objects and hands it the selected competition before
		/// closing.
		/// </summary>
		public void OnItemClicked(ConfCompetition confCompetition)
		{
			GetComponentInParent<net.branovia.developer.Scene.ConfCompetitionScene>().ShowConfCompetition(confCompetition);

			Hide();
		}
	}
}
