/*
 * Builds the menu scene's object tree in code, standing in for the scene file. Load makes root
 * objects with Root and child objects with Add, then calls Fill, which uses reflection to give
 * every still-empty public GameObject, Transform or component field a new object. Fill skips
 * fields that are already set. So Load assigns the pieces it wants placed or configured
 * differently first, fills afterwards, and sets which objects are active only once everything
 * exists.
 */
using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part of the menu scene: creates its objects and components and fills their reference
/// fields as the scene file would. A null component or GameObject field gets a child object named after
/// the field (UIPanels and tweens go on the object itself); the pop-ups start inactive.
/// </summary>
public static class MenuScene
{
	public const string Name = "Menu";

	public static void Load()
	{
		// Created unfilled so the mission, left bar and sale screens can be assigned first. The
		// later Fill(menu) then skips mMission instead of making a separate empty one.
		Menu menu = Root<Menu>("Menu", false);
		GameObject menuObj = menu.gameObject;
		MenuMission mission = Add<MenuMission>(menuObj, "mMission", false);
		menu.mMission = mission;
		mission.leftbar = Add<LeftBar>(mission.gameObject, "leftbar", false);
		// These two sale screens are parented to the menu object, not the left bar. Because the
		// fields are set here, Fill(mission.leftbar) leaves them alone.
		mission.leftbar.dayOnceSales = Add<DayOnceSales>(menuObj, "DayOnceSales");
		mission.leftbar.normalPackSales = Add<NormalPackSales>(menuObj, "NormalPackSales");
		mission.overlay = Add<MenuOverlay>(menuObj, "MenuOverlay");
		Fill(mission.leftbar, mission.leftbar.transform);
		Fill(mission, mission.transform);
		// Fill only creates objects and never sets plain fields, so each event entry gets its kind
		// here.
		mission.rechargeAct.type = NoticeType.RECHARGE;
		mission.consumeAct.type = NoticeType.CONSUME;
		// Runs last, so every screen field other than mMission becomes a child named after the
		// field and is filled recursively.
		Fill(menu, menu.transform);

		MenuNotice notice = menu.mMenuNotice;
		// Fill made these samples as separate children of their owner; moving them puts their
		// copies under the grids.
		notice.noticeUISample.transform.parent = notice.grid.transform;
		notice.gameStatusSample.transform.parent = notice.gameStatusGrid.transform;
		Add<UILabel>(notice.gameStatusSample, "label");
		// Fill gives GameObject fields bare objects, so each content variant gets its
		// ImageTextSetter and that setter's fields here.
		foreach (GameObject content in new GameObject[] { notice.Content_TextImage_ImgText, notice.Content_TextImage_ImgOnly, notice.Content_TextImage_TextOnly })
		{
			Fill(content.AddComponent<ImageTextSetter>(), content.transform);
		}
		ProgressSample(menu.mMenuRecharge.progressPrefab, menu.mMenuRecharge.progressGrid, NoticeType.RECHARGE);
		ProgressSample(menu.mMenuConsume.progressPrefab, menu.mMenuConsume.progressGrid, NoticeType.CONSUME);

		MenuAchivement achivement = Add<MenuAchivement>(menuObj, "MenuAchivement", false);
		// Eleven items per row. Item i gets row i / 11 and type i % 11; for example, item 25 is
		// row 2, type 3. Fill ignores the array because it is not a component.
		achivement.items = new MenuAchivementItem[ProfileAchiveRewardDatas.ROWS * 11];
		for (int i = 0; i < achivement.items.Length; i++)
		{
			MenuAchivementItem item = Add<MenuAchivementItem>(achivement.gameObject, "item" + i);
			item.achiveIndex = i / 11;
			item.achiveType = i % 11;
			achivement.items[i] = item;
		}
		Fill(achivement, achivement.transform);

		// The pop-ups, samples and message panels wait inactive until they are shown.
		foreach (MenuAbs popup in menu.GetComponentsInChildren<MenuAbs>(true))
		{
			// Menu itself is not a MenuAbs, so this only reaches the screens under it. Of those,
			// only the mission screen and the background stay visible.
			popup.gameObject.SetActive(popup == mission || popup == menu.mBg);
		}
		foreach (GameObject sample in new GameObject[] { menu.goldEffect.cashSample, menu.goldEffect.jewelSample, menu.goldEffect.silverSample,
			notice.noticeUISample.gameObject, notice.gameStatusSample, menu.mMenuRecharge.progressPrefab, menu.mMenuConsume.progressPrefab })
		{
			sample.SetActive(false);
		}

		MessageBox box = Root<MessageBox>("MessageBox", false);
		box.rootObj = new GameObject("rootObj");
		box.rootObj.transform.parent = box.transform;
		// Filling under rootObj puts every box child beneath it, so hiding rootObj hides the whole
		// box. Menu.Update reads rootObj.activeSelf to tell whether a box is open.
		Fill(box, box.rootObj.transform);
		box.rootObj.SetActive(false);

		Root<NoticeController>("NoticeController");
		Root<GiftController>("GiftController");
		Root<RateController>("RateController");
		Root<GameNotification>("GameNotification");
		Root<FelAdController>("FelAdController");
		Add<MonthCardButton>(Root<MonthCardController>("MonthCardController").gameObject, "MonthCardButton");
		Root<AudioManager>("AudioManager");

		GameObject layout = new GameObject("Layout");
		Add<OffsetByPercent>(layout, "OffsetByPercent").percentX = 0.25f;
		Add<ScaleByUIFullX>(layout, "ScaleByUIFullX");
		Add<ScaleByUIFullY>(layout, "ScaleByUIFullY");
		Add<ScaleByUIRatio>(layout, "ScaleByUIRatio");
		GameObject cam = Child(layout.transform, "Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<ScaleCamSizeByUIRatio>();
		// Add fills by default, so the label field already holds a UILabel when its text is set.
		Add<ResizeToUILabel>(layout, "ResizeToUILabel").label.text = "ResizeToUILabel";
		// The translated label stands beside the original, which hides itself in other languages.
		LocalizationLabel localization = Add<LocalizationLabel>(layout, "LocalizationLabel", false);
		localization.gameObject.AddComponent<UILabel>().text = "Language";
		localization.key = "40012";
		// Filled after its own UILabel and key are set. The new children go under layout, not
		// under this object.
		Fill(localization, layout.transform);
		Add<LocalizeSelf>(layout, "LocalizeSelf").key = "40032";
		Add<CameraFPS>(layout, "CameraFPS");
		Add<MultiEditor>(layout, "MultiEditor");
	}

	/// <summary>
	/// A new parentless object. Passing fill as false lets the caller set fields first so that Fill
	/// keeps them.
	/// </summary>
	static T Root<T>(string name, bool fill = true) where T : Component
	{
		T component = new GameObject(name).AddComponent<T>();
		if (fill)
		{
			Fill(component, component.transform);
		}
		return component;
	}

	/// <summary>
	/// Like Root, but the new object is a child of parent named name.
	/// </summary>
	static T Add<T>(GameObject parent, string name, bool fill = true) where T : Component
	{
		GameObject obj = Child(parent.transform, name);
		T component = obj.AddComponent<T>();
		if (fill)
		{
			Fill(component, obj.transform);
		}
		return component;
	}

	static GameObject Child(Transform parent, string name)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		return obj;
	}

