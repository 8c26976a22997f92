/// <summary>
/// Says what is missing: gold and crystals, or a VIP level.
/// </summary>
public class DlgNeedMoney : DlgBase
{
    public enum VipDlgId { DEFAULT, SKILL_POINTS }

    public void initNeedMoney(int gold, int crystals, bool is_for_gold)
    {
        setTitle(DialogsS.DLG_NEED_MONEY_TITLE);
        setSubtitle(string.Format(DialogsS.DLG_NEED_MONEY_TEXT, gold, crystals));
    }

    public void initNeedVip(byte vip_level, string subtitle, VipDlgId vip_dlg_id)
    {
        setTitle(string.Format(DialogsS.DLG_NEED_VIP_TITLE, vip_level));
        setSubtitle(subtitle);
    }
}
