using UnityEngine;

/// <summary>ダイアログのボタンが押された時</summary>
public delegate void GUIDialogCallback(GUIDialog dialog, GUIDialog.GUIDialogButton button);

/// <summary>ダイアログが戻るボタンで閉じられた時</summary>
public delegate void GUIDialogEscapeCallback(GUIDialog dialog);
