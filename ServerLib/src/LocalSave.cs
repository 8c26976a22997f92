/*
 * Keeps the game's settings and identity values in Unity PlayerPrefs, each behind a static
 * property that reads or writes one key directly with no caching. checkSave compares a stored
 * version number with SAVE_VERSION_ID. On any mismatch, including a first run where the key is
 * missing and GetInt returns 0, it wipes every PlayerPrefs key, writes each property's standard
 * value and flushes to disk. The setters do not flush on their own, so later writes persist only
 * through forceSave or Unity's own save on a normal quit. Enums are stored as ints, the 64-bit id
 * and the date as strings, and the boolean as 0 or 1.
 */
using UnityEngine;
using System;
using System.Globalization;

public class LocalSave : MonoBehaviour
{
    /// <summary>
    /// Raising this number makes the next checkSave discard every saved key, not just the ones
    /// listed here, and start again from the standard values.
    /// </summary>
    private static int SAVE_VERSION_ID = 10;
    private static string SAVE_VERSION_ID_NAME = "SaveVersionId";
    /// <summary>
    /// Reads 0 when the key has never been written, which is what makes a fresh install fail the
    /// version check in checkSave.
    /// </summary>
    public static int save_version_id
    {
        get
        {
            return PlayerPrefs.GetInt(SAVE_VERSION_ID_NAME);
        }

        set
        {
            PlayerPrefs.SetInt(SAVE_VERSION_ID_NAME, value);
        }
    }
	/// <summary>
	/// Call this before reading the other properties. Until it has run once, a missing key reads as
	/// 0, 0f or an empty string rather than as its standard value, e.g. battle_speed reads 0f
	/// instead of 1.5f.
	/// </summary>
	public static void checkSave() {
        if (save_version_id != SAVE_VERSION_ID) {
            // DeleteAll clears every PlayerPrefs key of the app, including keys written by other
            // code, so anything stored outside this class is also lost on a version change.
            PlayerPrefs.DeleteAll();
            // The version is written right after the wipe so the next call finds a match and
            // leaves the data alone.
            save_version_id = SAVE_VERSION_ID;
            language = STANDARD_LANGUAGE;
            timeOfNextDay = STANDARD_TIME;
            battle_speed = STANDARD_BATTLE_SPEED;
            shake_battle_camera = STANDARD_SHAKE_BATTLE_CAMERA;
            blur_battle_camera = STANDARD_BLUR_BATTLE_CAMERA;
            brigade_icon_sign = STANDARD_BRIGADE_ICON_SIGN;
            brigade_fire = STANDARD_BRIGADE_FIRE;
            qualityMode = STANDARD_QUALITY_MODE;
            qualityBundle = STANDARD_QUALITY_BUNDLE;
            qualityFPS = STANDARD_QUALITY_FPS;
            audio_mute = STANDARD_VALUE_MUTE;
            audio_volume = STANDARD_VALUE_VOLUME;
            audio_music = STANDARD_VALUE_MUSIC;
            audio_fx = STANDARD_VALUE_FX;
            originalViewerId = STANDARD_ORIGINAL_VIEWER_ID;
            shiftViewerId = STANDARD_SHIFT_VIEWER_ID;
            wasSocialAuthenticated = SOCIAL_WAS_NOT_AUTHENTICATED_BOOL;
            advertisingId = ADVERTISING_ID_EMPTY;
            in_command_to_disconnect = STANDARD_IN_TO_DISCONNECT;
            out_command_to_disconnect = STANDARD_OUT_TO_DISCONNECT;
            server_id = STANDARD_SERVER_ID;
            notificationsMode = STANDARD_NOTIFICATIONS_MODE;
            planned_notifications = STANDARD_PLANNED_NOTIFICATIONS;
            // Flushed here so the reset survives even if the app is killed before Unity saves on
            // quit.
            forceSave();
        }
    }
    /// <summary>
    /// PlayerPrefs.Save writes all pending changes to disk; the setters alone only change the
    /// in-memory copy.
    /// </summary>
    public static void forceSave()
    {
        PlayerPrefs.Save();
    }

    //////////////////////////////////////////////////////////////
    /// LANGUAGE
    //////////////////////////////////////////////////////////////
    private static LanguageCode STANDARD_LANGUAGE = LanguageCode.N;

    /// <summary>
    /// The enum passes through a byte in both directions, so only its low 8 bits survive a round
    /// trip, and a missing key reads back as the enum value 0.
    /// </summary>
    private static string LANGUAGE_NAME = "Language";
    public static LanguageCode language
    {
        get
        {
            return (LanguageCode)(byte)PlayerPrefs.GetInt(LANGUAGE_NAME);
        }

        set
        {
            PlayerPrefs.SetInt(LANGUAGE_NAME, (byte)value);
        }
    }

