using UnityEngine;

/// <summary>
/// The add-work view of the workshop: the chosen stone and its count; the button adds a work of one
/// stone, or says why it cannot.
/// </summary>
public class AddWorkUI : MonoBehaviour
{
    tk2dTextMesh tm_stone = null;
    ButtonScript btn_add_work = null;
    StoneType stone_type = StoneType.STONE_TYPE_UNKNOWN;

    void Awake()
    {
        tm_stone = transform.Find("TextStone").GetComponent<tk2dTextMesh>();
        btn_add_work = transform.Find("BtnAddWork").GetComponent<ButtonScript>();
        btn_add_work.action_click += onClickAddWork;
    }

    public ButtonScript btnAddWork
    {
        get { return btn_add_work; }
    }

    public void open(StoneType stone_type)
    {
        setStoneType(stone_type);
    }

    public void setStoneType(StoneType stone_type)
    {
        this.stone_type = stone_type;
        tm_stone.text = string.Format(WorkshopS.STONE_COUNT, (byte)stone_type, GlobalCache.p_viewer.stones_info.getStoneCount(stone_type));
    }

    void onClickAddWork()
    {
        if (GlobalCache.p_viewer.stones_info.getStoneCount(stone_type) <= 0)
            Managers.tipManager().AddTooltipMessage(WorkshopS.NO_STONES);
        else if (!GlobalCache.p_viewer.works.hasFreeWorkshopSlots())
            Managers.tipManager().AddTooltipMessage(WorkshopS.NO_FREE_SLOTS);
        else
            ServerWorks.addWork(stone_type, 1);
    }
}
