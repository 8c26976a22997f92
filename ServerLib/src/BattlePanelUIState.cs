/*
 * Drives the battle panel's two status lines and a timed stage splash. The main line shows
 * autobattle on or off, or which side made the last hit. It is typed out by a coroutine that then
 * chains a scale pulse. The sub line shows the round counter or the selected skill in a targeting
 * color. Setters store a state in battle_state_main or battle_state_sub, and private renderers
 * turn that state into text, so a language change redraws both lines from the stored states. The
 * splash hides both lines, and two delayed calls bring them back.
 */
using UnityEngine;

public class BattlePanelUIState : MonoBehaviour {
    /// <summary>
    /// One enum serves both lines: main states use values 0 to 4 and sub states use 5 to 8.
    /// textStateMain maps sub values to empty text, and setTextStateSub has no case for main
    /// values.
    /// </summary>
    public enum BattleState : byte {
                                NO_BATTLE_STATE = 0,
                                AUTOBATTLE_ON = 1,
                                AUTOBATTLE_OFF = 2,
                                BATTLE_VIEWER_HIT = 3,
                                BATTLE_ENEMY_HIT = 4,
                                SUB_EMPTY = 5,
                                SUB_BATTLE_ROUND = 6,
                                SUB_MAGIC_ENEMY = 7,
                                SUB_MAGIC_ALLY = 8
                                }

    /// <summary>
    /// OnDisable resets both states to these defaults but leaves the meshes' text alone, so a
    /// language change after re-enabling redraws both lines empty until a setter runs.
    /// </summary>
    BattleState battle_state_main = BattleState.NO_BATTLE_STATE;
    BattleState battle_state_sub = BattleState.SUB_EMPTY;
    /// <summary>
    /// Holds whichever main-line coroutine is running, the typewriter or the pulse chained after
    /// it, so stopCoroutineStateMain can cancel either one.
    /// </summary>
    Coroutine state_main_coroutine;

    #region unity mono methods
    /// <summary>
    /// Runs on every enable because coroutines stop when the object is disabled; a splash cut short
    /// would otherwise stay on screen with the status lines hidden.
    /// </summary>
    void OnEnable() {
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;

        hideSplash();
    }

    void OnDisable() {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;

        battle_state_main = BattleState.NO_BATTLE_STATE;
        battle_state_sub = BattleState.SUB_EMPTY;
    }
    #endregion

    #region events
    void onChangeLanguage() {
        setTextStateMain();
        setTextStateSub();
    }
    #endregion events

    #region gui
    tk2dTextMesh tm_state_main;
    /// <summary>
    /// Looked up lazily by child name and cached; the lookup throws on first use if the tmStateMain
    /// or tmStateSub child is missing.
    /// </summary>
    tk2dTextMesh tmStateMain { get { if (tm_state_main == null) tm_state_main = transform.Find("tmStateMain").GetComponent<tk2dTextMesh>(); return tm_state_main; } }
    tk2dTextMesh tm_state_sub;
    tk2dTextMesh tmStateSub { get { if (tm_state_sub == null) tm_state_sub = transform.Find("tmStateSub").GetComponent<tk2dTextMesh>(); return tm_state_sub; } }

    void setActiveTextsStates(bool enable) {
        tmStateMain.gameObject.SetActive(enable);
        tmStateSub.gameObject.SetActive(enable);
    }
    #endregion gui

    #region Splash
    TweenUIColorGroup splash_cgui;
    TweenUIColorGroup splashCGUI { get { if (splash_cgui == null) splash_cgui = transform.Find("StageSplash").GetComponent<TweenUIColorGroup>(); return splash_cgui; } }
    tk2dTextMesh tm_splash_title;
    tk2dTextMesh tmSplashTitle { get { if (tm_splash_title == null) tm_splash_title = transform.Find("StageSplash/tmTitle").GetComponent<tk2dTextMesh>(); return tm_splash_title; } }
    tk2dTextMesh tm_splash_descr;
    tk2dTextMesh tmSplashDescr { get { if (tm_splash_descr == null) tm_splash_descr = transform.Find("StageSplash/tmDescr").GetComponent<tk2dTextMesh>(); return tm_splash_descr; } }

    void setActiveStateSplash(bool enable) { splashCGUI.gameObject.SetActive(enable); }
    #endregion Splash

    // 1.--------------------------------------------
    public void setTextStateMain(bool autobattle_mode) {
        battle_state_main = autobattle_mode ? BattleState.AUTOBATTLE_ON : BattleState.AUTOBATTLE_OFF;
        setTextStateMain();
    }

    public void setTextStateMain(TeamIdx team_idx) {
        // While autobattle is on, hit reports are ignored so its label stays; once it is off, the
        // first hit replaces the off label.
        if (battle_state_main == BattleState.AUTOBATTLE_ON)
            return;

        var new_battle_state = BattleModel.isInViewerTeam(team_idx) ? BattleState.BATTLE_VIEWER_HIT : BattleState.BATTLE_ENEMY_HIT;
        // A hit by the same side as last time returns here, so repeated hits do not restart the
        // typewriter and pulse.
        if (battle_state_main == new_battle_state)
            return;
        battle_state_main = new_battle_state;

        setTextStateMain();
    }

