/*
 * Shows the end of a crusade with a countdown to the next day. Enabling subscribes to the
 * crusades-started event and starts the countdown. When that event fires, the countdown stops, a
 * new-crusade message appears and the dialog closes one second later. Disabling drops the
 * subscription and stops both coroutines, so neither keeps running on a hidden dialog.
 */
using UnityEngine;
using System;
using System.Collections;

public class DlgCrusadeEnd : DlgBase {
    tk2dTextMesh tm_timer_to_next_crusade;
    Coroutine timer_coroutine;
    Coroutine dlg_close_coroutine;

    override protected void Awake() {
        tm_timer_to_next_crusade = transform.Find("ContentDlg/TextTimer").GetComponent<tk2dTextMesh>();
        setClosePosition(Vector3.zero);
        base.Awake();
    }

    void OnEnable() {
        ClientEventManagerCrusade.onCrusadesStartedToday += onCrusadesStartedToday;
        timer_coroutine = StartCoroutine(timerToNextCrusadeCoroutine());
    }

    void OnDisable() {
        ClientEventManagerCrusade.onCrusadesStartedToday -= onCrusadesStartedToday;
        MonoBehaviourExpands.myStopCoroutine(this, ref timer_coroutine);
        MonoBehaviourExpands.myStopCoroutine(this, ref dlg_close_coroutine);
    }

    void onCrusadesStartedToday(byte crusades_started_today) {
        MonoBehaviourExpands.myStopCoroutine(this, ref timer_coroutine);
        dlg_close_coroutine = StartCoroutine(timeToCloseDlgCoroutine());
    }

    IEnumerator timeToCloseDlgCoroutine() {
        tm_timer_to_next_crusade.text = DialogsS.DLG_CRUSADE_END_NEW;
        yield return new WaitForSeconds(1.0f);
        closeDlg();
    }

    IEnumerator timerToNextCrusadeCoroutine() {
        WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();
        bool is_old_day = true;
        while (is_old_day) {
            TimeSpan ts = MyTime.timeToNextDay();
            // The countdown goes on only while more than 1 and fewer than 86399 seconds remain.
            // Outside that range a zero span is drawn and the loop ends; for example, 0.5 s left
            // draws zero and stops.
            is_old_day = ts.TotalSeconds > 1 && ts.TotalSeconds < 86399;
            if (!is_old_day) {
                ts = TimeSpan.Zero;
            }
            string str_timer = TimeStringFormatFactory.getHoursTimer(ts);
            tk2dTextMeshExpands.textWith2Colors(tm_timer_to_next_crusade, DialogsS.DLG_CRUSADE_END_TIME_TO_NEXT, 
                                                TextGradient.YELLOW, str_timer);
            yield return wfs;
        }
    }

    /// <summary>
    /// The subtitle depends on whether the crusade ended in defeat or was completed.
    /// </summary>
    public void initCrusadeCompleted(bool is_defeated) {
        if (is_defeated) {
            setSubtitle(DialogsS.DLG_CRUSADE_END_DEFE_DESCR);
        } else {
            setSubtitle(DialogsS.DLG_CRUSADE_END_СOMP_DESCR);
        }
    }

    protected override void onChangeLanguage() {
        setTitle(DialogsS.DLG_CRUSADE_END_TITLE);
        btn_ok.setName(BaseS.OK);
    }
}
