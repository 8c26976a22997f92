/*
 * Workshop panel with two modes toggled by setActiveConts: a slot view listing works, and an
 * add-work view with a stone carousel. Awake binds eight stone buttons to stone types 0 to 7 by
 * child order and subscribes to slot, dialog and language events; work-added and work-result
 * events are subscribed only while enabled. drawSlots lays out slots from the global works holder.
 * Picking a stone by click or by arrow moves the raised stone and updates the add-work view;
 * adding a work returns to the slot view and fills the first free slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorkshopPanelUI : MonoBehaviour
{
    tk2dTextMesh tm_title = null;
    GameObject go_close = null;
    GameObject go_revert = null;
    GameObject go_arrows_cont = null;
    GameObject shadows_cont = null;
    GameObject go_slots_cont = null;

    AddWorkUI add_work_ui = null;

    /// <summary>
    /// Buttons in GetComponentsInChildren order, inactive ones included; each button's number
    /// equals its index here, so selected_number indexes this array directly.
    /// </summary>
    WorkShopStoneUI[] stone_items = null;
    StoneSlotUI[] stone_slots = null;

    WorksHolder works = null;

    /// <summary>
    /// Index of the currently raised stone; the arrows wrap it around both ends of stone_items.
    /// </summary>
    int selected_number = 0;

    /// <summary>
    /// True while the add-work view is shown; changed only by setActiveConts.
    /// </summary>
    bool show_add_work = false; // добавляет работу
    bool is_started = false;

    WorkshopPanelTutorial workshop_panel_tutorial = null;

    void Awake()
    {
        tm_title = transform.Find("Title01/TextTitle").GetComponent<tk2dTextMesh>();
        go_close = transform.Find("ButtonClose").gameObject;
        go_revert = transform.Find("ButtonRevert").gameObject;
        go_arrows_cont = transform.Find("Arrows").gameObject;
        shadows_cont = transform.Find("ContentStoneShadows").gameObject;
        go_slots_cont = transform.Find("ContentSlots").gameObject;
        
        add_work_ui = GetComponentInChildren<AddWorkUI>();
        
        go_arrows_cont.transform.Find("NextItem").GetComponent<tk2dUIItem>().OnDown += onDownNext;
        go_arrows_cont.transform.Find("PrevItem").GetComponent<tk2dUIItem>().OnDown += onDownPrev;

        stone_items = GetComponentsInChildren<WorkShopStoneUI>(true);
        // The number passed here must equal the array index, because setSelectedStone stores it as
        // selected_number and later indexes stone_items with it.
        stone_items[0].init(StoneType.STONE_TYPE_0, 0);
        stone_items[1].init(StoneType.STONE_TYPE_1, 1);
        stone_items[2].init(StoneType.STONE_TYPE_2, 2);
        stone_items[3].init(StoneType.STONE_TYPE_3, 3);
        stone_items[4].init(StoneType.STONE_TYPE_4, 4);
        stone_items[5].init(StoneType.STONE_TYPE_5, 5);
        stone_items[6].init(StoneType.STONE_TYPE_6, 6);
        stone_items[7].init(StoneType.STONE_TYPE_7, 7);

        stone_slots = GetComponentsInChildren<StoneSlotUI>(true);

        ClientEventManagerWorks.onWorkshopSlotOpened += onWorkshopSlotOpened;
        go_revert.GetComponent<ButtonScript>().action_click += onClickRevert;

        SkyViewEventManager.onAddDlg += onAddDlg;
        SkyViewEventManager.closeDlg += closeDlg;
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    void OnEnable()
    {
        // Read again on every enable, so drawing uses the current works holder.
        works = GlobalCache.p_viewer.works;
        ClientEventManagerWorks.onWorkAdded += onWorkAdded;
        ClientEventManagerWorks.onWorkResultGot += onWorkResultGot;
        // The first enable comes before Start, which draws the slots itself; works is already set
        // because OnEnable runs first.
        if (is_started)
        {
            setActiveConts(false);
            drawSlots();
        }
    }

    void OnDisable()
    {
        ClientEventManagerWorks.onWorkAdded -= onWorkAdded;
        ClientEventManagerWorks.onWorkResultGot -= onWorkResultGot;
    }

    void Start()
    {
        setActiveConts(false);
        drawSlots();

        is_started = true;
    }

    void drawSlots()
    {
        List<Work> todo_works = works.todoWorksSortedByTime();
        List<Work> done_works = works.getWorksIsDone();

        int cnt_done_works = done_works.Count;
        int cnt_todo_works = todo_works.Count;

        // Slots fill in order: done works, then pending works, then free slots, then closed slots.
        // E.g. 2 done, 1 pending, workshop_slots 5 and 8 slot objects give done at 0 to 1, pending
        // at 2, free at 3 to 4 and closed at 5 to 7.
        for (int m = 0; m < cnt_done_works; ++m)
        {
            stone_slots[m].setDoneWork(done_works[m]);
        }
        for (int m = 0; m < cnt_todo_works; ++m)
        {
            stone_slots[m + cnt_done_works].setTodoWork(todo_works[m]);
        }

        int max_slots = works.workshop_slots;
        for (int m = cnt_todo_works + cnt_done_works; m < max_slots; ++m)  // free slots
        {
            stone_slots[m].freeSlot();
        }
        for (int m = max_slots; m < stone_slots.Length; ++m) // closed slots
        {
            // Each closed slot receives its own index as a byte.
            stone_slots[m].closeSlot((byte)m);
        }

        showHasFreeSlots();
    }

    // select and show add work ui
    public void setSelectedStone(int number, StoneType stone_type)
    {
        // The first pick opens the add-work view; later picks lower the previously raised stone
        // and only change the stone type.
        if (!show_add_work)
        {
            setActiveConts(true);
            add_work_ui.open(stone_type);
        }
        else
        {
            stone_items[selected_number].tweenToOriginal();
            add_work_ui.setStoneType(stone_type);
        }

        selected_number = number;
        stone_items[selected_number].tweenToSelected();

        // Broadcasts the selection after the stone has been raised.
        UIEventManager.workshopSelectStone();
    }

    public StoneSlotUI firstFreeSlot()
    {
        // Scans in slot order, so the lowest-index free slot is returned; null when none is free.
        foreach (StoneSlotUI stone_slot in stone_slots)
        {
            if (stone_slot.isFree) return stone_slot;
        }

        return null;
    }

    public StoneSlotUI firstClosedSlot()
    {
        foreach (StoneSlotUI stone_slot in stone_slots)
        {
            if (stone_slot.isClose) return stone_slot;
        }

        return null;
    }




    public StoneSlotUI stoneSlotByType(StoneType stone_type)
    {
        foreach (StoneSlotUI stone_slot in stone_slots)
        {
            if (stone_slot.checkStoneType(stone_type)) return stone_slot;
        }

        return null;
    }

    public WorkShopStoneUI workShopStoneUI(StoneType stone_type)
    {
        foreach (WorkShopStoneUI workshop_stone_ui in stone_items)
        {
            if (workshop_stone_ui.checkStoneType(stone_type)) return workshop_stone_ui;
        }

        return null;
    }

    // for tutorial
    public ButtonScript btnAddWork
    {
        get { return add_work_ui.btnAddWork; }
    }

    void onDownPrev()
    {
        stone_items[selected_number].tweenToOriginal();

        // Stepping back from 0 wraps to the last stone.
        if (selected_number > 0) selected_number--;
        else selected_number = stone_items.Length - 1;

        changeSelectedStone();
    }

    void onDownNext()
    {
        stone_items[selected_number].tweenToOriginal();

        // Stepping forward past the last stone wraps to 0.
        if (selected_number < stone_items.Length - 1) selected_number++;
        else selected_number = 0;

        changeSelectedStone();
    }

    void changeSelectedStone()
    {
        // Unlike setSelectedStone, the add-work view stays open and no selection event is raised.
        WorkShopStoneUI selected_stone = stone_items[selected_number];
        selected_stone.tweenToSelected();

        add_work_ui.setStoneType(selected_stone.stoneType);
    }



    void onClickRevert()
    {
        closeAddWork();
    }

    void closeAddWork()
    {
        setActiveConts(false);
        // Each slot refreshes its pending-work display when the panel returns to the slot view.
        System.Array.ForEach(stone_slots, stone_slot => stone_slot.updateTodoWork());
        stone_items[selected_number].tweenToOriginal();
    }

    void setActiveConts(bool show_add_work)
    {
        // The stored mode lets setSelectedStone and closeDlg know which view is shown.
        this.show_add_work = show_add_work;

        add_work_ui.gameObject.SetActive(show_add_work);

        go_arrows_cont.SetActive(show_add_work);
        go_slots_cont.SetActive(!show_add_work);
        go_close.SetActive(!show_add_work);
        go_revert.SetActive(show_add_work);
    }

    void onWorkshopSlotOpened()
    {
        // The newly opened slot is taken to be index workshop_slots − 1; e.g. a count of 4 opens
        // slot 3.
        stone_slots[works.workshop_slots - 1].openSlot();
        showHasFreeSlots();
    }

    void onWorkAdded(int work_id)
    {
        Dbg.logFormat("WorkshopPanelUI.onWorkAdded()");
        // Returns to the slot view before placing the work; if no free slot is found, the whole
        // layout is redrawn from works instead.
        closeAddWork();
        StoneSlotUI first_free_slot = firstFreeSlot();
        if (first_free_slot != null)
        {
            first_free_slot.setTodoWork(works.getWork(work_id));
            showHasFreeSlots();
        }
        else // no free slots
        {
            Dbg.logErr("WorkshopPanelUI.onWorkAdded no free slots, work_id {0}, works.workshop_slots  {1}", work_id, works.workshop_slots);
            drawSlots();
        }
    }

    void onWorkResultGot(int work_id)
    {
        // A collected result can free a slot, so the shadows and plus icons are re-evaluated.
        showHasFreeSlots();
    }

    void showHasFreeSlots()
    {
        // The shadows and the plus icon on every stone follow one flag from the works holder.
        bool has_free_slots = works.hasFreeWorkshopSlots();
        shadows_cont.SetActive(has_free_slots);
        System.Array.ForEach(stone_items, stone => stone.showPlusIcon(has_free_slots));
    }

    void closeDlg(DlgBase dlg_base)
    {

        // The close button comes back only when no dialog remains open and the slot view is shown,
        // the only mode that displays it.
        if (!Managers.dlgManager().AnyDlgOpened)
        {
            if (!show_add_work) go_close.SetActive(true);
        }
    }

    void onAddDlg()
    {
        // Any opened dialog hides the close button.
        go_close.SetActive(false);
    }

    void onChangeLanguage()
    {
        tm_title.text = WorkshopS.WORKSHOP_PASS;
    }

    public WorkshopPanelTutorial tutorial()
    {
        // The tutorial component is added on first request and reused after that.
        if (workshop_panel_tutorial == null)
        {
            workshop_panel_tutorial = gameObject.AddComponent<WorkshopPanelTutorial>();
        }
        return workshop_panel_tutorial;
    }
}