    void setTextStateMain() {
        // A running typewriter or scale pulse is stopped and the scale reset first, so a new text
        // never starts at a leftover scale or is overwritten by an older text.
        stopCoroutineStateMain();

        // The tween only runs on an object active in the hierarchy with time running;
        // StartCoroutine fails on an inactive hierarchy, and a time scale at or near zero would
        // stall the tween, so the text is set at once instead.
        if (gameObject.activeInHierarchy && Time.timeScale > 0.1f) {
            state_main_coroutine = StartCoroutine(TweenUI.tweenTypewriter(tmStateMain, textStateMain, 0.001f, 0, tuneTextStateMain));
        } else {
            tmStateMain.text = textStateMain;
        }
    }

    string textStateMain {
        get {
            switch (battle_state_main) {
                case BattleState.AUTOBATTLE_ON:        return DialogsS.PANEL_BATTLE_AUTOBATTLE_ON;
                case BattleState.AUTOBATTLE_OFF:       return DialogsS.PANEL_BATTLE_AUTOBATTLE_OFF;
                case BattleState.BATTLE_VIEWER_HIT:    return DialogsS.PANEL_BATTLE_VIEWER_HIT;
                case BattleState.BATTLE_ENEMY_HIT:     return DialogsS.PANEL_BATTLE_ENEMY_HIT;
                default:                               return string.Empty;
            }
        }
    }

    /// <summary>
    /// Pulses the scale 1 to 1.4 and back after the typewriter ends; the handle, first the
    /// typewriter's and then the pulse's, is kept so the next text change can cancel it.
    /// </summary>
    void tuneTextStateMain() { state_main_coroutine = StartCoroutine(TweenUI.scaleOriginalToNewAndBack(tmStateMain.gameObject, 1f, 1.4f, 0.15f, 0.2f)); }

    public void stopCoroutineStateMain() {
        // Only the animation and scale are cleared; whatever text the mesh holds stays as it is.
        this.myStopCoroutine(ref state_main_coroutine);
        tmStateMain.transform.localScale = Vector3.one;
    }
    // ------------------------------------------ 1.

    // 2.--------------------------------------------
    public void setTextStateSub(bool selected_skill, bool enable, bool can_be_used_on_enemy = false) {
        // With no usable selected skill, this shows the round counter when a battle processor
        // exists and empty text otherwise; a selected, enabled skill picks the enemy or ally
        // state.
        if (!enable || !selected_skill)
            battle_state_sub = CurState.cur_battle_processor == null ? BattleState.SUB_EMPTY : BattleState.SUB_BATTLE_ROUND;
        else
            battle_state_sub = can_be_used_on_enemy ? BattleState.SUB_MAGIC_ENEMY : BattleState.SUB_MAGIC_ALLY;
        
        setTextStateSub();
    }

    void setTextStateSub() {
        switch (battle_state_sub) {
            case BattleState.SUB_EMPTY:
                tmStateSub.text = string.Empty;
                tmStateSub.color = Color.white;
                break;
            case BattleState.SUB_BATTLE_ROUND:
                // Without a battle processor this returns before touching the mesh, so the
                // previous sub text and color stay.
                if (CurState.cur_battle_processor == null) return;
                // The round is shown plus one and clamped to 1–40 to match the fixed total:
                // cur_round_num 0 shows 1/40, 39 shows 40/40, and 55 still shows 40/40.
                var cur_round_num = Mathf.Clamp(CurState.cur_battle_processor.cur_round_num + 1, 1, 40);
                tmStateSub.text = string.Format("{0} {1}/{2}", DialogsS.PANEL_BATTLE_BATTLE_ROUND, cur_round_num, 40);
                tmStateSub.color = Color.white;
                break;
            case BattleState.SUB_MAGIC_ENEMY:
                tmStateSub.text = Managers.battlePanel().skills.selectedSkillName;
                tmStateSub.color = UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ENEMY;
                break;
            case BattleState.SUB_MAGIC_ALLY:
                tmStateSub.text = Managers.battlePanel().skills.selectedSkillName;
                tmStateSub.color = UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ALLY;
                break;
        }
    }
    // ------------------------------------------ 2.

    public void showSplash(string title, string descr) {
        setActiveStateSplash(true);
        setActiveTextsStates(false);

        // Title and description type out at once in two coroutines kept in no field, so nothing
        // here cancels them.
        StartCoroutine(TweenUI.tweenTypewriter(tmSplashTitle, title, 0.03f));
        StartCoroutine(TweenUI.tweenTypewriter(tmSplashDescr, descr, 0.03f));

        splashCGUI.setGroupAlpha(0f, 0f, 0f);
        splashCGUI.setGroupAlpha(-1f, 0.3f, 0f);

        // After 1.8 seconds deinitSplash starts the closing alpha change, and 0.5 seconds later
        // hideSplash restores the lines, about 2.3 seconds in all.
        StartCoroutine(TweenUI.waitAndDo(1.8f, deinitSplash));
    }

    void deinitSplash() {
        splashCGUI.setGroupAlpha(0f, 0.5f, 0f);
        StartCoroutine(TweenUI.waitAndDo(0.5f, hideSplash));
    }

    void hideSplash() {
        setActiveStateSplash(false);
        setActiveTextsStates(true);
    }
} // end of BattlePanelUIState
