/*
 * Help-chapter button. init stores the chapter id, sets the icon and fits the chapter title onto
 * one line. A click opens the help items dialog at the chapter's first item, and a language change
 * redraws the title from the stored id.
 */
using UnityEngine;

public class BtnHelpChapterUI : MonoBehaviour
{
    tk2dSlicedSprite ss_ava = null;
    tk2dTextMesh tm_title = null;

    HelpChapterId chapter_id;

    void Awake()
    {
        ss_ava = transform.Find("AvaFon/AvaIcon").GetComponent<tk2dSlicedSprite>();
        tm_title = transform.Find("Title").GetComponent<tk2dTextMesh>();

        // The title is looked up again by chapter_id on every language change, so it is only
        // meaningful once init has stored the id.
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
    }

    public void init(HelpChapterId chapter_id, IconBtnsName icon_name)
    {
        this.chapter_id = chapter_id;

        Managers.spriteHelper().setSpriteIconById(ss_ava, icon_name);
        tk2dTextMeshExpands.scaledOneLineText(tm_title, HelpStrings.getChapterTitleById(chapter_id));
    }

    void OnMouseDown()
    {
        Managers.dlgManager().addDlgHelpItems(chapter_id, HelpItemId.HELP_ITEM_0, true);
    }

    void onChangeLanguage()
    {
        tk2dTextMeshExpands.scaledOneLineText(tm_title, HelpStrings.getChapterTitleById(chapter_id));
    }   
}
