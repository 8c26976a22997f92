/*
 * One row of the server-choice list. init fills the number, the name (the server id when it has no
 * name) and the first supported region, blanks the ping, level and status, and sets the status
 * from the server's state. setLevel, setPing, setNoOnline and setRecommended change the row
 * afterwards. Every status write goes through setStatus, which also decides whether the server can
 * be joined. A tap lights the row and reports the server id and that flag through onDown.
 */
using System;
using UnityEngine;

public class ChooseServerUI : MonoBehaviour
{
	private tk2dTextMesh tm_number;
	private tk2dTextMesh tm_name;
	private tk2dTextMesh tm_region;
	private tk2dTextMesh tm_type;
	private tk2dTextMesh tm_ping;
	private tk2dTextMesh tm_lvl;

	private GameObject go_glow_fon;
	private GameObject go_glow_border;
	private GameObject go_glow_recommended;

	//data
	private ServerInfo server_info;
	/// <summary>
	/// Copied from server_info in init; it is the id that onDown receives.
	/// </summary>
	private int server_id;

	/// <summary>
	/// Only setStatus writes this flag, so the last status shown decides it. It starts true, so a
	/// row whose status was never set counts as joinable.
	/// </summary>
	private bool can_connect = true;

	void Awake()
	{
		tm_number = transform.Find("TextNumber").GetComponent<tk2dTextMesh>();
		tm_name = transform.Find("TextName").GetComponent<tk2dTextMesh>();
		tm_region = transform.Find("TextRegion").GetComponent<tk2dTextMesh>();
		tm_type = transform.Find("TextType").GetComponent<tk2dTextMesh>();
		tm_ping = transform.Find("TextPing").GetComponent<tk2dTextMesh>();
		tm_lvl = transform.Find("TextLvl").GetComponent<tk2dTextMesh>();

		go_glow_fon = transform.Find("GlowFon").gameObject;
		go_glow_border = transform.Find("GlowBorder").gameObject;
		go_glow_recommended = transform.Find("GlowRecommended").gameObject;


		// The row's tk2dUIItem delivers the taps. Awake must run before init, because init writes
		// to the text meshes and glows found above.
		GetComponent<tk2dUIItem>().OnClick += OnClick;
	}

	public void init(ServerInfo server_info, int number)
	{
		this.server_info = server_info;

		// Clears the selection glow when the row is filled, so a reused row does not stay lit.
		this.showUnselected(false);

		server_id = server_info.server_id;

		tk2dTextMeshExpands.scaledOneLineText(tm_number, string.Format("{0}.", number));

		// A null or empty name falls back to the numeric server id.
		if (String.IsNullOrEmpty(server_info.server_name))
		{
			tk2dTextMeshExpands.scaledOneLineText(tm_name, server_info.server_id.ToString());
		}
		else
		{
			tk2dTextMeshExpands.scaledOneLineText(tm_name, server_info.server_name);
		}

		tk2dTextMeshExpands.scaledOneLineText(tm_region, server_info.firstSupportedRegion);

		tm_ping.text = string.Empty;
		tm_lvl.text = string.Empty;
		tm_type.text = string.Empty;

		// Runs after the other fields are blanked, so the status text and can_connect come only
		// from the server's current state.
		checkStatus();

		go_glow_recommended.SetActive(false);
	}


	private void checkStatus()
	{
		// A closed server stays joinable when hasLevel is true, and then shows the default status
		// (blank, white). Without it, the server shows as full and cannot be joined. An
		// overpopulated server is never joinable. Any other state gives the blank, joinable
		// default.
		switch (server_info.serverStatus)
		{
			case ServerInfo.ServerStatus.CLOSED:
				if(server_info.hasLevel())
				{
					setStatus();
				}
				else
				{
					setStatus(DialogsS.DLG_CHOOSE_SERVER_TYPE_FULL, TextGradient.RED, false);
				}
				break;
			case ServerInfo.ServerStatus.OVERPOPULATED:
				setStatus(DialogsS.DLG_CHOOSE_SERVER_TYPE_OVERPOPULATED, TextGradient.RED, false);

				break;

			default:
				setStatus();
				break;
		}
	}


	public void setLevel(int level)
	{
		// A positive level shows as the number, zero as "-", and a negative level as "?". For
		// example, 12 gives "12", 0 gives "-" and -1 gives "?".
		tk2dTextMeshExpands.scaledOneLineText(tm_lvl, level > 0 ? level.ToString() : level == 0 ? "-" : "?");
	}

	public void setPing(int time)
	{
		tm_ping.text = time.ToString();
	}

	public void setNoOnline()
	{
		// Marks the server as unreachable and sets can_connect to false.
		setStatus(DialogsS.DLG_CHOOSE_SERVER_TYPE_NOTWORK, TextGradient.RED, false);

	}

	public void showUnselected(bool show_glow)
	{
		go_glow_fon.SetActive(show_glow);
		go_glow_border.SetActive(show_glow);
	}

	public void setRecommended(bool active)
	{
		// Turning recommendation off calls setStatus() with its defaults, so can_connect becomes
		// true again and any earlier full or unreachable text is replaced. The order of these
		// calls therefore matters.
		if (active)
		{
			setStatus(DialogsS.DLG_CHOOSE_SERVER_TYPE_RECOMMENDED, TextGradient.GREEN, true);

			go_glow_recommended.SetActive(true);
		}
		else
		{
			setStatus();
			
			go_glow_recommended.SetActive(false);
		}
	}

	private void setStatus(string str_status = "", TextGradient text_gradient = TextGradient.WHITE, bool can_connect = true)
	{
		tk2dTextMeshExpands.scaledOneLineText(tm_type, str_status);
		// The gradient enum's integer value is used as the text mesh's gradient index.
		tm_type.textureGradient = (int)text_gradient;

		this.can_connect = can_connect;
	}

	public void showCannotEnter()
	{
		// Briefly scales the status text up and back through TweenUI to draw the eye to why the
		// server cannot be entered.
		StartCoroutine(TweenUI.scaleOriginalToNewAndBack(tm_type.gameObject, 1f, 1.1f, 0.1f, 0.1f, 0, 0, null));
	}

	private void OnClick()
	{
		showUnselected(true);

		// onDown is called without a null check, so a handler must be attached before the first
		// tap. It receives can_connect as set by the most recent status.
		onDown(server_id, can_connect);
	}

	public event Action<int, bool> onDown;
}
