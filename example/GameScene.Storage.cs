using UnityEngine;

/// <summary>
/// The storage screen's part of the game scene, under UI_Manager: the category buttons, and for
/// fighters and bombers their tab row, the plane slot cell with the plane information panel, and
/// the item cells with their information panel and variant cell (the cells are templates the
/// scroll controls copy). A press on a storage button goes through UI_Manager.StoragePress to the
/// UI_Storage handler wired to it; StorageButton, beside UI_Manager, opens the screen.
/// </summary>
public static partial class GameScene
{
    static readonly string[] FighterItems = { "Weapon", "Material", "Engine" };
    static readonly string[] BomberItems = { "Weapon", "Bombbay", "Bomb" };
    static readonly string[] SlotItems = { "Weapon", "Material", "Engine", "Bombbay", "Bomb" };

    static partial void BuildStorage(GameObject root)
    {
        Transform uiRoot = root.transform.FindChild("UI Root");
        UI_Manager ui = uiRoot.FindChild("UI_Manager").GetComponent<UI_Manager>();
        Transform storage = Node(ui.transform, "Storage").transform;
        Transform buttonFrame = Node(storage, "ButtonFrame").transform;
        Transform infoFrame = Node(storage, "InfoFrame").transform;
        foreach (string name in new[] { "Fighter", "Bomber" })
        {
            StorageButton(buttonFrame, name, ui, (s, b) => s.InitFrame(b.name));
            StorageCategory(Node(infoFrame, name).transform, ui, name == "Fighter" ? FighterItems : BomberItems);
        }
        EventDelegate.Add(Node(uiRoot, "StorageButton").AddComponent<UIButton>().onClick, ui.OpenStorage);
    }

    static void StorageCategory(Transform category, UI_Manager ui, string[] items)
    {
        // The tab row sits three levels under the horizontal scroll frame.
        Transform tabs = Node(Node(Node(Node(category, "ScrollFrame_H").transform, "ScrollView").transform, "Grid").transform, "Tabs").transform;
        Transform info = Node(category, "InfoFrame").transform;
        foreach (string tab in new[] { "Plane", items[0], items[1], items[2] })
        {
            UI_CustomButton tabB = StorageButton(tabs, tab, ui, null);
            EventDelegate.Add(tabB.GetComponent<UIButton>().onClick, () => ShowTab(tabB, info));
        }

        Transform plane = Node(info, "Plane").transform;
        Transform slot = ScrollCell(plane, "SlotCell");
        StorageLabel(slot, "SlotNum");
        StorageButton(slot, "NewPlane", ui, null);
        Node(slot, "Icon").AddComponent<UISprite>();
        StorageText(slot, "Name");
        StorageLabel(slot, "Tier");
        StorageLabel(slot, "DPS");
        Transform hp = Node(slot, "HP").transform;
        Node(hp, "HP").AddComponent<UILabel>();
        Node(hp, "PerHP").AddComponent<UILabel>();
        StorageLabel(slot, "Down");
        StorageButton(slot, "TierUpgrade", ui, (s, b) => s.TierUpgrade(b));
        Node(slot, "TierEnd").AddComponent<UISprite>();
        StorageButton(slot, "PlaneInfomation", ui, (s, b) => s.PlaneInfo(b));
        // A slot's item button first shows that item's tab, then selects the item in it.
        foreach (string item in SlotItems)
        {
            Transform tab = tabs.FindChild(item);
            EventDelegate.Callback showTab = tab == null ? null : () => ShowTab(tab.GetComponent<UI_CustomButton>(), info);
            Node(StorageButton(slot, item, ui, (s, b) => s.SelectPlaneItem(b), showTab).transform, "New").AddComponent<UISprite>();
        }

        Transform planeInfo = Node(plane, "Info").transform;
        StorageButton(planeInfo, "Back", ui, (s, b) => s.ClosePlaneInfo(b));
        Node(planeInfo, "TierCount").AddComponent<UILabel>();
        StorageButton(planeInfo, "Previous", ui, (s, b) => s.PreviousPlaneInfo(b));
        StorageButton(planeInfo, "Next", ui, (s, b) => s.NextPlaneInfo(b));
        Node(planeInfo, "Icon").AddComponent<UISprite>();
        Node(planeInfo, "Lock").AddComponent<UISprite>();
        StorageText(planeInfo, "Name");
        StorageText(planeInfo, "Description");
        foreach (string item in SlotItems)
            Node(StorageButton(planeInfo, item, ui, null).transform, "New").AddComponent<UISprite>();

        foreach (string item in items)
        {
            Transform panel = Node(info, item).transform;
            ItemCell(ScrollCell(panel, "ItemCell"), ui);
            // The information panel lies to the right; the panel slides left by its x to show it.
            Transform itemInfo = Node(panel, "Info").transform;
            itemInfo.localPosition = new Vector3(640, 0, 0);
            ItemCell(Node(itemInfo, "ItemCell").transform, ui);
            Node(Node(itemInfo, "Fame").AddComponent<UILabel>().transform, "Count").AddComponent<UILabel>();
            Transform variant = ScrollCell(itemInfo, "VariantCell");
            StorageLevel(variant);
            foreach (string label in new[] { "Name", "NotResearch", "Description", "UnlockPrice", "UpgradePrice" })
                Node(variant, label).AddComponent<UILabel>();
            StorageButton(variant, "VariantUpgrade", ui, (s, b) => s.ItemVariantUpgradeLevel(b));
            Node(variant, "UpgradeEnd").AddComponent<UISprite>();
            StorageButton(itemInfo, "Return", ui, (s, b) => s.ReturnStatusData(b));
        }
    }

