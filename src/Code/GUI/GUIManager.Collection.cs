/*
 * Finds the old-style collection, help and option panels under the UIPanelManager, sets the option
 * toggles from saved preferences, and fills the collection scroll list with a dance section and a
 * sweets section. Each section starts with a header whose SpriteText is kept in a field. Dance
 * buttons are packed into row objects, and sweets come three to an item. Every button's Data holds
 * its index into ParamEditor's list for the shared press handlers. AddCollectionItem appends to
 * the same list, so it relies on CollectionPanel having been set here first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GUIの実装 (旧型パネルとコレクションリストの配置)
/// </summary>
public partial class GUIManager
{
	/// <summary>
	/// 旧型パネルを探し、コレクションリスト(おどり、おかし)のアイテムを配置する
	/// </summary>
	private void DeployCollectionListItem()
	{
		// パネル
		PanelManager = GameObject.Find("UIPanelManager").GetComponent<UIPanelManager>();
		CollectionPanel = PanelManager.transform.Find("GUICollection").gameObject;
		HelpPanel = PanelManager.transform.Find("GUIHelp").gameObject;
		OptionPanel = PanelManager.transform.Find("GUIOption").gameObject;
		HelpScrollList = HelpPanel.transform.Find("HelpList").GetComponent<UIScrollList>();
		HelpItem = new GameObject[HelpItemPrefab.Length];

		// オプションのトグル (Option パネル): 保存された状態を表示する
		OptionSEButton = FindOptionToggle("OptionSEButton", "SOUND_SE_MUTE");
		OptionBGMButton = FindOptionToggle("OptionBGMButton", "SOUND_BGM_MUTE");
		OptionVibeButton = FindOptionToggle("OptionVibeButton", "SOUND_VIBE_MUTE");
		OptionWakeLockButton = FindOptionToggle("OptionWakeLockButton", "WAKE_LOCK");

		// プレハブ
		DanceHeaderPrefab = (GameObject)Resources.Load("Collection/DanceHeader", typeof(GameObject));
		PrizeHeaderPrefab = (GameObject)Resources.Load("Collection/PrizeHeader", typeof(GameObject));
		DanceItemList = (GameObject)Resources.Load("Collection/DanceItemList", typeof(GameObject));

		UIScrollList list = CollectionPanel.transform.Find("CollectionList").GetComponent<UIScrollList>();

		// おどり: 一行に DanceItemListButtonRowCount 個
		GameObject header = (GameObject)Instantiate(DanceHeaderPrefab);
		mDancePercent = header.GetComponentInChildren<SpriteText>();
		list.AddItem(header);

		DanceListItemButtonList = new DanceListItemButton[ParamEditor.DanceList.Length];
		GameObject row = null;
		for (int i = 0; i < DanceListItemButtonList.Length; i++) {
			// A new row is made whenever the column wraps to 0. With four per row, i = 5 gives
			// column 1 in the second row, at OffsetX + DeltaX. Since i = 0 always starts a row,
			// row is never null when it is used.
			int column = i % DanceItemListButtonRowCount;
			if (column == 0) {
				row = (GameObject)Instantiate(DanceItemList);
				list.AddItem(row);
			}
			GameObject refer = (GameObject)Instantiate(DanceItemButton);
			refer.transform.parent = row.transform;
			refer.transform.localPosition = new Vector3(DanceItemListButtonOffsetX + DanceItemListButtonDeltaX * column, 0.0f, 0.0f);

			UIButton button = refer.GetComponent<UIButton>();
			// The index lets the one shared onPressDanceItem tell which dance was pressed.
			button.Data = i;
			button.SetInputDelegate(onPressDanceItem);
			DanceListItemButtonList[i] = refer.GetComponent<DanceListItemButton>();
		}

		// おかし: 3つずつ
		header = (GameObject)Instantiate(PrizeHeaderPrefab);
		mPrizePercent = header.GetComponentInChildren<SpriteText>();
		list.AddItem(header);

		// This uses integer division. With 10 prizes it makes 3 items, covering indices 0 to 8.
		PrizeListItemList = new PrizeListItem[ParamEditor.PrizeList.Length / 3];
		for (int i = 0; i < PrizeListItemList.Length; i++) {
			GameObject refer = (GameObject)Instantiate(PrizeListItemPrefab);
			list.AddItem(refer);

			PrizeListItem item = refer.GetComponent<PrizeListItem>();
			for (int j = 0; j < 3; j++) {
				// Thumb j of item i gets prize index i*3 + j, so item 2's thumb 1 is prize 7.
				item.thumb[j].Data = i * 3 + j;
				item.thumb[j].SetInputDelegate(onPressPrizeItem);
			}
			PrizeListItemList[i] = item;
		}
	}

	/// <summary>
	/// Option パネルのトグルを探し、保存された状態 (1 = Off) にする
	/// </summary>
	private UIStateToggleBtn FindOptionToggle(string name, string key)
	{
		UIStateToggleBtn toggle = Option.transform.Find(name).GetComponent<UIStateToggleBtn>();
		// A saved 1 means Off. A missing key reads as 0 and shows On. The key carries the save
		// version prefix.
		if (PlayerPrefs.GetInt(Property.SaveVersion() + key, 0) == 1) {
			toggle.SetToggleState("Off");
		} else {
			toggle.SetToggleState("On");
		}
		return toggle;
	}

	/// <summary>
	/// コレクションリストの末尾にアイテムを追加する (エンディング、裏モード)
	/// </summary>
	private GameObject AddCollectionItem(GameObject prefab)
	{
		GameObject refer = (GameObject)Instantiate(prefab);
		// The copy is activated with its children before it joins the list.
		refer.SetActiveRecursively(true);
		// The list is looked up again through CollectionPanel on each call.
		CollectionPanel.transform.Find("CollectionList").GetComponent<UIScrollList>().AddItem(refer);
		return refer;
	}
}
