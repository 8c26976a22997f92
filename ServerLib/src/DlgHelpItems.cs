/*
 * Builds one name button per help item for a chapter and shows the chosen item's description.
 * Buttons are spawned from the item pool in init and despawned on disable. A static onDown event,
 * subscribed only while the dialog is enabled, routes a tapped button's index to selectItem. Item
 * names are made from the chapter title and a one-based number, and onChangeLanguage rebuilds them
 * from the stored chapter_id.
 */
using UnityEngine;

/// <summary>
/// The items of one help chapter: a name button per item and the selected item's description.
/// </summary>
public class DlgHelpItems : DlgBase
{
    public GridLayout gl_items;
    public HelpItemDescriptionUI item_description;

    private HelpChapterId chapter_id;
    private BtnHelpItemNameUI[] item_btns = new BtnHelpItemNameUI[0];

    private void OnEnable()
    {
        BtnHelpItemNameUI.onDown += selectItem;
    }

    private void OnDisable()
    {
        BtnHelpItemNameUI.onDown -= selectItem;
        despawnItems(gl_items);
    }

    public void init(HelpChapterId chapter_id, HelpItemId help_item_id)
    {
        this.chapter_id = chapter_id;
        setTitle(HelpStrings.getChapterTitleById(chapter_id));

        // The button count does not depend on the chapter: there is one button for each id from 0
        // through LAST_HELP_ITEM_ID, so if that id were 4 the array would hold 5 buttons.
        item_btns = new BtnHelpItemNameUI[(int)HelpItemId.LAST_HELP_ITEM_ID + 1];
        for (int i = 0; i < item_btns.Length; ++i)
        {
            GameObject go_item = spawnItem(ItemsUIIds.HELP_ITEM_NAME, gl_items.transform);
            // The item's prefab has a collider, so a tap reaches its OnMouseDown.
            go_item.GetComponent<BoxCollider>();
            item_btns[i] = go_item.GetComponent<BtnHelpItemNameUI>();
            item_btns[i].setId((byte)i);
            item_btns[i].init(itemName((byte)i));
        }
        // help_item_id must not exceed LAST_HELP_ITEM_ID, or the indexing throws.
        item_btns[(int)help_item_id].select();
        selectItem((byte)help_item_id);
    }

    private string itemName(byte index)
    {
        // index + 1 makes the number one-based, so index 0 shows as item 1.
        return string.Format(HelpStrings.HELP_ITEM_NAME, HelpStrings.getChapterTitleById(chapter_id), index + 1);
    }

    private void selectItem(byte index)
    {
        item_description.init(itemName(index), HelpStrings.HELP_ITEM_DESCR, true);
    }

    protected override void onChangeLanguage()
    {
        setTitle(HelpStrings.getChapterTitleById(chapter_id));
        for (byte i = 0; i < item_btns.Length; ++i)
            item_btns[i].init(itemName(i));
    }
}
