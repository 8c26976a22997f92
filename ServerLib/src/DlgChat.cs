/*
 * Chat dialog showing the messages of the current channel, plus a draft message that is previewed
 * live in current_message_view. Awake resolves child components and wires buttons. OnEnable
 * subscribes to chat events and picks the global channel on first open, and OnDisable undoes both.
 * The draft (chat_message_to_send) collects mentioned persons through the selected-message menu,
 * and its chips are laid out by updateAnswerPersons and resizeRectTransforms. cur_channel, the
 * draft and the selected message and person are shared state that switchChannel, clearMessage and
 * the button handlers keep in step.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class DlgChat : DlgBase
{
    /// <summary>
    /// Pool of person elements inside the selected-message menu, filled once in Awake from
    /// go_mentioned_persons' children.
    /// </summary>
    readonly List<ChatMentionedPersonElementUI> mentioned_person_elements = new List<ChatMentionedPersonElementUI>();
    tk2dUIScrollableArea sa_messages;
    tk2dUIScrollableArea sa_channels;
    GridLayout gl_channels_content;
    ChatMessagesGrid cmg_messages_grid;
    public tk2dUITextInput message_input;
    public GameObject go_mentioned_persons_in_sending_message;
    public ButtonScript btn_send_message;
    public ButtonScript btn_channel_select;
    public ButtonScript btn_language;
    public ButtonScript btn_help;

    public ChatMessageElementUI current_message_view;

    public GameObject go_selected_message_menu;
    public GameObject go_mentioned_persons;
    public tk2dTextMesh tm_selected_message_nick_name;
    public ButtonScript btn_view_profile;
    public ButtonScript btn_private_message;
    public ButtonScript btn_answer_user;
    public ButtonScript btn_answer_all;

    public GameObject go_channel_select_menu;

    public tk2dTextMesh tm_symbols_left;

    IChatChannel cur_channel;

    /// <summary>
    /// The pending outgoing message. clearMessage replaces it after each send, which drops its
    /// mentions.
    /// </summary>
    ChatMessage chat_message_to_send = new ChatMessage(ChatMessage.MessageType.NORMAL);
    ChatMessage selected_chat_message;
    ChatPersonInfo selected_chat_person_info;

    protected override void Awake()
    {
        sa_messages = transform.Find("ContentDlg/ScrollRectMessages").GetComponent<tk2dUIScrollableArea>();
        sa_channels = transform.Find("ContentDlg/ChannelSelectDropDown/ScrollRectChannels").GetComponent<tk2dUIScrollableArea>();
        gl_channels_content = sa_channels.contentContainer.GetComponent<GridLayout>();
        cmg_messages_grid = GetComponentInChildren<ChatMessagesGrid>();
        // The messages grid is bound to its scroll area before any message is added.
        cmg_messages_grid.attachScroll(sa_messages);

        btn_send_message.action_click += onButtonSendMessage;
        btn_view_profile.action_click += onButtonViewUserProfile;
        btn_private_message.action_click += onButtonPrivateMessageToUser;
        btn_answer_user.action_click += onButtonAnswerUser;
        btn_answer_all.action_click += onButtonAnswerAll;
        // The overload that takes a list fills mentioned_person_elements in place.
        go_mentioned_persons.transform.GetComponentsInChildren<ChatMentionedPersonElementUI>(mentioned_person_elements);
        // Clicking the menu backgrounds closes them, through ButtonScripts added at runtime.
        go_selected_message_menu.AddComponent<ButtonScript>().action_click += hideSelectedMessageMenu;
        go_channel_select_menu.AddComponent<ButtonScript>().action_click += hideChannelSelectMenu;
        btn_channel_select.action_click += onButtonChannelSelect;

        message_input.OnTextChange += (input) =>
            {
                updateOnInputTextChange();
            };
        // Called once so the send button and the character counter match the initial input text.
        updateOnInputTextChange();

        clearMessage();
        current_message_view.message.targetPersonInfo = GlobalCache.chat_person.chat_person_info;

        // base.Awake runs last, after every reference and handler here is in place.
        base.Awake();
    }

    void OnEnable()
    {
        // Each subscription has a matching removal in OnDisable, so events stop while the dialog
        // is hidden.
        ClientEventManagerChat.onMessageFromChannel += onMessageFromChannel;
        ClientEventManagerChat.onMessageFromPerson += onMessageFromPerson;
        ClientEventManagerChat.onAllLastMessages += onAllLastMessages;
        ClientEventManagerChat.onChannelJoined += onChannelJoined;
        ClientEventManagerChat.onPrivateMessageSent += onPrivateMessageSent;
        ClientEventManagerMain.onPlayerName += onPlayerNameChanged;

        Managers.scnManager().forciblySetUpMenuVisible(false);

        updateAnswerPersons();

        // On first open the global channel for the saved language is chosen. On later opens the
        // list is rebuilt, because events that arrived while disabled were not handled.
        if (cur_channel == null)
        {
            switchChannel(GlobalCache.chat_person.switchGlobalChannel(LocalSave.language));
        }
        else
        {
            updateMessages();
        }
    }

    void OnDisable()
    {
        ClientEventManagerChat.onMessageFromChannel -= onMessageFromChannel;
        ClientEventManagerChat.onMessageFromPerson -= onMessageFromPerson;
        ClientEventManagerChat.onAllLastMessages -= onAllLastMessages;
        ClientEventManagerChat.onChannelJoined -= onChannelJoined;
        ClientEventManagerChat.onPrivateMessageSent -= onPrivateMessageSent;
        ClientEventManagerMain.onPlayerName -= onPlayerNameChanged;

        Managers.scnManager().forciblySetUpMenuVisible(true);
    }

    void Update()
    {
        // Keeps the draft preview stamped with the current time every frame.
        current_message_view.message.sendTime = MyTime.curTime;
    }

    void onButtonChannelSelect()
    {
        if (go_channel_select_menu.activeSelf)
        {
            hideChannelSelectMenu();
        }
        else
        {
            showChannelSelectMenu();
        }
    }

    void showSelectedMessageMenu()
    {
        int mpe_i = 0;
        // People in the message, author first and then mentions, deduplicated by personId, keeping
        // the first occurrence. Example: author A mentioning B and A gives A, B.
        foreach (var p in selected_chat_message.targetPersonInfo.EnumerableOnce().Concat(selected_chat_message.mentioned_persons.chatPersons).GroupBy(x =>x.personId).Select(x => x.First()))
        {
            var mpe = mentioned_person_elements[mpe_i++];
            mpe.init(p, onMentionedPersonClicked, false);
            mpe.gameObject.SetActive(true);
        }
        // When only the author is listed, the whole list is hidden. When there are more, elements
        // left over from an earlier selection are hidden.
        if (mpe_i > 1)
        {
            for (; mpe_i < mentioned_person_elements.Count; ++mpe_i)
            {
                mentioned_person_elements[mpe_i].gameObject.SetActive(false);
            }
            go_mentioned_persons.SetActive(true);
        }
        else
        {
            go_mentioned_persons.SetActive(false);
        }

        go_selected_message_menu.SetActive(true);
    }

    void hideSelectedMessageMenu()
    {
        go_selected_message_menu.SetActive(false);
        despawnItems(gl_channels_content);
    }

    void showChannelSelectMenu()
    {
        updateChannels();
        go_channel_select_menu.SetActive(true);
    }

    void hideChannelSelectMenu()
    {
        go_channel_select_menu.SetActive(false);
    }

    void onButtonAnswerUser()
    {
        // Adds the person chosen in the menu to the draft's mentions, then refreshes the chips
        // under the input.
        var added = chat_message_to_send.mentioned_persons.addMentionedPerson(selected_chat_person_info);
        updateAnswerPersons();
        hideSelectedMessageMenu();
    }

    void onButtonAnswerAll()
    {
        // Adds the message author and every person it mentioned to the draft.
        var added = chat_message_to_send.mentioned_persons.addMentionedPerson(selected_chat_message.targetPersonInfo);
        foreach (var cpi in selected_chat_message.mentioned_persons.chatPersons)
        {
            added &= chat_message_to_send.mentioned_persons.addMentionedPerson(cpi);
        }

        updateAnswerPersons();
        hideSelectedMessageMenu();
    }

    void onButtonPrivateMessageToUser()
    {
        hideSelectedMessageMenu();
        // Opens a private channel with the person chosen in the menu.
        switchToPrivateChannel(selected_chat_person_info);
    }

    void onButtonViewUserProfile()
    {
        hideSelectedMessageMenu();
    }

    void onButtonSendMessage()
    {
        var txt = message_input.Text;
        // Empty text sends nothing and keeps the draft.
        if (string.IsNullOrEmpty(txt))
        {
            return;
        }

        chat_message_to_send.rawMsgText = txt;
        // Without a channel the message is not sent, but the draft is still cleared below.
        if (cur_channel != null)
        {
            cur_channel.sendMessage(chat_message_to_send);
        }

        clearMessage();
    }

    void clearMessage()
    {
        // A new draft takes the type of the current channel, as switchChannel sets it.
        chat_message_to_send = new ChatMessage(cur_channel == null || cur_channel.isGlobal ? ChatMessage.MessageType.NORMAL : ChatMessage.MessageType.PRIVATE_SENT){targetPersonInfo = GlobalCache.chat_person.chat_person_info};
        message_input.Text = string.Empty;
        updateOnInputTextChange();
        current_message_view.init(chat_message_to_send, a => { });

        // Refreshes the chips, which now show no mentions because the new draft has none.
        updateAnswerPersons();
    }

    void onPrivateMessageSent(ChatMessage msg)
    {
        updateMessages();
    }

    void onChannelJoined(uint chat_channel_id)
    {
        updateMessages();
    }

    void onAllLastMessages()
    {
        updateMessages();
    }

    void onMessageFromPerson(ChatMessage msg)
    {
        updateMessages();
    }

    void onMessageFromChannel(uint chat_channel_id, ChatMessage msg)
    {
        // Only messages for the open channel are shown. Those are appended one at a time instead
        // of rebuilding the list.
        if (cur_channel.channelId != chat_channel_id)
        {
            return;
        }

        updateMessages(msg);
    }

    void onPlayerNameChanged(string player_name, ushort name_change_count)
    {
        // Keeps the draft's author nick in step with a renamed player.
        chat_message_to_send.targetPersonInfo.nickName = player_name;
    }

    void updateAnswerPersons()
    {
        // Uses every element under the sending area, inactive ones included, as a pool of chips.
        var spawned_mpe_s = go_mentioned_persons_in_sending_message.GetComponentsInChildren<ChatMentionedPersonElementUI>(true);
        float cur_x = 4;
        int mpei = 0;

        // In a private channel the target person takes the first chip, marked as private.
        if (cur_channel != null && cur_channel.isPrivate)
        {
            var mpe = spawned_mpe_s[mpei++];
            cur_x = placeAnswerPerson(cur_x, ((PrivateChannel)cur_channel).targetPersonInfo, mpe, true);
        }

        // Mentions are laid out left to right starting at x = 4. Once the pool runs out, the
        // remaining mentions get no chip.
        foreach (var cpi in chat_message_to_send.mentioned_persons.chatPersons)
        {
            if (mpei >= spawned_mpe_s.Length)
            {
                return;
            }

            var mpe = spawned_mpe_s[mpei++];
            cur_x = placeAnswerPerson(cur_x, cpi, mpe);
        }

        // Chips not used this time are hidden.
        for (;mpei < spawned_mpe_s.Length;++mpei)
        {
            spawned_mpe_s[mpei].gameObject.SetActive(false);
        }
    }

    float placeAnswerPerson(float cur_x, ChatPersonInfo chat_person_info, ChatMentionedPersonElementUI mpe, bool for_private = false)
    {
        // init runs before the resize so the sizes are measured from the person's text.
        mpe.init(chat_person_info, onMentionedPersonCrossClicked, for_private);

        var tr = mpe.transform as RectTransform;
        resizeRectTransforms(tr);

        tr.anchoredPosition = new Vector2(cur_x, 0);
        // The next chip starts after this one's width plus a 2-unit gap. Example: widths 30 and 40
        // from x = 4 put the chips at 4 and 36, and the next one at 78.
        cur_x += tr.rect.width + 2;
        mpe.gameObject.SetActive(true);

        return cur_x;
    }

    /// <summary>
    /// Fits a RectTransform to its content. A node with a text mesh is sized to its text and not
    /// descended into. Any other node resizes its children first, so the parent measures their
    /// final sizes, then takes their largest width and height. Its width is then reset to reach the
    /// furthest child right edge, and its BoxCollider is refitted.
    /// </summary>
    public static void resizeRectTransforms(RectTransform rect_transform)
    {
        if (resizeRectTransformWithElements(rect_transform))
        {
            return;
        }

        if (rect_transform.childCount == 0)
        {
            return;
        }

        for (var i = 0; i < rect_transform.childCount; ++i)
        {
            var child_rect = rect_transform.GetChild(i).GetComponent<RectTransform>();
            resizeRectTransforms(child_rect);
        }

        var children_rect_transforms = rect_transform.GetComponentsInChildren<RectTransform>(true)
            .Where(x => x != rect_transform).ToList();

        if (children_rect_transforms.Count == 0)
        {
            return;
        }

        // Left edge in world x, taken from the size before any change here.
        var my_x = rect_transform.position.x - rect_transform.rect.width * rect_transform.pivot.x;
        var my_y = rect_transform.position.y + rect_transform.rect.height * rect_transform.pivot.y;

        var width = children_rect_transforms.Max(child => child.rect.width);
        var height = children_rect_transforms.Max(child => child.rect.height);

        rect_transform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        rect_transform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

        // Width reaching from the left edge to the furthest child right edge. Example: left edge 0
        // and a child at x 50 with width 20 and pivot 0.5 gives a right edge of 60, so the width
        // is 60.
        var actual_width = children_rect_transforms.Max(child => child.position.x + child.rect.width * (1 -  child.pivot.x) - my_x);

        rect_transform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, actual_width);

        resizeRectTransformCollider(rect_transform);
    }

    /// <summary>
    /// Returns true when no further work is needed: for a missing transform, or after sizing to a
    /// text mesh.
    /// </summary>
    static bool resizeRectTransformWithElements(RectTransform rect_transform)
    {
        if (!rect_transform)
        {
            return true;
        }

        bool resized = false;

        var tm = rect_transform.GetComponent<tk2dTextMesh>();
        if (tm)
        {
            // The anchored position is saved before the size change and restored after it, so the
            // resize leaves the element where it was.
            var anchored_position = rect_transform.anchoredPosition3D;
            var bounds = tm.GetEstimatedMeshBoundsForString(tm.text);
            rect_transform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, bounds.size.x);
            rect_transform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, bounds.size.y);
            rect_transform.anchoredPosition3D = anchored_position;
            resized = true;
        }

        return resized;
    }

    static void resizeRectTransformCollider(RectTransform rect_transform)
    {
        if (!rect_transform)
        {
            return;
        }

        var box_collider = rect_transform.GetComponent<BoxCollider>();
        if (box_collider)
        {
            // Fits the collider to the rect and centers it on the rect from the pivot. Example:
            // width 100 with pivot x 0 gives center x 50.
            var rect = rect_transform.rect;
            box_collider.size = new Vector3(rect.width, rect.height);
            box_collider.center = new Vector3(rect.width * (0.5f - rect_transform.pivot.x), rect.height * (0.5f - rect_transform.pivot.y));
        }
    }

    void onMentionedPersonCrossClicked(ChatMentionedPersonElementUI sender)
    {
        // The chip's cross removes that person from the draft and relays out the chips.
        chat_message_to_send.mentioned_persons.removeMentionedPerson(sender.person_info);
        updateAnswerPersons();
    }

    void updateOnInputTextChange()
    {
        // The send button shows only when there is text.
        btn_send_message.gameObject.SetActive(!string.IsNullOrEmpty(message_input.Text));

        // Characters left. Example: a limit of 200 with 15 typed shows 185.
        tm_symbols_left.text = (message_input.maxCharacterLength - message_input.Text.Length).ToString();
    }

    void updateMessages(ChatMessage msg = null)
    {
        // A single message is appended. With no message, the whole list is rebuilt, sorted by
        // sendTime from oldest to newest.
        if (msg != null)
        {
            addMessage(msg);
            return;
        }

        var cur_messages = getCurViewMessages();
        cur_messages.Sort((a, b) => a.sendTime.CompareTo(b.sendTime));
        cmg_messages_grid.despawnAll();
        foreach (var message in cur_messages)
        {
            addMessage(message);
        }
    }

    void addMessage(ChatMessage message)
    {
        var message_element = spawnItem(ItemsUIIds.CHAT_MESSAGE_ELEMENT, cmg_messages_grid.transform)
            .GetComponent<ChatMessageElementUI>();
        message_element.init(message, onMessageClicked);
        cmg_messages_grid.addElement(message_element);
    }

    void updateChannels()
    {
        var channels = getCurViewChannels();

        despawnItems(gl_channels_content);
        foreach (var channel in channels)
        {
            var channel_element = spawnItem(ItemsUIIds.CHAT_CHANNEL_ELEMENT, gl_channels_content.transform).GetComponent<ChatChannelElementUI>();
            channel_element.init(channel, onChannelClicked);
        }

        // Updates the scroll area to the new content length after the list is rebuilt.
        gl_channels_content.updatePosAndContentLength(sa_channels, true);
    }

    List<IChatChannel> getCurViewChannels()
    {
        return GlobalCache.chat_person.getViewChannels();
    }

    List<ChatMessage> getCurViewMessages()
    {
        // The channel's messages are copied, so the sort in updateMessages does not reorder the
        // channel's own list.
        var msgs = new List<ChatMessage>(cur_channel.channelMessages);
        // Channel id 0 shows only its own messages. Any other channel also merges in every
        // received and sent private message.
        if (cur_channel.channelId == 0)
        {
            return msgs;
        }

        msgs.AddRange(GlobalCache.chat_person.received_private_messages);
        msgs.AddRange(GlobalCache.chat_person.sent_private_messages);

        return msgs;
    }

    void onMessageClicked(ChatMessageElementUI sender)
    {
        selectMessage(sender.message);
    }

    void onChannelClicked(ChatChannelElementUI sender)
    {
        switchChannel(sender.channel);
        hideChannelSelectMenu();
    }

    void onMentionedPersonClicked(ChatMentionedPersonElementUI sender)
    {
        selectPersonInfo(sender.person_info);
    }

    void selectPersonInfo(ChatPersonInfo person_info)
    {
        selected_chat_person_info = person_info;
        tm_selected_message_nick_name.text = selected_chat_person_info.nickName;
        // Private messaging and answering are turned off when the person is the viewer.
        btn_private_message.setInteractive(!person_info.isMe);
        btn_answer_user.setInteractive(!person_info.isMe);
    }

    void selectMessage(ChatMessage message)
    {
        selected_chat_message = message;
        selectPersonInfo(message.targetPersonInfo);
        showSelectedMessageMenu();
    }

    public override void closeDlg()
    {
        // Spawned messages are despawned and coroutines stopped before the base class closes the
        // dialog.
        cmg_messages_grid.despawnAll();
        StopAllCoroutines();
        base.closeDlg();
    }

    protected override void onChangeLanguage()
    {
        message_input.emptyDisplayText = "Enter your message";
        btn_view_profile.setName("Profile");
        btn_private_message.setName("Private");
        btn_answer_user.setName("Answer");
        btn_answer_all.setName("Answer all");
        btn_help.setName("Help me!");
        btn_language.setName(Localization.getLanguageName(LocalSave.language));

        // The global channel for the new language is fetched either way. The dialog only switches
        // to it when no channel is open or a global one is, so an open private conversation stays.
        var global_channel = GlobalCache.chat_person.switchGlobalChannel(LocalSave.language);
        if (cur_channel == null || cur_channel.isGlobal)
        {
            switchChannel(global_channel);
        }
    }

    void switchChannel(IChatChannel chat_channel)
    {
        cur_channel = chat_channel;
        btn_channel_select.setName(cur_channel.channelName);
        // The draft's type is changed in place, so its mentions carry over to the new channel.
        chat_message_to_send.messageType = cur_channel.isGlobal ? ChatMessage.MessageType.NORMAL : ChatMessage.MessageType.PRIVATE_SENT;

        updateMessages();
        // Chips are relaid out so a private channel's target chip appears or goes away.
        updateAnswerPersons();
    }

    void switchToPrivateChannel(ChatPersonInfo target_person)
    {
        // Each call builds a new PrivateChannel for the target person.
        switchChannel(new PrivateChannel(target_person));
    }

    enum MessageSendMode {
        NORMAL,
        PRIVATE
    }
}
