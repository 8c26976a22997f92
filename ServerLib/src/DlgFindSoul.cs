/*
 * Dialog that takes a barrack item id and passes it to both the map pointer list and the avatar
 * view found among its children; its title follows language changes.
 */
using UnityEngine;

public class DlgFindSoul : DlgBase {
    MapPointerListUI map_pointer_list;
    SoulAvaUI soul_ava_ui;

    protected override void Awake() {
        map_pointer_list = GetComponentInChildren<MapPointerListUI>(true);
        soul_ava_ui = GetComponentInChildren<SoulAvaUI>(true);
        base.Awake();
    }

    public void init(BarrackItemId barrack_item_id) {
        map_pointer_list.addBarrackItemId(barrack_item_id);
        soul_ava_ui.initAva(barrack_item_id);
    }

    protected override void onChangeLanguage() {
        setTitle(DialogsS.DLG_FIND_SOUL_TITLE);
    }
}