    //////////////////////////////////////////////////////////////
    /// ZONA
    //////////////////////////////////////////////////////////////
    private static DateTime STANDARD_TIME = MyTime.timeOfNextDay();

    /// <summary>
    /// STANDARD_TIME is computed by MyTime.timeOfNextDay when the class's static fields are
    /// initialized. checkSave therefore writes the value from that moment, not from the time of the
    /// call.
    /// </summary>
    private static string TIME_OF_NEXT_DAY = "TimeOfNextDay";
    public static DateTime timeOfNextDay
    {
        get
        {
            DateTime val_time = new DateTime();
            // On a missing or unparsable string, TryParse leaves val_time as default(DateTime),
            // i.e. DateTime.MinValue, and the getter returns that without any error.
            DateTime.TryParse(PlayerPrefs.GetString(TIME_OF_NEXT_DAY), CultureInfo.InvariantCulture, DateTimeStyles.None, out val_time);
            return val_time;
        }

        set
        {
            // Written and read in the invariant culture, so a change of the device culture between
            // the write and the read changes nothing.
            PlayerPrefs.SetString(TIME_OF_NEXT_DAY, value.ToString(CultureInfo.InvariantCulture));
        }
    }

    //////////////////////////////////////////////////////////////
    /// SPEED
    //////////////////////////////////////////////////////////////
    private static float STANDARD_BATTLE_SPEED = 1.5f;

    private static string BATTLE_SPEED_NAME = "BattleSpeed";
    public static float battle_speed
    {
        get
        {
            return PlayerPrefs.GetFloat(BATTLE_SPEED_NAME);
        }

        set
        {
            PlayerPrefs.SetFloat(BATTLE_SPEED_NAME, value);
        }
    }

    //////////////////////////////////////////////////////////////
    /// SHAKE_BATTLE_CAMERA
    //////////////////////////////////////////////////////////////
    private static int STANDARD_SHAKE_BATTLE_CAMERA = 1;

    private static string SHAKE_BATTLE_CAMERA_NAME = "ShakeBattleCamera";
    /// <summary>
    /// Stored as a plain int. checkSave writes 1, and nothing in this class limits the value to 0
    /// or 1; the same holds for the other int toggles below.
    /// </summary>
    public static int shake_battle_camera
    {
        get
        {
            return PlayerPrefs.GetInt(SHAKE_BATTLE_CAMERA_NAME);
        }

        set
        {
            PlayerPrefs.SetInt(SHAKE_BATTLE_CAMERA_NAME, value);
        }
    }

    //////////////////////////////////////////////////////////////
    /// BLUR_BATTLE_CAMERA
    //////////////////////////////////////////////////////////////
    private static int STANDARD_BLUR_BATTLE_CAMERA = 1;

    private static string BLUR_BATTLE_CAMERA_NAME = "BlurBattleCamera";
    public static int blur_battle_camera
    {
        get
        {
            return PlayerPrefs.GetInt(BLUR_BATTLE_CAMERA_NAME);
        }

        set
        {
            PlayerPrefs.SetInt(BLUR_BATTLE_CAMERA_NAME, value);
        }
    }

    //////////////////////////////////////////////////////////////
    /// BRIGADE ICON SIGN
    //////////////////////////////////////////////////////////////
    private static int STANDARD_BRIGADE_ICON_SIGN = 1;

    private static string BRIGADE_ICON_SIGN_NAME = "BrigadeIconSign";
    public static int brigade_icon_sign
    {
        get
        {
            return PlayerPrefs.GetInt(BRIGADE_ICON_SIGN_NAME);
        }

        set
        {
            PlayerPrefs.SetInt(BRIGADE_ICON_SIGN_NAME, value);
        }
    }

    //////////////////////////////////////////////////////////////
    /// BRIGADE FIRE
    //////////////////////////////////////////////////////////////
    private static int STANDARD_BRIGADE_FIRE = 1;

    private static string BRIGADE_FIRE_NAME = "BrigadeFire";
    public static int brigade_fire
    {
        get
        {
            return PlayerPrefs.GetInt(BRIGADE_FIRE_NAME);
        }

        set
        {
            PlayerPrefs.SetInt(BRIGADE_FIRE_NAME, value);
        }
    }

    //////////////////////////////////////////////////////////////
    /// QUALITY
    //////////////////////////////////////////////////////////////
    private static GraphicsQualityMode STANDARD_QUALITY_MODE = GraphicsQualityMode.HIGH;

    /// <summary>
    /// Changing any key string makes the value saved under the old name unreadable, and the getter
    /// falls back to its missing-key default.
    /// </summary>
    private static string QUALITY_MODE_NAME = "qualityMode";
    public static GraphicsQualityMode qualityMode
    {
        get
        {
            return (GraphicsQualityMode)(byte)PlayerPrefs.GetInt(QUALITY_MODE_NAME);
        }

        set
        {
            PlayerPrefs.SetInt(QUALITY_MODE_NAME, (byte)value);
        }
    }

