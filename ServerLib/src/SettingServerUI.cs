/*
 * Shows the current server's name in two colours each time the panel is enabled, and starts the
 * server list request when the select button is clicked. The button caption follows language
 * changes until the object is destroyed.
 */
using UnityEngine;

public class SettingServerUI : MonoBehaviour {
    ButtonScript bs_select_server;
    tk2dTextMesh tm_server_name;

	void Awake () {
        bs_select_server = transform.Find("SelectServer").GetComponent<ButtonScript>();
        bs_select_server.action_click += onClickSelectServer;

        tm_server_name = transform.Find("ServerName").GetComponent<tk2dTextMesh>();

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
	}

    void OnEnable() {
        tk2dTextMeshExpands.textWith2Colors(tm_server_name, SettingsS.DLG_CHOOSE_SERVER_S_NAME, TextGradient.YELLOW, ServerConnector.currentServerInfo.server_name);
    }

    void OnDestroy() {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    void onChangeLanguage() {
        bs_select_server.setName(SettingsS.DLG_CHOOSE_SERVER_BTN_NAME);
    }

    void onClickSelectServer() {
        ServerChooser.getServerInfos();
    }
}