    static void ItemCell(Transform cell, UI_Manager ui)
    {
        GameObject select = Node(cell, "SelectCell");
        select.AddComponent<UISprite>();
        TweenAlpha selectTA = select.AddComponent<TweenAlpha>();
        selectTA.from = 1f;
        selectTA.to = 0f;
        selectTA.enabled = false;
        StorageLevel(cell);
        StorageText(cell, "Name");
        StorageText(cell, "Description");
        Transform mounted = Node(cell, "MountedPlaneSlot").transform;
        for (int i = 1; i <= 5; i++)
            Node(mounted, "Slot0" + i).AddComponent<UISprite>();
        Node(cell, "Icon").AddComponent<UISprite>();
        StorageLabel(cell, "Variant");
        StorageButton(cell, "Info", ui, (s, b) => s.InfoStatusData(b));
        StorageButton(cell, "Upgrade", ui, (s, b) => s.ItemUpgradeLevel(b));
        Node(cell, "UpgradeEnd").AddComponent<UISprite>();
    }

    static void ShowTab(UI_CustomButton tab, Transform info)
    {
        tab.Active();
        tab.CategoryButtonChange();
        tab.CategoryInfoChange(info);
    }

    /// <summary>
    /// A button: its sprite, the NGUI button a touch presses and a localised label. Its presses
    /// run first, then the UI_Storage handler, if any, through UI_Manager.StoragePress.
    /// </summary>
    static UI_CustomButton StorageButton(Transform parent, string name, UI_Manager ui, System.Action<UI_Storage, UI_CustomButton> handler, EventDelegate.Callback first = null)
    {
        GameObject node = Node(parent, name);
        node.AddComponent<UISprite>();
        UIButton button = node.AddComponent<UIButton>();
        if (first != null)
            EventDelegate.Add(button.onClick, first);
        if (handler != null)
            EventDelegate.Add(button.onClick, () => ui.StoragePress(handler));
        StorageText(node.transform, "Label");
        return node.AddComponent<UI_CustomButton>();
    }

    static void StorageText(Transform parent, string name)
    {
        Node(parent, name).AddComponent<UILabel>().gameObject.AddComponent<Localization_Method>();
    }

    // A frame whose first child is the label UI_Storage writes.
    static void StorageLabel(Transform parent, string name)
    {
        Node(Node(parent, name).transform, "Value").AddComponent<UILabel>();
    }

    static void StorageLevel(Transform parent)
    {
        Node(Node(parent, "Level").AddComponent<UISprite>().transform, "Value").AddComponent<UILabel>();
    }

    // A vertical scroll frame with its content and the cell template the content copies.
    static Transform ScrollCell(Transform parent, string cellName)
    {
        GameObject content = Node(Node(parent, "ScrollFrame_V").transform, "Content");
        content.AddComponent<UI_ScrollControl>();
        return Node(content.transform, cellName).transform;
    }
}