	/// <summary>
	/// The sample arrives as the bare object Fill made. It is moved under the grid, given its item
	/// component and type, then filled in place.
	/// </summary>
	static void ProgressSample(GameObject sample, UIGrid grid, NoticeType type)
	{
		sample.transform.parent = grid.transform;
		ProgressRewardItem item = sample.AddComponent<ProgressRewardItem>();
		item.type = type;
		Fill(item, sample.transform);
	}

	/// <summary>
	/// Gives every empty public GameObject, Transform or component field of owner an object, new
	/// children going under parent. A field of the owner's own type stays empty.
	/// </summary>
	static void Fill(Component owner, Transform parent)
	{
		foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			// The cast makes non-Unity values such as strings count as empty, and the type checks
			// below then pass them over. Skipping fields of the owner's own type stops Fill from
			// nesting copies of the owner endlessly.
			if ((field.GetValue(owner) as Object) != null || type == owner.GetType())
			{
				continue;
			}
			if (type == typeof(GameObject))
			{
				field.SetValue(owner, Child(parent, field.Name));
			}
			else if (type == typeof(Transform))
			{
				field.SetValue(owner, Child(parent, field.Name).transform);
			}
			else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				// GetComponent reuses an existing component, so several fields of one tween type
				// on the same owner share a single component.
				bool onSelf = type == typeof(UIPanel) || typeof(AbsTween).IsAssignableFrom(type);
				GameObject obj = onSelf ? owner.gameObject : Child(parent, field.Name);
				Component component = obj.GetComponent(type);
				if (component == null)
				{
					// Only newly added components are filled; an existing one is left as it is.
					// Abstract types are excluded above because AddComponent cannot create them.
					component = obj.AddComponent(type);
					if (component is AbsTween)
					{
						// A tween waits for Play; what it fades is the panel on its own object.
						((AbsTween)component).enabled = false;
						if (obj.GetComponent<UIPanel>() == null)
						{
							obj.AddComponent<UIPanel>();
						}
					}
					else
					{
						Fill(component, obj.transform);
					}
				}
				field.SetValue(owner, component);
			}
		}
	}
}
