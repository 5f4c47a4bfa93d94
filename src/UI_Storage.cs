/*
 * Drives a storage screen with Fighter and Bomber categories, built from NGUI objects that are
 * found by child name. The constructor binds each category's tab buttons and panels first. It then
 * fills plane rows from the saved fighter and bomber slot arrays, and fills item rows from the
 * shared item container list, routing each item by the digits of its index. Button handlers on
 * UI_Storage forward to the selected StorageCategory, which passes the event to its plane panel or
 * to whichever item panel is visible. Panels read saved data through the Load_Manager singleton
 * and rewrite their widgets on each Refresh. All panel types are structs, so they change in place
 * only when reached through fields; list elements and parameters are copies.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Owns both categories and the selection between them. Tab switches only refresh panels when
/// Update is called, because SetScroll runs from there alone.
/// </summary>
[System.Serializable]
public class UI_Storage {
	/// <summary>
	/// Picks which StorageCategory receives forwarded button events; only the constructor and
	/// SetFrame set it.
	/// </summary>
	public enum CategoryName {
		Fighter,
		Bomber,
	}

	/// <summary>
	/// Root passed to the constructor; ButtonFrame and InfoFrame are looked up directly under it.
	/// </summary>
	public Transform _ThisT;

	public Transform _ButtonFrameT;
	public Transform _InfoFrameT;
	/// <summary>
	/// Every forwarding handler switches on this, so events reach only the category shown last by
	/// SetFrame.
	/// </summary>
	public CategoryName _NowSelectedCartegory;
	/// <summary>
	/// These are struct fields, so calls such as _Fighter.SetUI change the stored value. Copying
	/// one into a local and calling methods on the copy would leave the field untouched.
	/// </summary>
	public StorageCategory _Fighter;
	public StorageCategory _Bomber;
	
	/// <summary>
	/// Panels must be bound before any data is added, because SetCategoryData ends in SetSlotUI
	/// calls that use the scroll controls found during SetUI.
	/// </summary>
	public UI_Storage(Transform rootT) {
		this._ThisT = rootT;
		this._ButtonFrameT = _ThisT.FindChild("ButtonFrame");
		this._InfoFrameT = _ThisT.FindChild("InfoFrame");
		this._NowSelectedCartegory = CategoryName.Fighter;

		// Fighter panels get type 1 and Bomber panels get type 0. The same numbers later select
		// the plane table and the best tier in PlaneInfomation.Refresh.
		for(int i = 0; i < _InfoFrameT.childCount; i++) {
			switch(_InfoFrameT.GetChild(i).name) {
			case "Fighter":
				_Fighter.SetUI(_InfoFrameT.GetChild(i), 1);
				break;
			case "Bomber":
				_Bomber.SetUI(_InfoFrameT.GetChild(i), 0);
				break;
			}
		}

		// Each saved slot appends one plane row, and rows are numbered in arrival order starting
		// at 1.
		for(int i = 0; i < Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot.Length; i++) {
			_Fighter.SetCategoryData(Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot[i]);
		}

		for(int i = 0; i < Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot.Length; i++) {
			_Bomber.SetCategoryData(Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot[i]);
		}

		// The first character of the item's index text picks the category: '1' goes to Fighter,
		// '2' to Bomber, and any other item gets no row. The loop position i is passed on, not the
		// index value, so rows refer back into l_ItemContainer by position. Example: an item at
		// position 4 whose index text starts with "2" becomes a Bomber row with _ItemNum 4.
		for(int i = 0; i < Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer.Count; i++) {
			ItemContainer itemContainer = Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[i];
			switch(itemContainer._PlaneItem_Data._Index.ToString()[0].ToString()) {
			case "1":
				_Fighter.SetCategoryData(i, itemContainer);
				break;
			case "2":
				_Bomber.SetCategoryData(i, itemContainer);
				break;
			}
		}
	}

	/// <summary>
	/// Marks the named tab button active and swaps its button and info visuals before SetFrame
	/// shows the category. The name must match a child of ButtonFrame; otherwise FindChild returns
	/// null and the GetComponent call throws.
	/// </summary>
	public void InitFrame(string name) {
		var uiButton = _ButtonFrameT.FindChild(name).GetComponent<UI_CustomButton>();
		uiButton.Active();
		uiButton.CategoryButtonChange();
		uiButton.CategoryInfoChange(this._InfoFrameT);

		SetFrame(name);
	}

	/// <summary>
	/// Any name other than "Fighter" selects Bomber. The chosen category is reset to tab 0, the
	/// Plane button, through Refresh(0), which also reloads every panel of that category. The
	/// toggled _RootT objects are the nested InfoFrames that StorageCategory.SetUI stored.
	/// </summary>
	public void SetFrame(string name) {
		if(name.Equals("Fighter")) {
			this._NowSelectedCartegory = CategoryName.Fighter;
			NGUITools.SetActive(this._Fighter._RootT.gameObject, true);
			NGUITools.SetActive(this._Bomber._RootT.gameObject, false);

			this._Fighter.Refresh(0);
		} else {
			this._NowSelectedCartegory = CategoryName.Bomber;
			NGUITools.SetActive(this._Fighter._RootT.gameObject, false);
			NGUITools.SetActive(this._Bomber._RootT.gameObject, true);

			this._Bomber.Refresh(0);
		}
	}
	
	/// <summary>
	/// Polls only the selected category, so the hidden one does no tab checks.
	/// </summary>
	public void Update() {
		switch(this._NowSelectedCartegory) {
		case CategoryName.Fighter:
			_Fighter.SetScroll();
			break;
		case CategoryName.Bomber:
			_Bomber.SetScroll();
			break;
		}
	}
	
	public void NewPlane(UI_CustomButton button) {
	}
	
	/// <summary>
	/// This and the handlers below share one shape: the button goes to the selected category only,
	/// and the other category never sees it.
	/// </summary>
	public void TierUpgrade(UI_CustomButton button) {
		switch(this._NowSelectedCartegory) {
		case CategoryName.Fighter:
			_Fighter.TierUpgrade(button);
			break;
		case CategoryName.Bomber:
			_Bomber.TierUpgrade(button);
			break;
		}
	}
	
	public void PlaneInfo(UI_CustomButton button) {
		switch(this._NowSelectedCartegory) {
		case CategoryName.Fighter:
			_Fighter.PlaneInfomation(button);
			break;
		case CategoryName.Bomber:
			_Bomber.PlaneInfomation(button);
			break;
		}
	}
	
	public void ClosePlaneInfo(UI_CustomButton button) {
		switch(this._NowSelectedCartegory) {
		case CategoryName.Fighter:
			_Fighter.ClosePlaneInfomation(button);
			break;
		case CategoryName.Bomber:
			_Bomber.ClosePlaneInfomation(button);
			break;
		}
	}
	
	public void PreviousPlaneInfo(UI_CustomButton button) {
		switch(this._NowSelectedCartegory) {
		case CategoryName.Fighter:
			_Fighter.PreviousPlaneInfomation(button);
			break;
		case CategoryName.Bomber:
			_Bomber.PreviousPlaneInfomation(button);
			break;
		}
	}
	
	public void NextPlaneInfo(UI_CustomButton button) {
		switch(this._NowSelectedCartegory) {
		case CategoryName.Fighter:
			_Fighter.NextPlaneInfomation(button);
			break;
		case CategoryName.Bomber:
			_Bomber.NextPlaneInfomation(button);
			break;
		}
	}
	
	/// <summary>
	/// Used when an equipment button on a plane row is pressed; the category finds the matching
	/// item row and highlights it.
	/// </summary>
	public void SelectPlaneItem(UI_CustomButton button) {
		switch(this._NowSelectedCartegory) {
		case CategoryName.Fighter:
			_Fighter.SelectItem(button);
			break;
		case CategoryName.Bomber:
			_Bomber.SelectItem(button);
			break;
		}
	}
	
	public void InfoStatusData(UI_CustomButton button) {
		switch(this._NowSelectedCartegory) {
		case CategoryName.Fighter:
			_Fighter.InfoStatusData(button);
			break;
		case CategoryName.Bomber:
			_Bomber.InfoStatusData(button);
			break;
		}
	}
	
	public void ReturnStatusData(UI_CustomButton button) {
		switch(this._NowSelectedCartegory) {
		case CategoryName.Fighter:
			_Fighter.ReturnStatusData(button);
			break;
		case CategoryName.Bomber:
			_Bomber.ReturnStatusData(button);
			break;
		}
	}
	
	public void ItemUpgradeLevel(UI_CustomButton button) {
		switch(this._NowSelectedCartegory) {
		case CategoryName.Fighter:
			_Fighter.ItemUpgradeLevel(button);
			break;
		case CategoryName.Bomber:
			_Bomber.ItemUpgradeLevel(button);
			break;
		}
	}
	
	public void ItemVariantUpgradeLevel(UI_CustomButton button) {
		switch(this._NowSelectedCartegory) {
		case CategoryName.Fighter:
			_Fighter.ItemVariantUpgradeLevel(button);
			break;
		case CategoryName.Bomber:
			_Bomber.ItemVariantUpgradeLevel(button);
			break;
		}
	}

	/// <summary>
	/// Holds one category's tab buttons and panels. Whether the Material/Engine pair or the
	/// Bombbay/Bomb pair exists is decided at runtime by which panel got a non-null _RootT in
	/// SetUI.
	/// </summary>
	public struct StorageCategory {
		public Transform _RootT;

		/// <summary>
		/// Stored from SetUI and handed on to the plane panel, which uses it to choose the fighter
		/// or bomber tier data.
		/// </summary>
		public int _PlaneTypeNum;
		/// <summary>
		/// Starts at -1, so the first SetScroll pass always refreshes whichever tab button is
		/// active.
		/// </summary>
		public int _LastCategoryNum;

		/// <summary>
		/// Fixed slots: 0 is Plane, 1 is Weapon, 2 is Material or Bombbay, and 3 is Engine or Bomb.
		/// </summary>
		public UI_CustomButton[] a_CategoryB;

		public PlaneCategory _Plane;
		public ItemCategory _Weapon;
		public ItemCategory _Material;
		public ItemCategory _Engine;
		public ItemCategory _Bombbay;
		public ItemCategory _Bomb;

		public void SetUI(Transform rootT, int typeNum) {
			this._RootT = rootT;
			this._PlaneTypeNum = typeNum;
			this._LastCategoryNum = -1;
			
			// The tab buttons sit three first-child levels below ScrollFrame_H, so reordering that
			// part of the hierarchy breaks the lookup.
			Transform uiRootT = this._RootT.FindChild("ScrollFrame_H").GetChild(0).GetChild(0).GetChild(0); 
			// The array is sized by child count. Any child whose name matches no case leaves a
			// null entry, which SetScroll and SelectItem would dereference. If both Material and
			// Bombbay exist, the later child overwrites slot 2.
			this.a_CategoryB = new UI_CustomButton[uiRootT.childCount];
			
			for(int i = 0; i < uiRootT.childCount; i++) {	
				switch(uiRootT.GetChild(i).name) {				
				case "Plane":
					this.a_CategoryB[0] = uiRootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;
				case "Weapon":
					this.a_CategoryB[1] = uiRootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;
				case "Material":
					this.a_CategoryB[2] = uiRootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;
				case "Engine":
					this.a_CategoryB[3] = uiRootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;
				case "Bombbay":
					this.a_CategoryB[2] = uiRootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;
				case "Bomb":
					this.a_CategoryB[3] = uiRootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;
				}
			}
			
			// _RootT is replaced by the nested InfoFrame. From here on, SetFrame's toggles and
			// CategoryInfoChange in Refresh(int) act on that frame, not on the object passed in.
			uiRootT = this._RootT.FindChild("InfoFrame");
			this._RootT = uiRootT;
			for(int i = 0; i < uiRootT.childCount; i++) {	
				switch(uiRootT.GetChild(i).name) {				
				// Only the plane panel receives the type number; item panels bind without it.
				case "Plane":
					this._Plane.SetUI(uiRootT.GetChild(i), typeNum);
					break;
				case "Weapon":
					this._Weapon.SetUI(uiRootT.GetChild(i));
					break;
				case "Material":
					this._Material.SetUI(uiRootT.GetChild(i));
					break;
				case "Engine":
					this._Engine.SetUI(uiRootT.GetChild(i));
					break;
				case "Bombbay":
					this._Bombbay.SetUI(uiRootT.GetChild(i));
					break;
				case "Bomb":
					this._Bomb.SetUI(uiRootT.GetChild(i));
					break;
				}
			}
		}
		
		/// <summary>
		/// Each call appends one plane row to the plane scroll.
		/// </summary>
		public void SetCategoryData(Slot_Data data) {
			this._Plane.SetSlotUI(data);
		}	
		
		/// <summary>
		/// The second character of the index text picks the panel: '1' is Weapon, '2' is Material
		/// or Bombbay, and '3' is Engine or Bomb, depending on which panel was found in SetUI.
		/// Other digits add nothing. Example: index text "23…" goes to Engine if an Engine panel
		/// exists, otherwise to Bomb.
		/// </summary>
		public void SetCategoryData(int itemNum, ItemContainer data) {
			switch(data._PlaneItem_Data._Index.ToString()[1].ToString()) {
			case "1":
				this._Weapon.SetSlotUI(itemNum);
				break;
			case "2":
				if(_Material._RootT != null) {
					this._Material.SetSlotUI(itemNum);
				} else {
					this._Bombbay.SetSlotUI(itemNum);
				}
				break;
			case "3":
				if(_Engine._RootT != null) {
					this._Engine.SetSlotUI(itemNum);
				} else {
					this._Bomb.SetSlotUI(itemNum);
				}
				break;
			}
		}

		/// <summary>
		/// Reloads every existing panel. Each ItemCategory.Refresh also slides its panel back from
		/// the info view to the list.
		/// </summary>
		public void Refresh() {
			this._Plane.Refresh();
			this._Weapon.Refresh();
			if(_Material._RootT != null) {
				this._Material.Refresh();
			} else {
				this._Bombbay.Refresh();
			}	
			
			if(_Engine._RootT != null) {
				this._Engine.Refresh();
			} else {
				this._Bomb.Refresh();
			}
		}

		/// <summary>
		/// categoryNum must index a non-null button. The tab visuals are switched first, and then
		/// every panel is reloaded.
		/// </summary>
		public void Refresh(int categoryNum) {
			this.a_CategoryB[categoryNum].Active();
			this.a_CategoryB[categoryNum].CategoryButtonChange();
			this.a_CategoryB[categoryNum].CategoryInfoChange(this._RootT);

			this.Refresh();
		}
		
		/// <summary>
		/// Runs every frame from UI_Storage.Update. A panel is refreshed only when the active tab
		/// button differs from the one last seen.
		/// </summary>
		public void SetScroll () {
			for(int i = 0; i < a_CategoryB.Length; i++) {
				// Remembering the index means later frames skip the refresh while the same tab
				// stays active. Each tab switch causes exactly one refresh.
				if(a_CategoryB[i].ActiveCheck() && this._LastCategoryNum != i) {
					this._LastCategoryNum = i;

					switch(a_CategoryB[i]._ThisT.name) {
					case "Plane":
						this._Plane.Refresh();
						break;
					case "Weapon":
						this._Weapon.Refresh();
						break;
					case "Material":
						this._Material.Refresh();
						break;
					case "Engine":
						this._Engine.Refresh();
						break;
					case "Bombbay":
						this._Bombbay.Refresh();
						break;
					case "Bomb":
						this._Bomb.Refresh();
						break;
					}
				}
			}
		}
		
		public void TierUpgrade(UI_CustomButton button) {
			this._Plane.TierUpgrade(button);
		}
		
		public void PlaneInfomation(UI_CustomButton button) {
			this._Plane.PlaneInfomation(button);
		}
		
		public void ClosePlaneInfomation(UI_CustomButton button) {
			this._Plane.ClosePlaneInfomation(button);
		}
		
		public void PreviousPlaneInfomation(UI_CustomButton button) {
			this._Plane.PreviousPlaneInfomation(button);
		}
		
		public void NextPlaneInfomation(UI_CustomButton button) {
			this._Plane.NextPlaneInfomation(button);
		}
		
		/// <summary>
		/// Works out which item panel is visible. Later checks overwrite earlier ones, and sortNum
		/// stays 0 (the Plane tab) when no item panel is visible.
		/// </summary>
		public void SelectItem(UI_CustomButton button) {
			int sortNum = 0;
			if(_Weapon._RootT != null && _Weapon._RootT.gameObject.activeSelf) { 
				sortNum = 1;
			} 

			if(_Material._RootT != null && _Material._RootT.gameObject.activeSelf) {
				sortNum = 2;
			} 
			
			if(_Engine._RootT != null && _Engine._RootT.gameObject.activeSelf) { 
				sortNum = 3;
			} 

			if(_Bombbay._RootT != null && _Bombbay._RootT.gameObject.activeSelf) {
				sortNum = 2;
			} 
			
			if(_Bomb._RootT != null && _Bomb._RootT.gameObject.activeSelf) { 
				sortNum = 3;
			} 

			// Keeps the current tab highlighted and reloads all panels. This also slides any open
			// item info back to its list before the row is highlighted.
			Refresh(sortNum);
			
			// This is the l_ItemContainer position of the item behind the pressed plane-row
			// button, or -1. A -1 matches no row, since every row holds a position of 0 or more.
			int itemNum = this._Plane.SelectItem(button);
			// Rows are highlighted only in item panels whose tab button is active. An active Plane
			// tab has no case, so nothing is highlighted.
			for(int i = 0; i < a_CategoryB.Length; i++) {
				if(a_CategoryB[i].ActiveCheck()) {					
					switch(a_CategoryB[i]._ThisT.name) {
					case "Weapon":
						this._Weapon.SelectItemRefresh(itemNum);
						break;
					case "Material":
						this._Material.SelectItemRefresh(itemNum);
						break;
					case "Engine":
						this._Engine.SelectItemRefresh(itemNum);
						break;
					case "Bombbay":
						this._Bombbay.SelectItemRefresh(itemNum);
						break;
					case "Bomb":
						this._Bomb.SelectItemRefresh(itemNum);
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Every visible item panel opens its info, not just the first one found.
		/// </summary>
		public void InfoStatusData(UI_CustomButton button) {
			if(_Weapon._RootT != null && _Weapon._RootT.gameObject.activeSelf) {
				this._Weapon.SelectedItemInfo(button);
			}
			if(_Material._RootT != null && _Material._RootT.gameObject.activeSelf) {
				this._Material.SelectedItemInfo(button);
			}
			if(_Engine._RootT != null && _Engine._RootT.gameObject.activeSelf) {
				this._Engine.SelectedItemInfo(button);
			}
			if(_Bombbay._RootT != null && _Bombbay._RootT.gameObject.activeSelf) {
				this._Bombbay.SelectedItemInfo(button);
			}
			if(_Bomb._RootT != null && _Bomb._RootT.gameObject.activeSelf) {
				this._Bomb.SelectedItemInfo(button);
			}
		}

		/// <summary>
		/// Slides every visible item panel back to its list; the button argument is not used here.
		/// </summary>
		public void ReturnStatusData(UI_CustomButton button) {
			if(_Weapon._RootT != null && _Weapon._RootT.gameObject.activeSelf) {
				this._Weapon.ReturnItemInfo();
			}
			if(_Material._RootT != null && _Material._RootT.gameObject.activeSelf) {
				this._Material.ReturnItemInfo();
			}
			if(_Engine._RootT != null && _Engine._RootT.gameObject.activeSelf) {
				this._Engine.ReturnItemInfo();
			}
			if(_Bombbay._RootT != null && _Bombbay._RootT.gameObject.activeSelf) {
				this._Bombbay.ReturnItemInfo();
			}
			if(_Bomb._RootT != null && _Bomb._RootT.gameObject.activeSelf) {
				this._Bomb.ReturnItemInfo();
			}
		}

		/// <summary>
		/// The else-if chain sends the upgrade to the first visible panel only, in the order
		/// Weapon, Material, Engine, Bombbay, Bomb. Plane rows are refreshed afterwards because
		/// their equipment buttons show item level colours and affordability markers.
		/// </summary>
		public void ItemUpgradeLevel(UI_CustomButton button) {
			if(_Weapon._RootT != null && _Weapon._RootT.gameObject.activeSelf) {
				this._Weapon.UpgradeLevel(button);
			} else if(_Material._RootT != null && _Material._RootT.gameObject.activeSelf) {
				this._Material.UpgradeLevel(button);
			} else if(_Engine._RootT != null && _Engine._RootT.gameObject.activeSelf) {
				this._Engine.UpgradeLevel(button);
			} else if(_Bombbay._RootT != null && _Bombbay._RootT.gameObject.activeSelf) {
				this._Bombbay.UpgradeLevel(button);
			} else if(_Bomb._RootT != null && _Bomb._RootT.gameObject.activeSelf) {
				this._Bomb.UpgradeLevel(button);
			}

			this._Plane.Refresh();
		}
		
		/// <summary>
		/// The same first-visible-panel choice as ItemUpgradeLevel, applied to variant upgrades;
		/// plane rows are refreshed afterwards in the same way.
		/// </summary>
		public void ItemVariantUpgradeLevel(UI_CustomButton button) {
			if(_Weapon._RootT != null && _Weapon._RootT.gameObject.activeSelf) {
				this._Weapon.VariantUpgradeLevel(button);
			} else if(_Material._RootT != null && _Material._RootT.gameObject.activeSelf) {
				this._Material.VariantUpgradeLevel(button);
			} else if(_Engine._RootT != null && _Engine._RootT.gameObject.activeSelf) {
				this._Engine.VariantUpgradeLevel(button);
			} else if(_Bombbay._RootT != null && _Bombbay._RootT.gameObject.activeSelf) {
				this._Bombbay.VariantUpgradeLevel(button);
			} else if(_Bomb._RootT != null && _Bomb._RootT.gameObject.activeSelf) {
				this._Bomb.VariantUpgradeLevel(button);
			}

			this._Plane.Refresh();
		}
	}

	/// <summary>
	/// One row of the plane list, bound to one saved slot. The list stores copies of this struct,
	/// so only the references it holds are shared.
	/// </summary>
	public struct PlaneSlotUI {
		public Transform _RootT;
		public Slot_Data _Slot_Data;
		public UILabel _SlotNumL;
		public UI_CustomButton _NewPlaneB;
		public UISprite _IconS;
		public Localization_Method _NameLM;
		public UILabel _TierL;
		public UILabel _DpsL;
		public UILabel _HpL;
		public UILabel _PerHpL;
		public UILabel _DownL;
		public UI_CustomButton _TierUpgradeB;
		public UISprite _TierEndS;
		public UI_CustomButton _PlaneInfomationB;
		public UI_CustomButton _WeaponB;
		public UISprite _WeaponUpgradeS;
		public UI_CustomButton _MaterialB;
		public UISprite _MaterialUpgradeS;
		public UI_CustomButton _EngineB;
		public UISprite _EngineUpgradeS;
		public UI_CustomButton _BombbayB;
		public UISprite _BombbayUpgradeS;
		public UI_CustomButton _BombB;
		public UISprite _BombUpgradeS;
		
		/// <summary>
		/// Binds widgets by child name. The slot number is written into the SlotNum label, and
		/// SetNewPlane later reads that text back to choose a cost.
		/// </summary>
		public void SetUI(Transform rootT, Slot_Data slot_Data, int slotNum) {
			this._RootT = rootT;
			this._Slot_Data = slot_Data;
			
			for(int i = 0; i < _RootT.childCount; i++) {
				switch(_RootT.GetChild(i).name) {
				case "SlotNum":
					this._SlotNumL = _RootT.GetChild(i).GetChild(0).GetComponent<UILabel>();
					this._SlotNumL.text = slotNum.ToString();
					break;
				case "NewPlane":
					this._NewPlaneB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;
				case "Icon":
					this._IconS = _RootT.GetChild(i).GetComponent<UISprite>();
					break;
				case "Name":
					this._NameLM = _RootT.GetChild(i).GetComponent<Localization_Method>();
					break;
				case "Tier":
					this._TierL = _RootT.GetChild(i).GetChild(0).GetComponent<UILabel>();
					break;
				case "DPS":
					this._DpsL = _RootT.GetChild(i).GetChild(0).GetComponent<UILabel>();
					break;
				case "HP":
					this._HpL = _RootT.GetChild(i).FindChild("HP").GetComponent<UILabel>();
					this._PerHpL = _RootT.GetChild(i).FindChild("PerHP").GetComponent<UILabel>();
					break;	
				case "Down":
					this._DownL = _RootT.GetChild(i).GetChild(0).GetComponent<UILabel>();
					break;				
				case "TierUpgrade":
					this._TierUpgradeB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;			
				case "TierEnd":
					this._TierEndS = _RootT.GetChild(i).GetComponent<UISprite>();
					break;
				case "PlaneInfomation":
					this._PlaneInfomationB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;		
				case "Weapon":
					this._WeaponB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					// SetStatus runs once on each equipment button when the row is bound.
					this._WeaponB.SetStatus();
					this._WeaponUpgradeS = _RootT.GetChild(i).FindChild("New").GetComponent<UISprite>();
					break;
				case "Material":
					this._MaterialB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();	
					this._MaterialB.SetStatus();
					this._MaterialUpgradeS = _RootT.GetChild(i).FindChild("New").GetComponent<UISprite>();
					break;
				case "Engine":
					this._EngineB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					this._EngineB.SetStatus();
					this._EngineUpgradeS = _RootT.GetChild(i).FindChild("New").GetComponent<UISprite>();
					break;
				case "Bombbay":
					this._BombbayB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					this._BombbayB.SetStatus();
					this._BombbayUpgradeS = _RootT.GetChild(i).FindChild("New").GetComponent<UISprite>();
					break;
				case "Bomb":
					this._BombB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					this._BombB.SetStatus();
					this._BombUpgradeS = _RootT.GetChild(i).FindChild("New").GetComponent<UISprite>();
					break;
				}
			}
		}
		
		/// <summary>
		/// A plane resource of "None" marks an empty slot. Only the NewPlane button is shown for
		/// it, and the stat setters, which read plane data, are skipped.
		/// </summary>
		public void Refresh() {
			bool isEmpty = _Slot_Data._Plane_Data._PlaneResource.Equals("None");
			SetNewPlane(isEmpty);
			if(isEmpty) {
				return;
			}

			SetIcon(_Slot_Data._Plane_Data._PlanIconResource);
			SetName(_Slot_Data._Plane_Data._NameIndex);
			SetTier(_Slot_Data._CurrentTier_Data._Tier);
			SetDPS(_Slot_Data._Air_Method._PlaneStatus._Atk_Damage01, _Slot_Data._Air_Method._PlaneStatus._Atk_BurstSpeed01);
			SetHP(_Slot_Data._Air_Method._PlaneStatus._MaxHealth, _Slot_Data._Air_Method._PlaneStatus.CheckHealth());
			SetButton();
		}

		/// <summary>
		/// Shows or hides every child except SlotNum and Line, then gives the NewPlane button the
		/// opposite state.
		/// </summary>
		public void SetNewPlane(bool isEmpty) {
			for(int i = 0; i < _RootT.childCount; i++) {
				if(_RootT.GetChild(i).name.Equals("SlotNum") || _RootT.GetChild(i).name.Equals("Line")){
					continue;
				}
				NGUITools.SetActive(_RootT.GetChild(i).gameObject, !isEmpty);
			}
			
			this._NewPlaneB.SetActiveGameObject(isEmpty);
			// The cost label is set only when the NewPlane button ended up visible, which means
			// only for empty slots.
			if(!this._NewPlaneB.gameObject.activeSelf) {
				return;
			}
			// The cost is chosen from the slot label text. Example: the third row added shows "3",
			// so its cost is 30. Label "1" or any unlisted text gives 0.
			int cost = 0;
			switch(this._SlotNumL.text) {
			case "1":
				break;
			case "2":
				cost = 15;
				break;
			case "3":
				cost = 30;
				break;
			case "4":
				cost = 10;
				break;
			case "5":
				cost = 20;
				break;
			}
			
			// The localisation key is filled with the cost as plain digits, without Money_Data
			// formatting.
			this._NewPlaneB.TextChange("UI_COMMON_BTN_TEXT_03", cost.ToString());
		}
		
		/// <summary>
		/// MakePixelPerfect resizes the sprite to the native size of the newly chosen sprite.
		/// </summary>
		public void SetIcon(string icon) {
			this._IconS.spriteName = icon;
			this._IconS.MakePixelPerfect();
		}
		
		public void SetName(string name) {
			this._NameLM.SetKey(name);
		}
		
		public void SetTier(int tier) {
			this._TierL.text = tier.ToString();
		}
		
		/// <summary>
		/// DPS is damage divided by burst speed, rounded to an int. Example: 50 / 0.4 gives 125.
		/// burstSpeed must be non-zero, because the float division would otherwise be infinite or
		/// NaN before rounding.
		/// </summary>
		public void SetDPS(float damage, float burstSpeed) {
			Money_Data dps = new Money_Data();
			dps.Plus(Mathf.RoundToInt(damage / burstSpeed));
			_DpsL.text = dps.ConvertText();
		}

		/// <summary>
		/// The percentage is truncated, not rounded. Example: a rate of 0.876 gives 87 and shows
		/// "(87%)". Full HP is rounded before formatting.
		/// </summary>
		public void SetHP(float fullHP, float rate) {
			Money_Data hp = new Money_Data();
			hp.Plus(Mathf.RoundToInt(fullHP));
			_HpL.text = hp.ConvertText();
			StringBuilder sb = new StringBuilder("(");
			sb.Append(((int)(rate * 100f)).ToString());
			sb.Append("%)");
			_PerHpL.text = sb.ToString();
		}

		/// <summary>
		/// Each equipment number is a position in l_ItemContainer, and a negative value hides that
		/// button. The colour tier is the item level divided by 40 as integers; for example, 85
		/// gives 2 and 39 gives 0. The "New" sprite shows when the budget can pay the next item
		/// level.
		/// </summary>
		public void SetButton() {
			this._WeaponB.SetActiveGameObject(_Slot_Data._WeaponNum >= 0);
			if(_Slot_Data._WeaponNum >= 0) {
				this._WeaponB.SetAllColor(UI_Manager._UI_Manager.GetLevelColor(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._WeaponNum]._PlaneItem_DataLevel / 40));
				// The name text colour is derived from the first UIButton's default colour.
				this._WeaponB._NameLM.SetColor(UI_Manager._UI_Manager.GetTextColor(this._WeaponB._UIButton[0].defaultColor));
				this._WeaponB.TextChange(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._WeaponNum]._PlaneItem_Data._EquipmentNameIndex, string.Empty);

				int itemLevelCost = Load_Manager._Load_Manager._LocalGame_Data.ItemLevelCost(_Slot_Data._WeaponNum);
				NGUITools.SetActive(_WeaponUpgradeS.gameObject, Load_Manager._Load_Manager._LocalGame_Data._BudgetMD.PurchaseCheck(itemLevelCost));
			}
			
			this._MaterialB.SetActiveGameObject(_Slot_Data._MaterialNum >= 0);
			if(_Slot_Data._MaterialNum >= 0) {	
				this._MaterialB.SetAllColor(UI_Manager._UI_Manager.GetLevelColor(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._MaterialNum]._PlaneItem_DataLevel / 40));
				this._MaterialB._NameLM.SetColor(UI_Manager._UI_Manager.GetTextColor(this._MaterialB._UIButton[0].defaultColor));
				this._MaterialB.TextChange(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._MaterialNum]._PlaneItem_Data._EquipmentNameIndex, string.Empty);

				int itemLevelCost = Load_Manager._Load_Manager._LocalGame_Data.ItemLevelCost(_Slot_Data._MaterialNum);
				NGUITools.SetActive(_MaterialUpgradeS.gameObject, Load_Manager._Load_Manager._LocalGame_Data._BudgetMD.PurchaseCheck(itemLevelCost));
			}
			
			this._EngineB.SetActiveGameObject(_Slot_Data._EngineNum >= 0);
			if(_Slot_Data._EngineNum >= 0) {
				this._EngineB.SetAllColor(UI_Manager._UI_Manager.GetLevelColor(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._EngineNum]._PlaneItem_DataLevel / 40));
				this._EngineB._NameLM.SetColor(UI_Manager._UI_Manager.GetTextColor(this._EngineB._UIButton[0].defaultColor));
				this._EngineB.TextChange(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._EngineNum]._PlaneItem_Data._EquipmentNameIndex, string.Empty);

				int itemLevelCost = Load_Manager._Load_Manager._LocalGame_Data.ItemLevelCost(_Slot_Data._EngineNum);
				NGUITools.SetActive(_EngineUpgradeS.gameObject, Load_Manager._Load_Manager._LocalGame_Data._BudgetMD.PurchaseCheck(itemLevelCost));
			}
			
			this._BombbayB.SetActiveGameObject(_Slot_Data._BombbayNum >= 0);
			if(_Slot_Data._BombbayNum >= 0) {
				this._BombbayB.SetAllColor(UI_Manager._UI_Manager.GetLevelColor(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._BombbayNum]._PlaneItem_DataLevel / 40));
				this._BombbayB._NameLM.SetColor(UI_Manager._UI_Manager.GetTextColor(this._BombbayB._UIButton[0].defaultColor));
				this._BombbayB.TextChange(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._BombbayNum]._PlaneItem_Data._EquipmentNameIndex, string.Empty);

				int itemLevelCost = Load_Manager._Load_Manager._LocalGame_Data.ItemLevelCost(_Slot_Data._BombbayNum);
				NGUITools.SetActive(_BombbayUpgradeS.gameObject, Load_Manager._Load_Manager._LocalGame_Data._BudgetMD.PurchaseCheck(itemLevelCost));
			}
			
			this._BombB.SetActiveGameObject(_Slot_Data._BombNum >= 0);
			if(_Slot_Data._BombNum >= 0) {
				this._BombB.SetAllColor(UI_Manager._UI_Manager.GetLevelColor(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._BombNum]._PlaneItem_DataLevel / 40));
				this._BombB._NameLM.SetColor(UI_Manager._UI_Manager.GetTextColor(this._BombB._UIButton[0].defaultColor));
				this._BombB.TextChange(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._BombNum]._PlaneItem_Data._EquipmentNameIndex, string.Empty);

				int itemLevelCost = Load_Manager._Load_Manager._LocalGame_Data.ItemLevelCost(_Slot_Data._BombNum);
				NGUITools.SetActive(_BombUpgradeS.gameObject, Load_Manager._Load_Manager._LocalGame_Data._BudgetMD.PurchaseCheck(itemLevelCost));
			}
			
			// A positive retire timer shows the countdown, rounded; for example, 11.6 shows "12s".
			// The tier upgrade button and the tier end sprite are both hidden, and the early
			// return keeps them hidden.
			bool retire = _Slot_Data._RetireTimer > 0;
			NGUITools.SetActive(_DownL.transform.parent.gameObject, retire);
			if(retire) {
				StringBuilder sb = new StringBuilder(Mathf.RoundToInt(_Slot_Data._RetireTimer).ToString());
				sb.Append("s");
				this._DownL.text = sb.ToString();
			}
			
			this._TierUpgradeB.SetActiveGameObject(!retire);
			NGUITools.SetActive(_TierEndS.gameObject, !retire);
			if(retire) {
				return;
			}
			
			// With no next tier left, the tier end sprite is shown in place of the button.
			bool hasNextTier = _Slot_Data._NextTier_Data.Count > 0;
			this._TierUpgradeB.SetActiveGameObject(hasNextTier);
			NGUITools.SetActive(_TierEndS.gameObject, !hasNextTier);
			if(hasNextTier) {
				// The price is formatted by the budget's ConvertText, and the button is marked
				// possible only when the budget covers that price.
				int tierCost = _Slot_Data.TierCost();
				this._TierUpgradeB.TextChange("UI_COMMON_BTN_TEXT_02", Load_Manager._Load_Manager._LocalGame_Data._BudgetMD.ConvertText(tierCost));
				this._TierUpgradeB.SetPossibleButton(Load_Manager._Load_Manager._LocalGame_Data._BudgetMD.PurchaseCheck(tierCost));
			}
		}
		
		/// <summary>
		/// Matches any of the three header buttons. TierUpgrade and PlaneInfomation both use it, so
		/// pressing any of these buttons picks the owning row.
		/// </summary>
		public bool CheckButton(UI_CustomButton button) {	
			if(button == this._NewPlaneB) {
				return true;
			} else if (button == this._TierUpgradeB) {
				return true;
			} else if (button == this._PlaneInfomationB) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the l_ItemContainer position of the item behind the pressed equipment button, or
		/// -1. The button of an empty equipment slot also yields -1.
		/// </summary>
		public int CheckSelectItem(UI_CustomButton button) {
			if(button == this._WeaponB) {
				return this._Slot_Data._WeaponNum;
			} else if(button == this._MaterialB) {
				return this._Slot_Data._MaterialNum;
			} else if(button == this._EngineB) {
				return this._Slot_Data._EngineNum;
			} else if(button == this._BombbayB) {
				return this._Slot_Data._BombbayNum;
			} else if(button == this._BombB) {
				return this._Slot_Data._BombNum;
			}
			return -1;
		}
	}

	/// <summary>
	/// The plane list of one category plus a shared tier info panel. The rows are PlaneSlotUI
	/// copies kept in a List.
	/// </summary>
	public struct PlaneCategory {
		public Transform _RootT;
		public UI_ScrollControl _PlaneScroll;
		public List<PlaneSlotUI> l_PlaneSlot;
		public PlaneInfomation _PlaneInfomation;
		
		/// <summary>
		/// The info panel is created and bound only when an "Info" child exists. The slot list
		/// starts empty and is filled through SetSlotUI.
		/// </summary>
		public void SetUI(Transform rootT, int typeNum) {
			this._RootT = rootT;
			
			for(int i = 0; i < _RootT.childCount; i++) {
				switch(_RootT.GetChild(i).name) {
				case "ScrollFrame_V":
					this._PlaneScroll = _RootT.GetChild(i).GetChild(0).GetComponent<UI_ScrollControl>();
					this._PlaneScroll.SetSetting();
					break;
				case "Info":
					_PlaneInfomation = new PlaneInfomation();
					this._PlaneInfomation.SetUI(_RootT.GetChild(i), typeNum);
					break;
				}
			}
			
			this.l_PlaneSlot = new List<PlaneSlotUI>();
		}
		
		/// <summary>
		/// Reloads every plane row and always closes the tier info panel.
		/// </summary>
		public void Refresh() {
			this.SetScroll();
			NGUITools.SetActive(this._PlaneInfomation._RootT.gameObject, false);
		}
		
		/// <summary>
		/// The List indexer returns a struct copy. That is enough here, because Refresh writes only
		/// to the UI components the copy references.
		/// </summary>
		public void SetScroll() {
			for(int i = 0; i < l_PlaneSlot.Count; i++) {
				this.l_PlaneSlot[i].Refresh();
			}
		}
		
		/// <summary>
		/// The row number is the current count plus one, so the first row shows "1". SetUI and
		/// Refresh run on the local before Add, so the stored copy already holds its bound fields.
		/// </summary>
		public void SetSlotUI(Slot_Data data) {			
			var planeSlotUI = new PlaneSlotUI();
			planeSlotUI.SetUI(this._PlaneScroll.AddChildList(), data, this.l_PlaneSlot.Count+1);
			planeSlotUI.Refresh();
			this.l_PlaneSlot.Add(planeSlotUI);
		}

		/// <summary>
		/// The first row owning the pressed button advances its tier, and the best tier is then
		/// recorded. All rows are refreshed and the info panel is closed even when no row matched.
		/// </summary>
		public void TierUpgrade(UI_CustomButton button) {
			for(int i = 0; i < this.l_PlaneSlot.Count; i++) {
				if(l_PlaneSlot[i].CheckButton(button)) {
					l_PlaneSlot[i]._Slot_Data.NextTierPlane();
					Load_Manager._Load_Manager._LocalGame_Data.SetPlaneBestTier();
					break;
				}
			}

			this.Refresh ();
		}

		/// <summary>
		/// Opens the tier info panel at the matching row's current tier and stops at the first
		/// match.
		/// </summary>
		public void PlaneInfomation(UI_CustomButton button) {
			for(int i = 0; i < l_PlaneSlot.Count; i++) {
				if(l_PlaneSlot[i].CheckButton(button)) {
					this._PlaneInfomation.Refresh(l_PlaneSlot[i]._Slot_Data._CurrentTier_Data._Tier);
					break;
				}
			}
		}
		
		/// <summary>
		/// Close, Previous and Next all forward to CheckButton, which acts on the button by
		/// identity.
		/// </summary>
		public void ClosePlaneInfomation(UI_CustomButton button) {
			this._PlaneInfomation.CheckButton(button);
		}
		
		public void PreviousPlaneInfomation(UI_CustomButton button) {
			Debug.Log("PreviousPlaneInfomation");
			this._PlaneInfomation.CheckButton(button);
		}
		
		public void NextPlaneInfomation(UI_CustomButton button) {
			this._PlaneInfomation.CheckButton(button);
		}
		
		public int SelectItem(UI_CustomButton button) {
			for(int i = 0; i < l_PlaneSlot.Count; i++) {
				int itemNum = l_PlaneSlot[i].CheckSelectItem(button);
				if(itemNum >= 0) {
					return itemNum;
				}
			}
			return -1;
		}
	}

	/// <summary>
	/// Tier browser for one plane type. It fills a scratch Slot_Data for the viewed tier and does
	/// not touch any saved slot.
	/// </summary>
	public struct PlaneInfomation {
		public Transform _RootT;

		public Slot_Data _Slot_Data;
		public int _TypeNum;
		/// <summary>
		/// The tier being shown. Previous and Next change it by one, and Refresh rebuilds the
		/// display from it.
		/// </summary>
		public int _TierNum;

		public UI_CustomButton _BackB;
		public UILabel _TierCountL;
		public UI_CustomButton _PreviousB;
		public UI_CustomButton _NextB;
		public UISprite _IconS;
		public UISprite _LockS;
		public Localization_Method _NameLM;
		public Localization_Method _DescriptionLM;
		public UI_CustomButton _WeaponB;
		public UISprite _WeaponUpgradeS;
		public UI_CustomButton _MaterialB;
		public UISprite _MaterialUpgradeS;
		public UI_CustomButton _EngineB;
		public UISprite _EngineUpgradeS;
		public UI_CustomButton _BombbayB;
		public UISprite _BombbayUpgradeS;
		public UI_CustomButton _BombB;
		public UISprite _BombUpgradeS;

		public void SetUI(Transform rootT, int typeNum) {
			this._RootT = rootT;
			// A fresh scratch slot. Refresh rewrites its tier data each time, so the shown tier
			// never reaches saved data.
			this._Slot_Data = new Slot_Data();
			this._TypeNum = typeNum;
			this._TierNum = 0;

			for(int i = 0; i < _RootT.childCount; i++) {
				switch(_RootT.GetChild(i).name) {
				case "Back":
					this._BackB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;
				case "TierCount":
					this._TierCountL = _RootT.GetChild(i).GetComponent<UILabel>();
					break;
				case "Previous":
					this._PreviousB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;
				case "Next":
					this._NextB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;
				case "Icon":
					this._IconS = _RootT.GetChild(i).GetComponent<UISprite>();
					break;
				case "Lock":
					this._LockS = _RootT.GetChild(i).GetComponent<UISprite>();
					break;
				case "Name":
					this._NameLM = _RootT.GetChild(i).GetComponent<Localization_Method>();
					break;
				case "Description":
					this._DescriptionLM = _RootT.GetChild(i).GetComponent<Localization_Method>();
					break;
				case "Weapon":
					this._WeaponB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					this._WeaponB.SetStatus();
					this._WeaponUpgradeS = _RootT.GetChild(i).FindChild("New").GetComponent<UISprite>();
					break;
				case "Material":
					this._MaterialB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();	
					this._MaterialB.SetStatus();
					this._MaterialUpgradeS = _RootT.GetChild(i).FindChild("New").GetComponent<UISprite>();
					break;
				case "Engine":
					this._EngineB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					this._EngineB.SetStatus();
					this._EngineUpgradeS = _RootT.GetChild(i).FindChild("New").GetComponent<UISprite>();
					break;
				case "Bombbay":
					this._BombbayB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					this._BombbayB.SetStatus();
					this._BombbayUpgradeS = _RootT.GetChild(i).FindChild("New").GetComponent<UISprite>();
					break;
				case "Bomb":
					this._BombB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					this._BombB.SetStatus();
					this._BombUpgradeS = _RootT.GetChild(i).FindChild("New").GetComponent<UISprite>();
					break;
				}
			}
		}

		/// <summary>
		/// Sets the tier to view, then rebuilds the panel from it.
		/// </summary>
		public void Refresh(int tierNum) {
			this._TierNum = tierNum;
			Refresh();
		}
		
		/// <summary>
		/// The panel is made visible first, so Refresh doubles as the way to open it.
		/// </summary>
		public void Refresh () {
			NGUITools.SetActive(this._RootT.gameObject, true);

			// The order matters: next-tier data and the tier number are written before
			// SetTierData, and the plane index is read only after SetTierData has run.
			this._Slot_Data._NextTier_Data = Load_Manager._Load_Manager.SetPlaneTierData(this._TypeNum, this._TierNum);
			this._Slot_Data._CurrentTier_Data._Tier = this._TierNum;
			this._Slot_Data.SetTierData(this._TypeNum);
			this._Slot_Data.SetPlaneData(this._TypeNum, this._Slot_Data._CurrentTier_Data._PlaneIndex);
			this._Slot_Data.SetPlaneItem();

			// Type 0 reads the bomber plane table and any other type reads the fighter table; the
			// row count is the highest tier.
			int maxTierCount = 0;
			if(this._TypeNum == 0) {
				maxTierCount = Load_Manager._Load_Manager.UB_SOPlane_Data.l_Data.Count;
			} else {
				maxTierCount = Load_Manager._Load_Manager.UF_SOPlane_Data.l_Data.Count;
			}
			
			int bestTier = 0;
			if(_TypeNum == 0) {
				bestTier = Load_Manager._Load_Manager._LocalGame_Data._BomberBestTier;
			} else {
				bestTier = Load_Manager._Load_Manager._LocalGame_Data._FighterBestTier;
			}

			// Example: at tier 1 of 6, Previous is hidden, Next is shown, and the label reads "1 /
			// 6". Hiding these buttons is the only bound on _TierNum.
			this._PreviousB.SetActiveGameObject(this._TierNum > 1);
			this._NextB.SetActiveGameObject(this._TierNum < maxTierCount);

			this._TierCountL.text = this._TierNum.ToString() + " / " + maxTierCount.ToString();
			this._IconS.spriteName = this._Slot_Data._Plane_Data._PlanIconResource;
			// Tiers above the saved best tier show the lock sprite instead of the icon.
			NGUITools.SetActive(this._IconS.gameObject, this._TierNum <= bestTier);
			NGUITools.SetActive(this._LockS.gameObject, !this._IconS.gameObject.activeSelf);
			this._NameLM.SetKey(this._Slot_Data._Plane_Data._NameIndex);
			this._DescriptionLM.SetKey(this._Slot_Data._Plane_Data._DescriptionIndex);
			
			this._WeaponB.SetActiveGameObject(_Slot_Data._WeaponNum >= 0);
			if(_Slot_Data._WeaponNum >= 0) {
				this._WeaponB.SetAllColor(UI_Manager._UI_Manager.GetLevelColor(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._WeaponNum]._PlaneItem_DataLevel / 40));
				this._WeaponB._NameLM.SetColor(UI_Manager._UI_Manager.GetTextColor(this._WeaponB._UIButton[0].defaultColor));
				this._WeaponB.TextChange(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._WeaponNum]._PlaneItem_Data._EquipmentNameIndex, string.Empty);

				// Unlike plane rows, the info panel always hides the "New" upgrade markers.
				NGUITools.SetActive(_WeaponUpgradeS.gameObject, false);
			}
			
			this._MaterialB.SetActiveGameObject(_Slot_Data._MaterialNum >= 0);
			if(_Slot_Data._MaterialNum >= 0) {	
				this._MaterialB.SetAllColor(UI_Manager._UI_Manager.GetLevelColor(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._MaterialNum]._PlaneItem_DataLevel / 40));
				this._MaterialB._NameLM.SetColor(UI_Manager._UI_Manager.GetTextColor(this._MaterialB._UIButton[0].defaultColor));
				this._MaterialB.TextChange(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._MaterialNum]._PlaneItem_Data._EquipmentNameIndex, string.Empty);
			
				NGUITools.SetActive(_MaterialUpgradeS.gameObject, false);
			}
			
			this._EngineB.SetActiveGameObject(_Slot_Data._EngineNum >= 0);
			if(_Slot_Data._EngineNum >= 0) {
				this._EngineB.SetAllColor(UI_Manager._UI_Manager.GetLevelColor(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._EngineNum]._PlaneItem_DataLevel / 40));
				this._EngineB._NameLM.SetColor(UI_Manager._UI_Manager.GetTextColor(this._EngineB._UIButton[0].defaultColor));
				this._EngineB.TextChange(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._EngineNum]._PlaneItem_Data._EquipmentNameIndex, string.Empty);
			
				NGUITools.SetActive(_EngineUpgradeS.gameObject, false);
			}
			
			this._BombbayB.SetActiveGameObject(_Slot_Data._BombbayNum >= 0);
			if(_Slot_Data._BombbayNum >= 0) {
				this._BombbayB.SetAllColor(UI_Manager._UI_Manager.GetLevelColor(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._BombbayNum]._PlaneItem_DataLevel / 40));
				this._BombbayB._NameLM.SetColor(UI_Manager._UI_Manager.GetTextColor(this._BombbayB._UIButton[0].defaultColor));
				this._BombbayB.TextChange(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._BombbayNum]._PlaneItem_Data._EquipmentNameIndex, string.Empty);
			
				NGUITools.SetActive(_BombbayUpgradeS.gameObject, false);
			}
			
			this._BombB.SetActiveGameObject(_Slot_Data._BombNum >= 0);
			if(_Slot_Data._BombNum >= 0) {
				this._BombB.SetAllColor(UI_Manager._UI_Manager.GetLevelColor(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._BombNum]._PlaneItem_DataLevel / 40));
				this._BombB._NameLM.SetColor(UI_Manager._UI_Manager.GetTextColor(this._BombB._UIButton[0].defaultColor));
				this._BombB.TextChange(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[_Slot_Data._BombNum]._PlaneItem_Data._EquipmentNameIndex, string.Empty);
			
				NGUITools.SetActive(_BombUpgradeS.gameObject, false);
			}
		}

		/// <summary>
		/// Returns the highest current tier across the saved slots of this type, or 0 when the slot
		/// array is empty.
		/// </summary>
		private int TopTierCheck() {
			int tierNum = 0;
			if(this._TypeNum == 0) {
				for(int i = 0; i < Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot.Length; i++) {
					if(tierNum < Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot[i]._CurrentTier_Data._Tier) {
						tierNum = Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot[i]._CurrentTier_Data._Tier;
					}
				}
			} else {
				for(int i = 0; i < Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot.Length; i++) {
					if(tierNum < Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot[i]._CurrentTier_Data._Tier) {
						tierNum = Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot[i]._CurrentTier_Data._Tier;
					}
				}
			}
			return tierNum;
		}
		
		/// <summary>
		/// Back hides the panel, while Previous and Next step the tier by one and rebuild it. No
		/// bounds are checked here; that is left to Refresh hiding the buttons at the ends.
		/// </summary>
		public void CheckButton(UI_CustomButton button) {	
			if(button == this._BackB) {
				NGUITools.SetActive(this._RootT.gameObject, false);
				return;
			} else if (button == this._PreviousB) {
				this._TierNum--;
				Refresh();
				return;
			} else if (button == this._NextB) {
				this._TierNum++;
				Refresh();
				return;
			} 
		}
	}

	/// <summary>
	/// One item row. _ItemNum is the item's position in l_ItemContainer, and _ItemSlotNum is the
	/// row's place in its list.
	/// </summary>
	public struct ItemSlotUI {
		public Transform _RootT;
		public int _ItemSlotNum;
		public int _ItemNum;
		public TweenAlpha _SelectCellTA;
		public UISprite _LevelS;
		public UILabel _LevelL;
		public Localization_Method _NameLM;
		public Localization_Method _DescriptionLM;
		public UISprite[] a_MountedPlaneSlotS;
		public UISprite _IconS;
		public UILabel _VariantL;
		public UI_CustomButton _InfoB;
		public UI_CustomButton _UpgradeB;
		public UISprite _UpgradeEndS;
		
		/// <summary>
		/// The numbers are stored before binding. The info panel's copy uses -1 for both until
		/// Refresh(ItemSlotUI) fills them.
		/// </summary>
		public void SetUI(Transform rootT, int itemSlotNum, int itemNum) {
			this._RootT = rootT;
			this.SetNum(itemSlotNum, itemNum);
			for(int i = 0; i < _RootT.childCount; i++) {
				switch(_RootT.GetChild(i).name) {
				case "SelectCell":
					this._SelectCellTA = _RootT.GetChild(i).GetComponent<TweenAlpha>();
					break;
				case "Level":
					this._LevelS = _RootT.GetChild(i).GetComponent<UISprite>();
					this._LevelL = _RootT.GetChild(i).GetChild(0).GetComponent<UILabel>();							
					break;
				case "Name":
					this._NameLM = _RootT.GetChild(i).GetComponent<Localization_Method>();
					break;
				case "Description":
					this._DescriptionLM = _RootT.GetChild(i).GetComponent<Localization_Method>();
					break;
				case "MountedPlaneSlot":
					// Sized by child count. Slot01 to Slot05 land at fixed indices, and any other
					// name leaves a null entry that SetMountPlaneSlot would dereference.
					this.a_MountedPlaneSlotS = new UISprite[_RootT.GetChild(i).childCount];
					for(int j = 0; j < _RootT.GetChild(i).childCount; j++) {
						switch(_RootT.GetChild(i).GetChild(j).name) {
						case "Slot01":
							this.a_MountedPlaneSlotS[0] = _RootT.GetChild(i).GetChild(j).GetComponent<UISprite>();
							break;
						case "Slot02":
							this.a_MountedPlaneSlotS[1] = _RootT.GetChild(i).GetChild(j).GetComponent<UISprite>();
							break;
						case "Slot03":
							this.a_MountedPlaneSlotS[2] = _RootT.GetChild(i).GetChild(j).GetComponent<UISprite>();
							break;
						case "Slot04":
							this.a_MountedPlaneSlotS[3] = _RootT.GetChild(i).GetChild(j).GetComponent<UISprite>();
							break;
						case "Slot05":
							this.a_MountedPlaneSlotS[4] = _RootT.GetChild(i).GetChild(j).GetComponent<UISprite>();
							break;
						}
					}
					break;
				case "Icon":
					this._IconS = _RootT.GetChild(i).GetComponent<UISprite>();
					break;
				case "Variant":
					this._VariantL = _RootT.GetChild(i).GetChild(0).GetComponent<UILabel>();
					break;
				case "Info":
					this._InfoB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;
				case "Upgrade":
					this._UpgradeB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;
				case "UpgradeEnd":
					this._UpgradeEndS = _RootT.GetChild(i).GetComponent<UISprite>();
					break;
				}
			}
		}

		public void SetNum(int itemSlotNum, int itemNum) {
			this._ItemSlotNum = itemSlotNum;
			this._ItemNum = itemNum;
		}

		/// <summary>
		/// Every value is re-read from l_ItemContainer through _ItemNum, so this row always
		/// reflects the current save data.
		/// </summary>
		public void Refresh() {
			ItemContainer itemContainer = Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[this._ItemNum];

			SetLevel(itemContainer._PlaneItem_DataLevel);
			SetName(itemContainer._PlaneItem_Data._NameIndex);
			SetDescription(itemContainer);
			SetMountPlaneSlot(itemContainer);
			SetIcon(UI_Manager._UI_Manager.GetAtlasItem(itemContainer._PlaneItem_Data._Index.ToString()), itemContainer._PlaneItem_Data._ResourceIndex);
			
			int researchCount = 0;
			// Counts variants with a level above 0. Example: variant levels [0, 2, 1] show "2/3".
			foreach(int variantLevel in itemContainer.l_PlaneItemVariant_DataLevel) {
				if(variantLevel > 0) {
					researchCount++;
				}
			}			
			SetVariant(researchCount, itemContainer.l_PlaneItemVariant_DataLevel.Count);
			SetUpgradeButton(itemContainer);
		}

		/// <summary>
		/// Copies only the two numbers from the given row, then redraws this row from save data.
		/// This is how the info panel mirrors a list row.
		/// </summary>
		public void Refresh(ItemSlotUI itemSlot) {
			this._ItemSlotNum = itemSlot._ItemSlotNum;
			this._ItemNum = itemSlot._ItemNum;
			Refresh();
		}

		/// <summary>
		/// The colour tier is the level divided by 40 as integers, the same rule the plane rows
		/// use.
		/// </summary>
		public void SetLevel(int level) {
			_LevelS.color = UI_Manager._UI_Manager.GetLevelColor(level / 40);
			
			StringBuilder sb = new StringBuilder("Lv");
			sb.Append(level.ToString());
			_LevelL.color = UI_Manager._UI_Manager.GetTextColor(_LevelS.color);
			_LevelL.text = sb.ToString();
		}

		public void SetName(string name) {
			this._NameLM.SetKey(name);
		}

		/// <summary>
		/// Uses only the first status entry, which must exist. The value grows linearly from level
		/// 1; for example, base 10, increase 2 and level 5 give 10 + 2 × 4 = 18.
		/// </summary>
		public void SetDescription(ItemContainer data) {
			float value = data._PlaneItem_Data.l_ItemStatus[0]._ItemStatusValue + data._PlaneItem_Data.l_ItemStatus[0]._IncreaseValue * (data._PlaneItem_DataLevel - 1);
			this._DescriptionLM.SetKey(data._PlaneItem_Data.l_ItemStatus[0]._StatusNameIndex, value.ToString());
		}
		
		/// <summary>
		/// An item whose _PlaneItem_DataIndex divided by 100000 is 1 is checked against the 5
		/// fighter slots; any other item is checked against 3 bomber slots.
		/// </summary>
		public void SetMountPlaneSlot(ItemContainer data) {
			int slotCount = 0;
			if((data._PlaneItem_DataIndex / 100000) == 1) {
				slotCount = 5;
			} else {
				slotCount = 3;
			}
			
			for(int i = 0; i < a_MountedPlaneSlotS.Length; i++) {
				// Markers beyond the slot count are hidden. The saved slot arrays must have at
				// least slotCount entries.
				if(slotCount <= i) {
					NGUITools.SetActive(a_MountedPlaneSlotS[i].gameObject, false);
				} else {				
					switch(slotCount) {
					case 5:
						if(Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot[i]._WeaponNum == this._ItemNum) {
							NGUITools.SetActive(a_MountedPlaneSlotS[i].gameObject, true);
							a_MountedPlaneSlotS[i].color = UI_Manager._UI_Manager.GetActiveSlotNumColor(true);
						} else if(Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot[i]._MaterialNum == this._ItemNum) {
							NGUITools.SetActive(a_MountedPlaneSlotS[i].gameObject, true);
							a_MountedPlaneSlotS[i].color = UI_Manager._UI_Manager.GetActiveSlotNumColor(true);
						} else if(Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot[i]._EngineNum == this._ItemNum) {
							NGUITools.SetActive(a_MountedPlaneSlotS[i].gameObject, true);
							a_MountedPlaneSlotS[i].color = UI_Manager._UI_Manager.GetActiveSlotNumColor(true);
						} else {
							a_MountedPlaneSlotS[i].color = UI_Manager._UI_Manager.GetActiveSlotNumColor(false);
						}
						break;
					case 3:
						if(Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot[i]._WeaponNum == this._ItemNum) {
							NGUITools.SetActive(a_MountedPlaneSlotS[i].gameObject, true);
							a_MountedPlaneSlotS[i].color = UI_Manager._UI_Manager.GetActiveSlotNumColor(true);
						} else if(Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot[i]._BombbayNum == this._ItemNum) {
							NGUITools.SetActive(a_MountedPlaneSlotS[i].gameObject, true);
							a_MountedPlaneSlotS[i].color = UI_Manager._UI_Manager.GetActiveSlotNumColor(true);
						} else if(Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot[i]._BombNum == this._ItemNum) {
							NGUITools.SetActive(a_MountedPlaneSlotS[i].gameObject, true);
							a_MountedPlaneSlotS[i].color = UI_Manager._UI_Manager.GetActiveSlotNumColor(true);
						} else {
							a_MountedPlaneSlotS[i].color = UI_Manager._UI_Manager.GetActiveSlotNumColor(false);
						}
						break;
					}
				}
			}
		}

		public void SetIcon(UIAtlas atlas, string spriteName) {
			this._IconS.atlas = atlas;
			this._IconS.spriteName = spriteName;
			this._IconS.MakePixelPerfect();
		}

		public void SetVariant(int researchCount, int maxCount) {
			StringBuilder sb = new StringBuilder(researchCount.ToString());
			sb.Append("/");
			sb.Append(maxCount.ToString());
			this._VariantL.text = sb.ToString();
		}

		/// <summary>
		/// The maximum is detected by equality with the upgrade limit. At that point the end sprite
		/// replaces the button.
		/// </summary>
		public void SetUpgradeButton(ItemContainer data) {
			if(data._PlaneItem_DataLevel == data._PlaneItem_Data._LimitUpgaradeCount) {
				this._UpgradeB.SetActiveGameObject(false);
				NGUITools.SetActive(this._UpgradeEndS.gameObject, true);
				return;
			} 
			
			int itemLevelCost = Load_Manager._Load_Manager._LocalGame_Data.ItemLevelCost(this._ItemNum);
			this._UpgradeB.SetActiveGameObject(true);
			this._UpgradeB.TextChange("UI_COMMON_BTN_TEXT_02", Load_Manager._Load_Manager._LocalGame_Data._BudgetMD.ConvertText(itemLevelCost));
			this._UpgradeB.SetPossibleButton(Load_Manager._Load_Manager._LocalGame_Data._BudgetMD.PurchaseCheck(itemLevelCost));
			NGUITools.SetActive(this._UpgradeEndS.gameObject, false);
		}

		/// <summary>
		/// Restarts the highlight tween only on the row holding itemNum, and reports whether this
		/// row matched.
		/// </summary>
		public bool SelectCell(int itemNum) {
			if(itemNum == _ItemNum) {
				this._SelectCellTA.ResetToBeginning();
				this._SelectCellTA.PlayForward();
				return true;
			}
			return false;
		}
		
		public bool CheckButton(UI_CustomButton button) {			
			if(button == this._InfoB) {
				return true;
			} else if(button == this._UpgradeB) {
				return true;
			} 
			return false;
		}
	}

	/// <summary>
	/// One item panel that slides between a list view and an info view by moving its root.
	/// _OriginPos marks the list position.
	/// </summary>
	public struct ItemCategory {
		public Transform _RootT;
		public Vector3 _OriginPos;
		public Vector3 _InfoPos;
		public UI_ScrollControl _ItemScroll;
		public List<ItemSlotUI> l_ItemSlot;
		public ItemInfoCategory _ItemInfo;
		
		public void SetUI(Transform rootT) {
			this._RootT = rootT;
			// World positions are captured at bind time and later used as fixed reference points.
			this._OriginPos = _RootT.position;
			for(int i = 0; i < _RootT.childCount; i++) {
				switch(_RootT.GetChild(i).name) {
				case "ScrollFrame_V":
					this._ItemScroll = _RootT.GetChild(i).GetChild(0).GetComponent<UI_ScrollControl>();
					this._ItemScroll.SetSetting();
					break;
				case "Info":
					this._ItemInfo.SetUI(_RootT.GetChild(i));
					// The info child's world position sets how far the root shifts to bring the
					// info view into place.
					this._InfoPos = _ItemInfo._RootT.position;
					break;
				}
			}
			
			this.l_ItemSlot = new List<ItemSlotUI>();
		}

		public void Refresh() {
			this.SetScroll();
			this.ReturnItemInfo();
		}
		
		public void SetScroll() {
			for(int i = 0; i < l_ItemSlot.Count; i++) {
				this.l_ItemSlot[i].Refresh();
			}
		}

		/// <summary>
		/// Highlights the first matching row and scrolls the list so that row sits at the top.
		/// </summary>
		public void SelectItemRefresh(int itemNum) {
			for(int i = 0; i < l_ItemSlot.Count; i++) {
				if(this.l_ItemSlot[i].SelectCell(itemNum)) {
					_ItemScroll.SetSlotScroll(i, UI_ScrollControl.ScrollSortMode.Top);
					break;
				}
			}
		}
		
		/// <summary>
		/// The row index is the current count, so rows are numbered from 0.
		/// </summary>
		public void SetSlotUI(int itemNum) {
			var itemSlotUI = new ItemSlotUI();
			itemSlotUI.SetUI(this._ItemScroll.AddChildList(), this.l_ItemSlot.Count, itemNum);
			itemSlotUI.Refresh();
			this.l_ItemSlot.Add(itemSlotUI);
		}

		/// <summary>
		/// Being at the saved origin means list view, where the pressed row's item gains one level
		/// and all rows refresh. Otherwise only the info row's button counts.
		/// </summary>
		public void UpgradeLevel(UI_CustomButton button) {
			if(CheckRootPosition()) {
				for(int i = 0; i < l_ItemSlot.Count; i++) {
					if(this.l_ItemSlot[i].CheckButton(button)) {				
						Load_Manager._Load_Manager._LocalGame_Data.ItemLevelControl(l_ItemSlot[i]._ItemNum, 1);
						SetScroll();
						break;
					}
				}
			} else {
				if(this._ItemInfo._ItemSlot.CheckButton(button)) {	
					Load_Manager._Load_Manager._LocalGame_Data.ItemLevelControl(_ItemInfo._ItemSlot._ItemNum, 1);
					// The info panel is refreshed without rebuilding its variant rows, and then
					// the list rows follow.
					_ItemInfo.Refresh(_ItemInfo._ItemSlot, false);
					SetScroll();
				}
			}
		}

		/// <summary>
		/// Finds the variant row that owns the button and raises that variant by one level. The
		/// info panel and the list are refreshed afterwards, and the search stops at the first
		/// match.
		/// </summary>
		public void VariantUpgradeLevel(UI_CustomButton button) {
			for(int i = 0; i < _ItemInfo.l_ItemVariant.Count; i++) {
				if(this._ItemInfo.l_ItemVariant[i].CheckButton(button)) {
					Load_Manager._Load_Manager._LocalGame_Data.ItemVariantLevelControl(_ItemInfo.l_ItemVariant[i]._ItemNum, _ItemInfo.l_ItemVariant[i]._VariantNum, 1);
					_ItemInfo.Refresh(_ItemInfo._ItemSlot, false);
					this.SetScroll();
					break;
				}
			}
		}
		
		/// <summary>
		/// Has no break, so every matching row refreshes the info. The root shifts even when no row
		/// matched.
		/// </summary>
		public void SelectedItemInfo(UI_CustomButton button) {	
			for(int i = 0; i < l_ItemSlot.Count; i++) {
				if(l_ItemSlot[i].CheckButton(button)) {
					_ItemInfo.Refresh(l_ItemSlot[i], true);					
				}
			}
			// Example: origin x 0 and info x 1.2 move the root to x -1.2, so the info child lands
			// at the origin's x.
			this._RootT.position = _OriginPos + (Vector3.left * this._InfoPos.x);
		}
		
		public void SelectedItemInfo(ItemSlotUI data) {
			_ItemInfo.Refresh(data, true);	
			this._RootT.position = _OriginPos + (Vector3.left * this._InfoPos.x);
		}

		public void ReturnItemInfo() {
			this._RootT.position = this._OriginPos;
		}

		public bool CheckRootPosition() {
			return this._RootT.position == this._OriginPos;
		}
	}

	/// <summary>
	/// One variant row in the item info panel. It is identified by the item's container position
	/// and the variant's index within that item.
	/// </summary>
	public struct ItemVariantUI {
		public Transform _RootT;
		public int _ItemNum;
		public int _VariantNum;
		public UISprite _LevelS;
		public UILabel _LevelL;
		public UILabel _NameL;
		public UILabel _NotResearchL;
		public UILabel _DescriptionL;
		public UILabel _UnlockPriceL;
		public UILabel _UpgradePriceL;
		public UI_CustomButton _VariantUpgradeB;
		public UISprite _UpgradeEndS;
		
		public void SetUI(Transform rootT, int itemNum, int variantNum) {
			this._RootT = rootT;
			this._ItemNum = itemNum;
			this._VariantNum = variantNum;

			for(int i = 0; i < _RootT.childCount; i++) {
				switch(_RootT.GetChild(i).name) {
				case "Level":
					this._LevelS = _RootT.GetChild(i).GetComponent<UISprite>();
					this._LevelL = _RootT.GetChild(i).GetChild(0).GetComponent<UILabel>();							
					break;
				case "Name":
					this._NameL = _RootT.GetChild(i).GetComponent<UILabel>();
					break;
				case "NotResearch":
					this._NotResearchL = _RootT.GetChild(i).GetComponent<UILabel>();
					break;
				case "Description":
					this._DescriptionL = _RootT.GetChild(i).GetComponent<UILabel>();
					break;
				case "UnlockPrice":
					this._UnlockPriceL = _RootT.GetChild(i).GetComponent<UILabel>();
					break;
				case "UpgradePrice":
					this._UpgradePriceL = _RootT.GetChild(i).GetComponent<UILabel>();
					break;
				case "VariantUpgrade":
					this._VariantUpgradeB = _RootT.GetChild(i).GetComponent<UI_CustomButton>();
					break;
				case "UpgradeEnd":
					this._UpgradeEndS = _RootT.GetChild(i).GetComponent<UISprite>();
					break;
				}
			}
		}
		
		/// <summary>
		/// Every value is re-read from save data on each call.
		/// </summary>
		public void Refresh() {
			ItemContainer data = Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[this._ItemNum];
			
			int levelCount = data.l_PlaneItemVariant_DataLevel[this._VariantNum]; 
			// The raw variant level feeds the colour, unlike item rows, which divide the level by
			// 40.
			_LevelS.color = UI_Manager._UI_Manager.GetLevelColor(levelCount);
			
			StringBuilder sb = new StringBuilder("Lv");
			sb.Append(levelCount.ToString());
			_LevelL.text = sb.ToString();
			_NameL.text = data.l_PlaneItemVariant_Data[_VariantNum]._NameIndex;
			// The "not researched" label is only ever turned off here; SetItemVariantSlot builds
			// fresh rows whenever an item's info is opened.
			if(data.l_PlaneItemVariant_DataLevel[_VariantNum] > 0) {
				this._NotResearchL.enabled = false;
			}
			_DescriptionL.text = data.l_PlaneItemVariant_Data[_VariantNum]._DescriptionIndex;

			// A variant at level 0 shows the unlock price, and any higher level shows the upgrade
			// price.
			if(Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[this._ItemNum].l_PlaneItemVariant_DataLevel[_VariantNum] == 0) {
				NGUITools.SetActive(_UnlockPriceL.gameObject, true);
				NGUITools.SetActive(_UpgradePriceL.gameObject, false);
			} else {
				NGUITools.SetActive(_UnlockPriceL.gameObject, false);
				NGUITools.SetActive(_UpgradePriceL.gameObject, true);
			}

			SetVariantUpgradeButton(data);
		}
		
		/// <summary>
		/// At max level the button is hidden and the end sprite is shown. Otherwise the price is
		/// charged in fame, and the button's visibility is left as it was.
		/// </summary>
		public void SetVariantUpgradeButton(ItemContainer data) {
			if(data.l_PlaneItemVariant_DataLevel[this._VariantNum] == data.l_PlaneItemVariant_Data[this._VariantNum]._MaxUpgradeCount) {
				this._VariantUpgradeB.SetActiveGameObject(false);
				NGUITools.SetActive(this._UpgradeEndS.gameObject, true);
				return;
			} 
			
			int itemLevelCost = Load_Manager._Load_Manager._LocalGame_Data.ItemVariantLevelCost(this._ItemNum, this._VariantNum);
			this._VariantUpgradeB.TextChange("UI_COMMON_BTN_TEXT_09", Load_Manager._Load_Manager._LocalGame_Data._FameMD.ConvertText(itemLevelCost));
			this._VariantUpgradeB.SetPossibleButton(Load_Manager._Load_Manager._LocalGame_Data._FameMD.PurchaseCheck(itemLevelCost));
			NGUITools.SetActive(this._UpgradeEndS.gameObject, false);
		}
		
		public bool CheckButton(UI_CustomButton button) {	
			if(button == this._VariantUpgradeB) {
				return true;
			} 
			return false;
		}
	}

	/// <summary>
	/// The info view of an item panel: a copy of the chosen item row, the fame total, and one row
	/// per variant.
	/// </summary>
	public struct ItemInfoCategory {
		public Transform _RootT;
		public ItemSlotUI _ItemSlot;
		public UILabel _FameL;
		public UILabel _FameCountL;
		public UI_ScrollControl _ItemVariantScroll;
		public List<ItemVariantUI> l_ItemVariant;

		public void SetUI(Transform rootT) {
			this._RootT = rootT;
			
			for(int i = 0; i < _RootT.childCount; i++) {
				switch(_RootT.GetChild(i).name) {
				case "ItemCell":
					// Bound with -1 placeholders; real numbers are copied in by
					// Refresh(ItemSlotUI).
					this._ItemSlot.SetUI(_RootT.GetChild(i), -1, -1);
					break;
				case "Fame":
					this._FameL = _RootT.GetChild(i).GetComponent<UILabel>();
					this._FameCountL = _RootT.GetChild(i).GetChild(0).GetComponent<UILabel>();
					break;
				case "ScrollFrame_V":
					this._ItemVariantScroll = _RootT.GetChild(i).GetChild(0).GetComponent<UI_ScrollControl>();
					this._ItemVariantScroll.SetSetting();
					break;
				}
			}
			
			this.l_ItemVariant = new List<ItemVariantUI>();
		}

		/// <summary>
		/// true rebuilds the variant rows for a newly opened item; false only redraws the existing
		/// rows after an upgrade.
		/// </summary>
		public void Refresh(ItemSlotUI itemSlot, bool refreshScroll) {
			this.SetSlotUI(itemSlot);
			this.SetFame(Load_Manager._Load_Manager._LocalGame_Data._FameMD.ConvertText());
			if(refreshScroll) {
				this.SetItemVariantSlot();
			} else {
				this.SetScroll();
			}
		}

		public void SetSlotUI(ItemSlotUI itemSlot) {
			this._ItemSlot.Refresh(itemSlot);
		}

		/// <summary>
		/// Centres the fame label and its count together. Example: widths 60 and 40 put the label
		/// at x -50.
		/// </summary>
		public void SetFame(string value) {
			this._FameCountL.text = value;
			Vector3 tempV = _FameL.transform.localPosition;
			tempV.x = -(this._FameL.width + this._FameCountL.width) * 0.5f; 
			this._FameL.transform.localPosition = tempV;
		}

		/// <summary>
		/// Clears both the row list and the scroll children before rebuilding. Each variant gets
		/// the current count as its index, which gives 0 to n-1.
		/// </summary>
		public void SetItemVariantSlot() {
			this.l_ItemVariant.Clear();
			this._ItemVariantScroll.ClearChildList();
						
			ItemContainer data = Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer[this._ItemSlot._ItemNum];
			for(int i = 0; i < data.l_PlaneItemVariant_Data.Count; i++) {
				SetSlotUI(this._ItemSlot._ItemNum, this.l_ItemVariant.Count);
			}
		}
		
		public void SetSlotUI(int itemNum, int variantNum) {
			var itemVariantUI = new ItemVariantUI();
			itemVariantUI.SetUI(this._ItemVariantScroll.AddChildList(), itemNum, variantNum);
			itemVariantUI.Refresh();
			this.l_ItemVariant.Add(itemVariantUI);
		}

		public void SetScroll() {
			for(int i = 0; i < l_ItemVariant.Count; i++) {
				this.l_ItemVariant[i].Refresh();
			}
		}
	}
}
