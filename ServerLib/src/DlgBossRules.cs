/*
 * Shows the boss rules. The prize tier text is rebuilt each time the dialog is enabled, while the
 * title, the delay rule and the close label are set on a language change.
 */
using UnityEngine;

public class DlgBossRules : DlgBase {
	tk2dTextMesh tm_delay_rule;

	override protected void Awake() {
		tm_delay_rule = transform.Find("ContentDlg/ContentWinsCount/TextGetPrizeDescr").GetComponent<tk2dTextMesh>();
		base.Awake();
	}

	void OnEnable() {
		show();
	}

	void show() {
		txt_subtitle.text = BossDescrFactory.getPriceDescr();
	}

	protected override void onChangeLanguage() {
		setTitle(DialogsS.DLG_BOSS_RULES_TITLE);
        tk2dTextMeshExpands.textWith2Colors(tm_delay_rule, DialogsS.DLG_BOSS_RULES_DELAY,
                                 TextGradient.RED, TimeStringFormatFactory.timeFromDeciseconds(36000));
		btn_close.setName(BaseS.CLOSE);
	}
}
