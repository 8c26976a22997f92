using System;
using UnityEngine;

/// <summary>
/// One message of the chat: its person, send time and text, redrawn on every change of the
/// message; a tap passes this element to the callback given to init.
/// </summary>
public class ChatMessageElementUI : MonoBehaviour, ChatMessagesGrid.IGridElement
{
    public delegate void OnChatMessageElementUIClicked(ChatMessageElementUI sender);

    const float HEIGHT = 60f;

    public ChatMessage message { get; private set; }

    [SerializeField]
    private tk2dTextMesh tm_nick_name;

    [SerializeField]
    private tk2dTextMesh tm_time;

    [SerializeField]
    private tk2dTextMesh tm_text;

    private OnChatMessageElementUIClicked on_element_clicked;

    void Awake()
    {
        gameObject.AddComponent<ButtonScript>().action_click += () => on_element_clicked(this);
    }

    public void init(ChatMessage message, OnChatMessageElementUIClicked on_element_clicked)
    {
        if (this.message != null)
            this.message.onChanges -= draw;
        this.message = message;
        this.on_element_clicked = on_element_clicked;
        message.onChanges += draw;
        draw(message);
    }

    /// <summary>
    /// The send time is in tenths of a second since 1970 (MyTime.curTime), shown as local hours and minutes.
    /// </summary>
    void draw(ChatMessage message)
    {
        tm_nick_name.text = message.targetPersonInfo.nickName;
        tm_time.text = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(message.sendTime / 10.0).ToLocalTime().ToString("HH:mm");
        tm_text.text = message.msgText;
    }

    public float height { get { return HEIGHT; } }

    public Vector3 position
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    public void despawn()
    {
        message.onChanges -= draw;
        message = null;
        this.myDespawnItem(gameObject);
    }
}
