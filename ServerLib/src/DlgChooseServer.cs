/*
 * Server picker. init sorts the given servers by id, highest first, spawns one row for each and
 * asks every server for its level. Each level reply goes through ClientEventManagerBase.invoke to
 * update the row's level and ping and to re-pick the recommended server, which stays selected
 * until the player taps a row. OK connects to the chosen server when that row allows it, the
 * cancel button refetches the server list behind a ten-second cooldown shown as a countdown, and
 * close reconnects to the current server. Enabling and disabling toggle
 * ServerConnector.system_called_disconnect, and disabling also unsubscribes and despawns all rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DlgChooseServer : DlgBase
{
    private tk2dTextMesh tm_head_name;
    private tk2dTextMesh tm_head_region;
    private tk2dTextMesh tm_head_ping;
    private tk2dTextMesh tm_head_lvl;

    private tk2dUIScrollableArea scroll;
    private GridLayout gl_cs;
    private ChooseServerUI[] cs_uis;
    private ChooseServerUI selected_cs_ui;
    private ChooseServerUI recommended_cs_ui;
    private ServerInfo[] obtained_server_infos;

    /// <summary>
    /// Whether the selected row allows connecting. It is set from the row on tap and forced to true
    /// when the recommended server is auto-selected.
    /// </summary>
    private bool can_connect;
    private bool is_refresh_available = true;
    /// <summary>
    /// -1 means no server has been chosen; isAnyServerChosen checks for it.
    /// </summary>
    private int chosen_server_id = -1;
    private bool is_chosen_by_player;

    /// <summary>
    /// The Time.time value at which refresh becomes available again.
    /// </summary>
    private float time_refresh_available;

    protected override void Awake()
    {
        tm_head_name = transform.Find("ContentDlg/Content/Head/TextName").GetComponent<tk2dTextMesh>();
        tm_head_region = transform.Find("ContentDlg/Content/Head/TextRegion").GetComponent<tk2dTextMesh>();
        tm_head_ping = transform.Find("ContentDlg/Content/Head/TextPing").GetComponent<tk2dTextMesh>();
        tm_head_lvl = transform.Find("ContentDlg/Content/Head/TextLvl").GetComponent<tk2dTextMesh>();

        scroll = transform.Find("ContentDlg/Content/ScrollContent").GetComponent<tk2dUIScrollableArea>();
        gl_cs = scroll.contentContainer.GetComponent<GridLayout>();

        btn_ok.action_click += onClickBtnOk;
        btn_cancel.action_click += onClickBtnCancel;
        btn_close.action_click += onCloseDlg;

        base.Awake();
    }

    private void OnEnable()
    {
        ServerConnector.system_called_disconnect = true;
    }

    private void OnDisable()
    {
        // Removes the handlers that init added before the rows are handed to despawnItems, since
        // init adds a fresh handler to each spawned row.
        Array.ForEach<ChooseServerUI>(cs_uis, cs_ui => cs_ui.onDown -= onDownCsUI);
        despawnItems(gl_cs);
        btn_ok.setInteractive(false);
        ServerConnector.system_called_disconnect = false;
    }

    public void init(List<ServerInfo> obtained_server_infos_list)
    {
        Dbg.logFormat("DlgChooseServer.init( List<ServerInfo> )");

        btn_cancel.setInteractive(is_refresh_available);
        btn_close.gameObject.SetActive(ServerChooser.hasCurServer);
        is_chosen_by_player = false;

        // Sorts a copy, so the caller's list keeps its order; ids 3, 7, 5 become 7, 5, 3.
        obtained_server_infos = obtained_server_infos_list.ToArray();
        Array.Sort<ServerInfo>(obtained_server_infos, (cur, next) => next.server_id.CompareTo(cur.server_id));

        cs_uis = new ChooseServerUI[obtained_server_infos.Length];

        for (int i = 0; i < obtained_server_infos.Length; ++i)
        {
            ServerInfo server_info = obtained_server_infos[i];
            ChooseServerUI cs_ui = spawnItem(ItemsUIIds.CHOOSE_SERVER, gl_cs.transform).GetComponent<ChooseServerUI>();
            cs_ui.onDown += onDownCsUI;
            // Rows are numbered down from the count: three servers get 3, 2, 1 in sorted order.
            cs_ui.init(server_info, obtained_server_infos.Length - i);
            cs_uis[i] = cs_ui;
            // server_info and cs_ui are declared inside the loop, so each handler updates its own
            // row.
            server_info.onLevelAquired += delegate
            {
                Action act = delegate
                {
                    cs_ui.setLevel(server_info.level);
                    cs_ui.setPing(server_info.ping_time);
                    
                    // Each level reply re-picks the recommended server; the selection follows it
                    // until the player picks a row.
                    updateLastRecommended();
                    setSelectedServerInfoItemUI(true, server_info.server_id);
                };
                ClientEventManagerBase.invoke(act);
            };

            server_info.requestLevel();

            if (!server_info.is_connected)
                cs_ui.setNoOnline();
        }

        gl_cs.updatePosAndContentLength(scroll);
    }

    /// <summary>
    /// A tap marks the choice as the player's, which stops auto-selection; tapping the already
    /// selected row changes nothing else.
    /// </summary>
    private void onDownCsUI(int server_id, bool can_connect)
    {
        ChooseServerUI cs_ui = getChooseServerUIByServerId((ushort)server_id);
        is_chosen_by_player = true;
        if (cs_ui == selected_cs_ui) return;

        this.can_connect = can_connect;
        setNewSelectedInfoServerItemUI(cs_ui, server_id);
    }

    /// <summary>
    /// Acts only when is_last is true; the caller in init always passes true.
    /// </summary>
    private void setSelectedServerInfoItemUI(bool is_last, ushort server_id)
    {
        if (!is_last) return;

        updateLastRecommended();
    }

    /// <summary>
    /// Moves the recommended mark to the server ServerChooser reports, and also selects it unless
    /// the player has already chosen. Returns early when there is no recommendation or no row for
    /// it.
    /// </summary>
    private void updateLastRecommended()
    {
        ServerInfo recommended_si = ServerChooser.getRecommendedServerInfo();
        if (recommended_si == null) return;

        ChooseServerUI csui = getChooseServerUIByServerId(recommended_si.server_id);
        if (csui == null) return;

        if (!is_chosen_by_player)
        {
            setNewSelectedInfoServerItemUI(csui, recommended_si.server_id);
            can_connect = true;
        }

        if (recommended_cs_ui != null)
            recommended_cs_ui.setRecommended(false);
        recommended_cs_ui = csui;
        recommended_cs_ui.setRecommended(true);
    }
    
    /// <summary>
    /// Moves the highlight from the previous row to cs_ui and enables OK, now that a server is
    /// chosen.
    /// </summary>
    private void setNewSelectedInfoServerItemUI(ChooseServerUI cs_ui, int server_id)
    {
        if (selected_cs_ui != null)
            selected_cs_ui.showUnselected(false);
        selected_cs_ui = cs_ui;
        selected_cs_ui.showUnselected(true);
        chosen_server_id = server_id;
        btn_ok.setInteractive(true);
    }

    private int getIndexByServerId(ushort server_id)
    {
        ServerInfo si = Array.Find(obtained_server_infos, server_info => server_info.server_id == server_id);
        // If no server matches, Find returns null and IndexOf gives -1.
        return Array.IndexOf(obtained_server_infos, si);
    }

    /// <summary>
    /// Returns the row at the same index as the server's info, or null for an unknown id.
    /// </summary>
    private ChooseServerUI getChooseServerUIByServerId(ushort server_id)
    {
        int si_index = getIndexByServerId(server_id);
        if (si_index == -1)
            return null;
        return cs_uis[si_index];
    }

    private void onClickBtnOk()
    {
        if (!isAnyServerChosen()) return;

        // A row that cannot be entered shows its own message, and the dialog stays open.
        if (!can_connect)
        {
            selected_cs_ui.showCannotEnter();
            return;
        }

        ServerChooser.connectToSelectedServer(chosen_server_id);
        base.closeDlg();
    }

    private void onClickBtnCancel()
    {
        // Starts a ten-second cooldown, during which Update shows the remaining seconds on the
        // button.
        time_refresh_available = Time.time + 10;

        updateRefreshAbility(false);
        ServerChooser.getServerInfos();
    }

    private void Update()
    {
        if (is_refresh_available)
            return;

        // Remaining time is truncated to whole seconds: a refresh time of 25.0 with Time.time at
        // 17.4 shows 7.
        if (time_refresh_available > Time.time)
            btn_cancel.setName(((int) (time_refresh_available - Time.time)).ToString());
        else
        {
            btn_cancel.setName(DialogsS.DLG_CHOOSE_SERVER_BTN_NAME2);
            updateRefreshAbility(true);
        }
    }

    private void updateRefreshAbility(bool is_available)
    {
        is_refresh_available = is_available;
        btn_cancel.setInteractive(is_refresh_available);
    }

    private bool isAnyServerChosen()
    {
        return chosen_server_id != -1;
    }

    /// <summary>
    /// Close returns to the current server before closing the dialog.
    /// </summary>
    private void onCloseDlg()
    {
        ServerChooser.connectToCurServer();
        closeDlg();
    }

    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_CHOOSE_SERVER_TITLE);

        tm_head_name.text = DialogsS.DLG_CHOOSE_SERVER_NAME;
        tm_head_region.text = DialogsS.DLG_CHOOSE_SERVER_REGION;
        tm_head_ping.text = DialogsS.DLG_CHOOSE_SERVER_PING;
        tm_head_lvl.text = DialogsS.DLG_CHOOSE_SERVER_LEVEL;

        btn_ok.setName(DialogsS.DLG_CHOOSE_SERVER_BTN_NAME);
        btn_cancel.setName(DialogsS.DLG_CHOOSE_SERVER_BTN_NAME2);
    }
}