    private static UrlRouter.StandardQualityId STANDARD_QUALITY_BUNDLE = UrlRouter.StandardQualityId.HD;

    private static string QUALITY_BUNDLE_NAME = "qualityBundle";
    /// <summary>
    /// This uses the same byte round trip as language: the getter keeps only the low 8 bits of the
    /// stored int before casting to UrlRouter.StandardQualityId.
    /// </summary>
    public static UrlRouter.StandardQualityId qualityBundle
    {
        get
        {
            return (UrlRouter.StandardQualityId)(byte)PlayerPrefs.GetInt(QUALITY_BUNDLE_NAME);
        }

        set
        {
            PlayerPrefs.SetInt(QUALITY_BUNDLE_NAME, (byte)value);
        }
    }

    private static int STANDARD_QUALITY_FPS = 1;

    private static string QUALITY_FPS_NAME = "qualityFPS";
    public static int qualityFPS
    {
        get
        {
            return PlayerPrefs.GetInt(QUALITY_FPS_NAME);
        }

        set
        {
            PlayerPrefs.SetInt(QUALITY_FPS_NAME, value);
        }
    }

    //////////////////////////////////////////////////////////////
    /// AUDIO
    //////////////////////////////////////////////////////////////
    private static int STANDARD_VALUE_MUTE = 1;

    private static string VALUE_MUTE_NAME = "AudioMute";
    public static int audio_mute
    {
        get
        {
            return PlayerPrefs.GetInt(VALUE_MUTE_NAME);
        }

        set
        {
            PlayerPrefs.SetInt(VALUE_MUTE_NAME, value);
        }
    }

    /// <summary>
    /// Unlike the other standard values, this one and the next two are public, so other code can
    /// read the defaults the audio levels are reset to.
    /// </summary>
    public static float STANDARD_VALUE_VOLUME = 0.5f;

    private static string VALUE_VOLUME_NAME = "ValueVolume";
    public static float audio_volume
    {
        get
        {
            return PlayerPrefs.GetFloat(VALUE_VOLUME_NAME);
        }

        set
        {
            PlayerPrefs.SetFloat(VALUE_VOLUME_NAME, value);
        }
    }

    public static float STANDARD_VALUE_MUSIC = 0.5f;

    private static string VALUE_MUSIC_NAME = "ValueMusic";
    public static float audio_music
    {
        get
        {
            return PlayerPrefs.GetFloat(VALUE_MUSIC_NAME);
        }

        set
        {
            PlayerPrefs.SetFloat(VALUE_MUSIC_NAME, value);
        }
    }

    public static float STANDARD_VALUE_FX = 0.5f;

    private static string VALUE_FX_NAME = "ValueFx";
    public static float audio_fx
    {
        get
        {
            return PlayerPrefs.GetFloat(VALUE_FX_NAME);
        }

        set
        {
            PlayerPrefs.SetFloat(VALUE_FX_NAME, value);
        }
    }


    //////////////////////////////////////////////////////////////
    /// VIEWER_ID
    //////////////////////////////////////////////////////////////
    private static ulong STANDARD_ORIGINAL_VIEWER_ID = 1500ul;

    /// <summary>
    /// PlayerPrefs has no 64-bit integer type, so the ulong is kept as its decimal string; e.g. the
    /// standard 1500 is written as "1500".
    /// </summary>
    private static string VALUE_STANDARD_VIEWER_ID = "OriginalViewerId";
    public static ulong originalViewerId
    {
        get
        {
            ulong viewerId = 0L;
            // A missing key, an empty string or text that is not a ulong makes TryParse set
            // viewerId to 0, so the getter returns 0 rather than throwing.
            ulong.TryParse(PlayerPrefs.GetString(VALUE_STANDARD_VIEWER_ID), out viewerId);

            return viewerId;
        }

        set
        {
            PlayerPrefs.SetString(VALUE_STANDARD_VIEWER_ID, value.ToString());
        }
    }

    private static int STANDARD_SHIFT_VIEWER_ID = 0;

    private static string VALUE_SHIFT_VIEWER_ID = "ShiftlViewerId";
    public static int shiftViewerId
    {
        get
        {
            return PlayerPrefs.GetInt(VALUE_SHIFT_VIEWER_ID);
        }

        set
        {
            PlayerPrefs.SetInt(VALUE_SHIFT_VIEWER_ID, value);
        }
    }

    /// <summary>
    /// Derived on every read from the two stored parts through CommonFuncs.ulongPlusInt. It has no
    /// key of its own and no setter, so changing it means changing originalViewerId or
    /// shiftViewerId.
    /// </summary>
    public static ulong viewerId
    {
        get
        {
            return CommonFuncs.ulongPlusInt(originalViewerId, shiftViewerId);
        }
    }

