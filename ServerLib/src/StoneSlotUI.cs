using System.Collections;
using UnityEngine;

/// <summary>
/// One slot of the workshop: free, a work in progress with its time (its button speeds it up), a
/// done work (its button gets the result) or closed (its button opens it). The slot follows the
/// server's replies.
/// </summary>
public class StoneSlotUI : MonoBehaviour
{
    tk2dTextMesh tm_state = null;
    ButtonScript btn_action = null;
    Work work = null;
    bool is_closed = false;

    void Awake()
    {
        tm_state = transform.Find("TextState").GetComponent<tk2dTextMesh>();
        btn_action = transform.Find("BtnAction").GetComponent<ButtonScript>();
        btn_action.action_click += onClickAction;
        ClientEventManagerWorks.onWorkSpeedUp += onWorkChanged;
        ClientEventManagerWorks.onWorkResultGot += onWorkResultGot;
    }

    void OnEnable()
    {
        StartCoroutine(countDown());
    }

    public bool isFree
    {
        get { return work == null && !is_closed; }
    }

    public bool isClose
    {
        get { return is_closed; }
    }

    public bool checkStoneType(StoneType stone_type)
    {
        return work != null && work.stone_type == stone_type;
    }

    /// <summary>
    /// The countdown starts again, so its seconds are counted from the moment the work is set.
    /// </summary>
    public void setTodoWork(Work work)
    {
        this.work = work;
        is_closed = false;
        updateTodoWork();
        if (!gameObject.activeInHierarchy)
            return;
        StopAllCoroutines();
        StartCoroutine(countDown());
    }

    public void setDoneWork(Work work)
    {
        this.work = work;
        is_closed = false;
        draw(string.Format(WorkshopS.WORK_DONE, (byte)work.stone_type), WorkshopS.GET_RESULT);
    }

    public void updateTodoWork()
    {
        if (work == null)
            return;
        if (work.isDone)
            setDoneWork(work);
        else // a second begun counts whole, so the time shown drops at each second of the countdown
            draw(string.Format(WorkshopS.WORK_IN_PROGRESS, (byte)work.stone_type, TimeStringFormatFactory.getHoursTimer(System.Math.Ceiling(work.secondsToDone()))), WorkshopS.SPEED_UP);
    }

    public void freeSlot()
    {
        work = null;
        is_closed = false;
        draw(WorkshopS.FREE_SLOT, null);
    }

    public void openSlot()
    {
        freeSlot();
    }

    public void closeSlot(byte slot_number)
    {
        work = null;
        is_closed = true;
        draw(WorkshopS.CLOSED_SLOT, WorkshopS.OPEN_SLOT);
    }

    void draw(string state, string action)
    {
        tm_state.text = state;
        btn_action.gameObject.SetActive(action != null);
        if (action != null)
            btn_action.setName(action);
    }

    /// <summary>
    /// While shown, a work in progress shows its time every second; once the time has passed it is
    /// drawn done and the workshop's sign is checked.
    /// </summary>
    IEnumerator countDown()
    {
        WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();
        while (true)
        {
            bool in_progress = work != null && !work.isDone;
            yield return wfs;
            if (in_progress && work != null)
            {
                updateTodoWork();
                if (work.isDone && SkyViewEventManager.onChangeStoneDoneCountFromZero != null)
                    SkyViewEventManager.onChangeStoneDoneCountFromZero();
            }
        }
    }

    void onClickAction()
    {
        if (is_closed)
            ServerWorks.openWorkshopSlot();
        else if (work != null && work.isDone)
            ServerWorks.getWorkResult(work.work_id);
        else if (work != null)
            ServerWorks.speedUpWork(work.work_id);
    }

    void onWorkChanged(int work_id)
    {
        if (work != null && work.work_id == work_id)
            setTodoWork(GlobalCache.p_viewer.works.getWork(work_id));
    }

    void onWorkResultGot(int work_id)
    {
        if (work == null || work.work_id != work_id)
            return;
        Managers.workshopPanel().workShopStoneUI(work.stone_type).animCount();
        freeSlot();
    }
}
