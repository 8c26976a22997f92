/*
 * Drives the chat dialog through its UI on the shared game. The helpers find objects by scene
 * path, press their tk2dUIItem and advance the engine one frame. Each test first calls openChat,
 * which waits for the chat person, puts the language back to LanguageCode.N, opens the dialog
 * unless an earlier test left it open, and waits for the first channel message. Messages are
 * looked up by their exact text, markup prefix included, among the active rows of the messages
 * grid. The last test works on MentionedPersons directly, checking its limits and its byte layout.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The chat as the player reaches it: MainMenu/Chat opens DlgChat on the chat server that the main
    /// server names; the server stand-in's state holds the first messages.
    /// </summary>
    [Collection("game")]
    public class ChatTests
    {
        const string DLG = "Dlg/DlgChat 1/";
        const string MESSAGES = DLG + "ContentDlg/ScrollRectMessages/contentContainer";

        static void tap(string path)
        {
            // Press must report success; then one frame of 1/30 s runs so the tap's effects are
            // visible before the caller's next lookup.
            Assert.True(StartTests.find(path).GetComponent<tk2dUIItem>().Press());
            EngineLoop.Step(1f / 30f);
        }

        static string text(string path)
        {
            return StartTests.find(path).GetComponent<tk2dTextMesh>().text;
        }

        /// <summary>
        /// The shown message with that text, or null.
        /// </summary>
        static Transform message(string msg_text)
        {
            // Inactive rows are skipped, so a hidden row with the same text does not count. The
            // first active row whose tm_text equals the argument exactly wins, so a message shown
            // with a prefix must be searched with that prefix.
            Transform grid = StartTests.find(MESSAGES).transform;
            return Enumerable.Range(0, grid.childCount).Select(grid.GetChild)
                .FirstOrDefault(t => t.gameObject.activeSelf && t.Find("tm_text").GetComponent<tk2dTextMesh>().text == msg_text);
        }

        static void openChat()
        {
            // Nothing here can work before GlobalCache.chat_person is set; frames keeps stepping
            // until it is.
            StartTests.frames(() => GlobalCache.chat_person != null);
            // Another test switches languages, so every test resets to LanguageCode.N before it
            // looks at messages.
            if (LocalSave.language != LanguageCode.N)
                Localization.changeLanguage(LanguageCode.N);
            // The dialog stays open between tests of the collection; the menu button is tapped
            // only when the dialog is absent.
            if (StartTests.find("Dlg/DlgChat 1") == null)
                tap("MainMenu/Chat");
            // The first channel message appearing shows that the channel is joined and displayed.
            StartTests.frames(() => message("Hello, anyone for a raid?") != null);
        }

        static void type(string msg_text)
        {
            StartTests.find(DLG + "message_input").GetComponent<tk2dUITextInput>().Text = msg_text;
            tap(DLG + "btn_send_message");
        }

        [Fact]
        public void TheChatConnectsAndShowsItsChannelAndPrivateMessages()
        {
            openChat();
            // The nick is read from the same row as the text, so sender and text are checked
            // together.
            Assert.Equal("Arna", message("Hello, anyone for a raid?").Find("tm_nick_name").GetComponent<tk2dTextMesh>().text);
            Assert.Equal("Bors", message("^cf0ffTester^cffff, Want to join my guild?").Find("tm_nick_name").GetComponent<tk2dTextMesh>().text);
            Assert.Equal("Global", text(DLG + "btn_channel_select/btn_name"));
        }

        [Fact]
        public void AMessageComesBackWithItsSenderTimeAndMentions()
        {
            openChat();
            // Rows are tapped by their object name, which is taken from the row found by its text.
            tap(MESSAGES + "/" + message("Hello, anyone for a raid?").name);
            tap(DLG + "btn_answer_user");
            Assert.Equal("Arna", text(DLG + "go_mentioned_persons_in_sending_message/Person 1/tm_person_name"));
            type("count me in");
            // The sent text comes back with the mentioned person's name and prefix in front; the
            // wait covers that round trip.
            StartTests.frames(() => message("^cff0fArna^cffff, count me in") != null);
            Transform sent = message("^cff0fArna^cffff, count me in");
            Assert.Equal("Tester", sent.Find("tm_nick_name").GetComponent<tk2dTextMesh>().text);
            Assert.Matches(new Regex(@"^\d\d:\d\d$"), sent.Find("tm_time").GetComponent<tk2dTextMesh>().text);
            // its persons: the sender, then the mention
            tap(MESSAGES + "/" + sent.name);
            Assert.Equal("Tester", text(DLG + "go_mentioned_persons/Person 1/tm_person_name"));
            Assert.Equal("Arna", text(DLG + "go_mentioned_persons/Person 2/tm_person_name"));
            Assert.Null(StartTests.find(DLG + "go_mentioned_persons/Person 3"));
        }

        [Fact]
        public void AChangedLanguageLeavesTheGlobalChannelAndJoinsItsOwn()
        {
            openChat();
            Assert.Equal("English", text(DLG + "btn_language/btn_name"));
            Localization.changeLanguage(LanguageCode.RU);
            StartTests.frames(() => message("Privet") != null);
            Assert.Equal("Русский", text(DLG + "btn_language/btn_name"));
            // After the switch to RU, the channel with id 0x80000000 is gone from the chat person
            // and its English message is no longer shown.
            Assert.Null(GlobalCache.chat_person.getChannel(0x80000000));
            Assert.Null(message("Hello, anyone for a raid?"));
            // the next change before the join's answer has come: the answer for the channel left is dropped
            // (the engine writes an exception thrown in a frame to the error output)
            var errors = new System.IO.StringWriter();
            // Console.Error is swapped for a StringWriter and restored in finally, so a failed
            // wait still leaves the error output as it was.
            System.IO.TextWriter old = System.Console.Error;
            System.Console.SetError(errors);
            try
            {
                // Two changes in a row: N is asked for and at once left for EN, so the answer to
                // the first join arrives for a channel that is no longer wanted.
                Localization.changeLanguage(LanguageCode.N);
                Localization.changeLanguage(LanguageCode.EN);
                // a message sent comes back after the answers
                type("in English");
                StartTests.frames(() => message("in English") != null);
            }
            finally { System.Console.SetError(old); }
            // Any exception thrown while the late answer was handled would have been written to
            // the captured output.
            Assert.DoesNotContain("Exception", errors.ToString());
            Assert.Null(GlobalCache.chat_person.getChannel(0x80000000));
            // Back on N the first channel message shows again, and the channel with id 0x80000002
            // is not held.
            Localization.changeLanguage(LanguageCode.N);
            StartTests.frames(() => message("Hello, anyone for a raid?") != null);
            Assert.Null(GlobalCache.chat_person.getChannel(0x80000002));
        }

        [Fact]
        public void ATapOnAPersonStartsAPrivateMessageAndAnEmptyOneIsNotSent()
        {
            openChat();
            // Tapping a row and then the private button opens a private channel with that row's
            // sender, Bors here.
            tap(MESSAGES + "/" + message("Later tonight").name);
            tap(DLG + "btn_private_message");
            Assert.Equal("Bors", text(DLG + "btn_channel_select/btn_name"));
            Assert.Null(message("Hello, anyone for a raid?"));
            // nothing typed: there is no send button
            Assert.Null(StartTests.find(DLG + "btn_send_message"));
            // The count of sent private messages must rise by exactly one for one send.
            int sent = GlobalCache.chat_person.sent_private_messages.Count;
            type("yes please");
            Assert.Equal(sent + 1, GlobalCache.chat_person.sent_private_messages.Count);
            StartTests.frames(() => message("^cf0ffBors^cffff, yes please") != null);
            // the next draft is private too
            Assert.StartsWith("^cf0ff", text(DLG + "current_message_view/tm_text"));

            // the channels: the global one and the private one; back to the global one
            tap(DLG + "btn_channel_select");
            // Channel rows are named with a trailing space and an index from 1, so row 1 is the
            // global channel and row 2 the private one.
            const string channels = DLG + "ContentDlg/ChannelSelectDropDown/ScrollRectChannels/contentContainer/CHAT_CHANNEL_ELEMENT ";
            Assert.Equal("Global", text(channels + "1/tm_channel_name"));
            Assert.Equal("Bors", text(channels + "2/tm_channel_name"));
            // Choosing row 1 brings back the global channel's name and its messages.
            tap(channels + "1");
            Assert.Equal("Global", text(DLG + "btn_channel_select/btn_name"));
            Assert.NotNull(message("Hello, anyone for a raid?"));
        }

        [Fact]
        public void MentionedPersonsAreFourOthersAtMostWithoutRepeatsAndKeepTheirBytes()
        {
            StartTests.frames(() => GlobalCache.chat_person != null);
            var mentioned = new MentionedPersons();
            // oneself counts as done and is not stored
            Assert.True(mentioned.addMentionedPerson(GlobalCache.chat_person.chat_person_info));
            // Ids 1 to 4 fill the four places.
            for (ulong id = 1; id <= 4; id++)
                Assert.True(mentioned.addMentionedPerson(new ChatPersonInfo(id, "P" + id)));
            // A repeated id is refused, whatever its nick.
            Assert.False(mentioned.addMentionedPerson(new ChatPersonInfo(2, "again")));
            // A fifth other person is refused because the limit is four.
            Assert.False(mentioned.addMentionedPerson(new ChatPersonInfo(5, "P5")));
            // Removal matches by id alone; the empty nick does not matter.
            Assert.True(mentioned.removeMentionedPerson(new ChatPersonInfo(2, "")));

            var bytes = new ByteArray();
            mentioned.toBytes(bytes);
            byte[] raw = bytes.memoryStream().ToArray();
            // Int16 length, then three persons of UInt64 uid and string "Pn" (2 + 2 + 2 bytes)
            Assert.Equal(2 + 3 * 14, raw.Length);
            // The Int16 prefix holds the count of the bytes that follow it: 2 + 3 × 14 = 44 bytes
            // in all, and 42 after the prefix.
            Assert.Equal(3 * 14, System.BitConverter.ToInt16(raw, 0));
            var read = new MentionedPersons();
            read.fromBytes(new MyBinaryReader(raw));
            // Read back, the insertion order survives the removal of id 2, and the last person
            // keeps its nick.
            Assert.Equal(new ulong[] { 1, 3, 4 }, read.chatPersons.Select(p => p.personId));
            Assert.Equal("P4", read.chatPersons.Last().nickName);
        }
    }
}