    //////////////////////////////////////////////////////////////
    /// WAS_SOCIAL_AUTHENTICATED
    //////////////////////////////////////////////////////////////
    private static int SOCIAL_WAS_NOT_AUTHENTICATED = 0;
    private static int SOCIAL_WAS_AUTHENTICATED = 1;

    private static bool SOCIAL_WAS_NOT_AUTHENTICATED_BOOL = false;

    private static string WAS_SOCIAL_AUTHENTICATED_NAME = "WasSocialAuthenticated";
    public static bool wasSocialAuthenticated
    {
        get
        {
            // Any stored value other than 0 reads as true, while the setter only ever writes 0 or
            // 1.
            return PlayerPrefs.GetInt(WAS_SOCIAL_AUTHENTICATED_NAME) !=
                SOCIAL_WAS_NOT_AUTHENTICATED;
        }

        set
        {
            PlayerPrefs.SetInt(WAS_SOCIAL_AUTHENTICATED_NAME, value ? SOCIAL_WAS_AUTHENTICATED :
                                                                      SOCIAL_WAS_NOT_AUTHENTICATED);
        }
    }

    //////////////////////////////////////////////////////////////
    ///DEVICE ID
    //////////////////////////////////////////////////////////////

    private static string ADVERTISING_ID_EMPTY = String.Empty;

    /// <summary>
    /// The key holds the advertising id string itself. GetString returns an empty string for a
    /// missing key, which equals the standard value written by checkSave.
    /// </summary>
    private static string WAS_ADVERTISING_ID_GOT_ONCE = "WasAdvertisingIdGotOnce";
    public static string advertisingId
    {
        get
        {
            return PlayerPrefs.GetString(WAS_ADVERTISING_ID_GOT_ONCE);
        }

        set
        {
            PlayerPrefs.SetString(WAS_ADVERTISING_ID_GOT_ONCE, value);
        }
    }

////////////////////////////////////////////////////////////////
/// COMMANDS_TO_DISCONNECT
////////////////////////////////////////////////////////////////
    private static int STANDARD_IN_TO_DISCONNECT = 1;

    private static string IN_TO_DISCONNECT = "inCommandToDisconnect";
    public static int in_command_to_disconnect
    {
        get
        {
            return PlayerPrefs.GetInt(IN_TO_DISCONNECT);
        }

        set
        {
            PlayerPrefs.SetInt(IN_TO_DISCONNECT, value);
        }
    }

    private static int STANDARD_OUT_TO_DISCONNECT = 1;

    private static string OUT_TO_DISCONNECT = "outCommandToDisconnect";
    public static int out_command_to_disconnect
    {
        get
        {
            return PlayerPrefs.GetInt(OUT_TO_DISCONNECT);
        }

        set
        {
            PlayerPrefs.SetInt(OUT_TO_DISCONNECT, value);
        }
    }
    ////////////////////////////////////////////////////////////////
    /// SERVER_ID
    ////////////////////////////////////////////////////////////////
    private static int STANDARD_SERVER_ID = 0;

    private static string SERVER_ID = "serverId";
    /// <summary>
    /// A missing key and the standard value are both 0, so reading cannot tell them apart.
    /// </summary>
    public static int server_id
    {
        get
        {
            return PlayerPrefs.GetInt(SERVER_ID);
        }

        set
        {
            PlayerPrefs.SetInt(SERVER_ID, value);
        }
    }
	////////////////////////////////////////////////////////////////
	/// NOTIFICATIONS
	////////////////////////////////////////////////////////////////
	private static HOGNotifications.NotificationsMode STANDARD_NOTIFICATIONS_MODE = HOGNotifications.NotificationsMode.ONE_TIME;
	private static string NOTIFICATIONS_MODE = "notificationsMode";
	public static HOGNotifications.NotificationsMode notificationsMode
	{
		get
		{
			// Unlike the byte-cast enums above, this one is cast straight from the int, so the
			// full stored value is kept.
			return (HOGNotifications.NotificationsMode)PlayerPrefs.GetInt(NOTIFICATIONS_MODE);
		}
		
		set
		{
			PlayerPrefs.SetInt(NOTIFICATIONS_MODE, (int)value);
		}
	}

    private static string STANDARD_PLANNED_NOTIFICATIONS = string.Empty;

    private static string PLANNED_NOTIFICATIONS = "plannedNotifications";
    /// <summary>
    /// Stored as one opaque string; this class neither parses nor checks its contents.
    /// </summary>
    public static string planned_notifications
    {
        get
        {
            return PlayerPrefs.GetString(PLANNED_NOTIFICATIONS);
        }

        set
        {
            PlayerPrefs.SetString(PLANNED_NOTIFICATIONS, value);
        }
    }
}
