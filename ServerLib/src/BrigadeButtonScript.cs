/*
 * Brigade selection button that sets its background color by selection. It shows a sign icon only
 * when it is unselected and UnitsModel reports that reserve units of its kind, melee or not, can
 * be improved. The icon is rechecked on enable, on selection change and on the skill-points event.
 */
using UnityEngine;

public class BrigadeButtonScript : ButtonScript {
    SignIconUI sign_icon;
    tk2dSlicedSprite fon;
    bool is_active;
    bool is_melee;

    #region unity mono method
    protected override void Awake() {
        base.Awake();
        fon = GetComponent<tk2dSlicedSprite>();
        sign_icon = GetComponentInChildren<SignIconUI>();

        SkyViewEventManager.onChangeSkillPointsFromZero += onChangeSkillPointsFromZero;
    }

    void OnEnable() { checkSignIcon(); }
    #endregion unity mono method

    /// <summary>
    /// Only stores the flag; nothing is rechecked until setActive, OnEnable or the skill-point
    /// event, so set this first.
    /// </summary>
    public void setMelee(bool is_melee) { this.is_melee = is_melee; }

    public void setActive(bool is_active) { // active - selected
        this.is_active = is_active;

        var stdr_clr_hex = "2E5B88FF"; var act_clr_hex = "6193F5FF";
        var stdr_clr = CommonFuncsView.hexToColor(stdr_clr_hex); var act_clr = CommonFuncsView.hexToColor(act_clr_hex);
        fon.color = is_active ? act_clr : stdr_clr;
        checkSignIcon();
    }

    void checkSignIcon() { sign_icon.initSignIcon(is_active ? false : UnitsModel.canImproveReserveUnits(is_melee)); }

    void onChangeSkillPointsFromZero() { checkSignIcon(); }
}
