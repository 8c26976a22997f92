/*
 * Chat channel list entry that shows the channel name, colored by channel type, and a new-messages
 * marker. It reports clicks on itself through the callback given to init.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ChatChannelElementUI : MonoBehaviour {

    public delegate void OnChatChannelElementUIClicked(ChatChannelElementUI sender);

    public IChatChannel channel { get; private set; }

    [SerializeField]
    private tk2dTextMesh tm_channel_name;

    [SerializeField]
    private GameObject go_new_messages_object;

    private ButtonScript button_script;

    private OnChatChannelElementUIClicked on_element_clicked;

    void Awake() {
        // The button is added at runtime; its RequireComponent makes Unity add a tk2dUIItem if
        // none exists. Clicks before init reach no callback.
        this.button_script = this.gameObject.AddComponent<ButtonScript>();
        this.button_script.action_click += this.onButtonClicked;
    }

    private void onButtonClicked() {
        if (this.on_element_clicked != null)
            this.on_element_clicked(this);
    }

    public void init(IChatChannel channel, OnChatChannelElementUIClicked on_element_clicked) {
        this.channel = channel;
        this.on_element_clicked = on_element_clicked;

        this.tm_channel_name.text = channel.channelName;
        Color nonprivate_color = Color.cyan;
        Color private_color = Color.white;
        // A channel of any other type keeps whatever color the mesh already had.
        if (channel is ChatChannel)
        {
            this.tm_channel_name.color = nonprivate_color;
        }
        else if(channel is PrivateChannel)
        {
            this.tm_channel_name.color = private_color;
        }
        

        this.go_new_messages_object.SetActive(channel.hasNewMessages);
    }

    private IEnumerator OnDespawn() {
        yield return null;
    }
}
