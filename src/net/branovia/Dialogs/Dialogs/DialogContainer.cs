using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace net.branovia.Dialogs.Dialogs {

  using UnityEngine;
  using net.branovia.developer.View;

  /// <summary>
  /// Tracks shown dialogs in the order they were shown; the list changes only through the shown and
  /// hidden callbacks, never directly.
  /// </summary>
  public class DialogContainer {
    
    private readonly List<GameObject> _activeDialogs = new List<GameObject>();

    private readonly RectTransform _containerTransform;

    public delegate void ActiveDialogsCountChangeHandler(int count);

    public event ActiveDialogsCountChangeHandler CountChangeHandler;

    /// <summary>
    /// Dialogs container constructor.
    /// </summary>
    /// <param name="containerTransform">RectTransform for dialog container.</param>
    public DialogContainer(RectTransform containerTransform) {
      _containerTransform = containerTransform;
    }

    /// <summary>
    /// Shows a dialog, hiding conflicting ones first.
    /// </summary>
    /// <param name="dialogObject">GameObject with a Dialog component.</param>
    public void ShowDialog(GameObject dialogObject) {
      var dialog = dialogObject.GetComponent<Dialog>();
      if (dialog.IsConflicting()) {
        // Walks backwards because Hide can trigger OnDialogHidden, which removes the entry from
        // _activeDialogs during the loop.
        for (var i = _activeDialogs.Count - 1; i >= 0; i--) {
          var activeDialog = _activeDialogs[i].GetComponent<Dialog>();
          if (activeDialog.IsConflicting()) {
            activeDialog.Hide();
          }
        }
      }
      // The delegates are attached before Show, so the shown callback records the dialog in the
      // list.
      dialog
        .AddShownDelegate(OnDialogShown)
        .AddHiddenDelegate(OnDialogHidden)
        .Show(_containerTransform);
    }

    /// <summary>
    /// Hides conflicting dialogs.
    /// </summary>
    public void HideConflictingDialogs() {
      for (var i = _activeDialogs.Count - 1; i >= 0; i--) {
        var activeDialog = _activeDialogs[i].GetComponent<Dialog>();
        if (activeDialog.IsConflicting()) {
          activeDialog.Hide();
        }
      }
    }

    /// <summary>
    /// Hides opened dialogs by type.
    /// </summary>
    /// <param name="type">Type of dialog.</param>
    /// <returns>Whether dialogs is opened.</returns>
    public bool HideDialogOfType(Type type) {
      bool isOpened = false;
      for (var i = _activeDialogs.Count - 1; i >= 0; i--) {
        var activeDialog = _activeDialogs[i].GetComponent<Dialog>();
        // Matches the exact runtime type only; subclasses of type are left open.
        if (activeDialog.GetType() == type) {
          activeDialog.Hide();
          isOpened = true;
        }
      }
      return isOpened;
    }

    /// <summary>
    /// Hides PurchaseItemsListDialog by ItemsType.
    /// </summary>
    /// <param name="itemsType">ItemsType.</param>
    /// <returns>Whether dialogs is opened.</returns>
    public bool HidePurchaseItemsListDialogs(PurchaseItemView.ItemsType itemsType) {
      bool isOpened = false;
      for (var i = _activeDialogs.Count - 1; i >= 0; i--) {
        var activeDialog = _activeDialogs[i].GetComponent<Dialog>();
        if (activeDialog is PurchaseItemsListDialog) {
          if (((PurchaseItemsListDialog)activeDialog).ItemsType == itemsType) {
            activeDialog.Hide();
            isOpened = true;
          }
        }        
      }
      return isOpened;
    }

    /// <summary>
    /// Checks whether there is an active dialog.
    /// </summary>
    /// <returns>Whether there is an active dialog.</returns>
    public bool HasActiveDialog() {
      return _activeDialogs.Count > 0;
    }

    /// <summary>
    /// Pops current dialog.
    /// </summary>
    public void PopDialog() {
      // Takes the most recently shown dialog; the list must not be empty, or the index is out of
      // range.
      var dialog = _activeDialogs[_activeDialogs.Count - 1].GetComponent<Dialog>();
      dialog.Hide();
    }

    /// <summary>
    /// Shown event handler.
    /// </summary>
    /// <param name="dialog">GameObject of showed dialog.</param>
    public void OnDialogShown(GameObject dialog) {
      _activeDialogs.Add(dialog);
      if (CountChangeHandler != null) {
        CountChangeHandler(_activeDialogs.Count);
      }
    }

    /// <summary>
    /// Hidden event handler.
    /// </summary>
    /// <param name="dialog">GameObject of hidden dialog.</param>
    public void OnDialogHidden(GameObject dialog) {
      // Removing a dialog that is not in the list does nothing, but the count event still fires.
      _activeDialogs.Remove(dialog);
      if (CountChangeHandler != null) {
        CountChangeHandler(_activeDialogs.Count);
      }
    }
  }
}
