/*
 * Chat person list entry that shows the nickname in a color set by privacy and ownership. It
 * reports clicks on itself through the callback given to init, using a ButtonScript added at
 * Awake.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ChatMentionedPersonElementUI : MonoBehaviour {

    public delegate void OnChatMentionedPersonElementUIClicked(ChatMentionedPersonElementUI sender);

    public ChatPersonInfo person_info { get; private set; }

    [SerializeField]
    private tk2dTextMesh tm_person_name;

    [SerializeField]
    private GameObject go_non_private_obj;

    private ButtonScript button_script;

    private OnChatMentionedPersonElementUIClicked on_element_clicked;

    void Awake() {
        this.button_script = this.gameObject.AddComponent<ButtonScript>();
        this.button_script.action_click += this.onButtonClicked;
    }

    private void onButtonClicked() {
        if (this.on_element_clicked != null)
            this.on_element_clicked(this);
    }

    public void init(ChatPersonInfo person_info, OnChatMentionedPersonElementUIClicked on_element_clicked, bool for_private = false) {
        this.person_info = person_info;
        this.on_element_clicked = on_element_clicked;

        tm_person_name.text = person_info.nickName;
        Color me_color = Color.cyan;
        Color other_color = Color.white;
        Color hidden_color = Color.magenta;
        // for_private takes precedence over isMe, so a private entry is magenta even for the local
        // player; otherwise the local player is cyan and others are white.
        tm_person_name.color = for_private ? hidden_color : (person_info.isMe ? me_color : other_color);

        // The non-private object is optional; when assigned, it is hidden for private entries.
        if (go_non_private_obj)
            go_non_private_obj.SetActive(!for_private);
    }

    private IEnumerator OnDespawn() {
        yield return null;
    }
}
