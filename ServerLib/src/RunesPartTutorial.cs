using UnityEngine;

/// <summary>
/// Tutorial and help hints on the runes panel: points a finger at the colour-up button, at runes
/// that can be inserted, or at the button that leads away.
/// </summary>
public class RunesPartTutorial : TutorialBase
{
    private bool is_show_helper_insert_runes;                   // Показывается ли подсказка вставки рун

    private DlgRuneItem dlg_rune_item;

    protected override void OnDisable()
    {
        base.OnDisable();

        // The insertion handler is removed here and going through the setter unsubscribes the UI
        // handlers and completes the task, so a disabled tutorial leaves no handlers behind.
        ClientEventManagerUnits.onRuneIsInserted -= onRuneIsInserted;
        showHelperInsertRunes = false;
    }

    /// <summary>
    /// Задача: внедрить руну
    /// </summary>
    public void tutorialTaskPutOn()
    {
        // Subscribes for one insertion only; the handler removes itself on the first event.
        ClientEventManagerUnits.onRuneIsInserted -= onRuneIsInserted;
        ClientEventManagerUnits.onRuneIsInserted += onRuneIsInserted;
    }

    /// <summary>
    /// Выполнение действий при внедрении руны
    /// </summary>
    private void onRuneIsInserted(int unit_user_id, byte runeset_idx)
    {
        ClientEventManagerUnits.onRuneIsInserted -= onRuneIsInserted;   // Убираем обработчик когда внедрили руну
        // isHelper has side effects: in help mode it clears the help task and waits for windows to
        // close, and then the tutorial panel is left unblocked.
        if (!isHelper())   // Если не хелпер, то блокируем панель туториала
        {
            Managers.tutorialManager().blockTutorialPanel();
        }
    }

    /// <summary>
    /// Это был хелпер? Если да, то выполняем его действия по окончании
    /// </summary>
    /// <returns></returns>
    private bool isHelper()
    {
        if (Managers.helpManager().isHelpTask(HelpManager.HelpTask.HELP_TASK_PUT_ON_RUNES))
        {
            Managers.helpManager().setHelpTask(HelpManager.HelpTask.HELP_TASK_NONE);              // Очищаем задачу-подсказку
            Managers.charEditPanel().tutorial().waitForClose(true, true, false);     // Ждем закрытия окон
            return true;
        }

        return false;
    }

 // Показать подсказку для вставки рун
    public void showHelperRunes()
    {
        // Setting the flag subscribes the handlers, so it is only set once to avoid double
        // subscriptions.
        if (!showHelperInsertRunes)
        {
            showHelperInsertRunes = true;
        }

        // The method passes itself to initializeDelay, so it can be called again later; it stops
        // here when initializeDelay returns false.
        if (!initializeDelay(showHelperRunes))
        {
            return;
        }

        // checkHasRunesToInsert already places the fingers itself, so this branch needs no further
        // action.
        if (checkHasRunesToInsert())
        {

        }
        else if (HelpManagerCommon.canInsertAnyRune())
        {
            // No runes can be inserted on this screen, but some can elsewhere, so the hint points
            // to the previous button.
            Managers.charEditPanel().tutorial().helperClickBtnPrev(FingerId.HELP_HERO_INFO);
        }
        else
        {
            Managers.charEditPanel().tutorial().helperClickBtnClose(FingerId.HELP_HERO_INFO);
        }
    }

    // Подсказка руны
    private bool showHelperInsertRunes
    {
        get
        {
            return is_show_helper_insert_runes;
        }
        // Turning the flag off undoes all the setup: handlers, the colour-up click callback, the
        // tab callback and the tutorial component on the runes panel.
        set
        {
            is_show_helper_insert_runes = value;
            if (is_show_helper_insert_runes)
            {
                UIEventManager.heroInfoSetUnitRunes += heroInfoSetUnitRunes; // Обработчик когда происходит Показ всех рун
                UIEventManager.heroInfoCollectRunes += heroInfoCollectRunes;// Обработчик событий коллекций рун
                finger_id = FingerId.HELP_HERO_INFO;
            }
            else
            {
                UIEventManager.heroInfoSetUnitRunes -= heroInfoSetUnitRunes; // Обработчик событий показ всех рун
                UIEventManager.heroInfoCollectRunes -= heroInfoCollectRunes; // Обработчик событий коллекции рун
                completeTask();
                Managers.charEditPanel().runes_part.getBtnColorUp.action_click_destroy = null;
                Managers.charEditPanel().tutorial().callbackChangedTab = null;

                // Убираем туториал для сторонних классов
                Managers.charEditPanel().runes_part.removeTutorial();
            }
        }
    }

    /// <summary>
    /// Colour-up has priority: when it is available only that button gets a finger and the runes
    /// are not checked.
    /// </summary>
    private bool checkHasRunesToInsert()
    {
        // Вставка свечения кнопки уровня цвета
        if (Managers.charEditPanel().runes_part.canColorLevelBeUp)
        {
            // Если уровень цвета может быть повышен будем ожидать нажатия на активную кнопку 
            // Цвет+
            Managers.charEditPanel().runes_part.getBtnColorUp.action_click_destroy -= upColorLevel;
            Managers.charEditPanel().runes_part.getBtnColorUp.action_click_destroy += upColorLevel;

            // Бег указательного пальца
            addHelperFinger(string.Empty, Managers.charEditPanel().runes_part.getBtnColorUp, "SceneLayer");
            return true;
        }
        else
        {
            bool can_insert = false;
            // Показываем руны которые можно вставить
            foreach (RuneTouchUI rune_item_ui in Managers.charEditPanel().runes_part.getRunes)
            {
                if (rune_item_ui.isCanInsertRune)
                {
                    addHelperFinger("TUTORIAL_SHOW_RUNE_INFO", rune_item_ui.transform, null, TutorialPanel.SIZE_SQUARE_100, false, "SceneLayer");
                    can_insert = true;
                }
            }
            return can_insert;
        }
    }

    private void heroInfoSetUnitRunes()
    {
        // Redraws of the runes panel only re-run the hint in help mode.
        if (!HelpManager.isHelpMode)
        {
            return;
        }

        if (Managers.charEditPanel().runes_part.canInsertAllRunes)
        {
            // Removes the fingers already shown before pointing to the insert-all button.
            deleteHelperFinger(FingerId.NO_FINGER_ID);
            Managers.charEditPanel().runes_part.getBtnInsertAllRunes.action_click_destroy -= insertAllRunes;
            Managers.charEditPanel().runes_part.getBtnInsertAllRunes.action_click_destroy += insertAllRunes;
            addHelperFinger(string.Empty, Managers.charEditPanel().runes_part.getBtnInsertAllRunes, "SceneLayer");
        }
        else
        {
            showHelperRunes();
        }
    }

    /// <summary>
    /// Подсказка для сбора руны
    /// </summary>
    private void heroInfoCollectRunes()
    {
        // The rune collection changed while a rune dialog is open, so that dialog's finger is
        // placed again.
        if (dlg_rune_item != null)
        {
            dlgDlgRuneItemOpen(dlg_rune_item);
        }
    }


    protected override void dlgOpen(DlgBase dlg_base)
    {
        // Settings dialogs from the first tutorial stage are ignored in both open and close.
        if (isDlgSettingInFirstStageTutorial(dlg_base))
        {
            return;
        }
        if (!Managers.tutorialManager().playTutorial)
        {
            return;
        }

        base.dlgOpen(dlg_base);

        if (dlg_base is DlgRuneItem)
        {
            dlgDlgRuneItemOpen(dlg_base as DlgRuneItem);
        }
        else
        {
            addHelperCloseDlg(dlg_base);
        }
    }

    protected override void dlgClose(DlgBase dlg_base)
    {
        if (isDlgSettingInFirstStageTutorial(dlg_base))
        {
            return;
        }
        // The stored dialog is dropped before the playTutorial check, so it is cleared even
        // outside the tutorial.
        if (dlg_base is DlgRuneItem)
        {
            dlg_rune_item = null;
        }
        if (!Managers.tutorialManager().playTutorial)
        {
            return;
        }
        base.dlgClose(dlg_base);

        // When a dialog closes during the runes hint, the hint is recomputed for the current
        // state.
        if (showHelperInsertRunes)
        {
            showHelperRunes();
        }
    }

    private void dlgDlgRuneItemOpen(DlgRuneItem dlg_rune_item)
    {
        this.dlg_rune_item = dlg_rune_item;
        // Order of choice: insert, then collect, then the close button when neither action is
        // possible.
        if (dlg_rune_item.canInsertRune)
        {
            addHelperFinger("TUTORIAL_PUTON_RUNE", dlg_rune_item.buttonPutOn, dlg_rune_item.sorting_layer_name);
        }
        else if (dlg_rune_item.canCollectRune)
        {
            addHelperFinger(string.Empty, dlg_rune_item.buttonCollect, dlg_rune_item.sorting_layer_name);
        }
        else
        {
            addHelperCloseDlg(dlg_rune_item);
        }
    }

    /// <summary>
    /// Повысить уровень цвета, закрыть все окна и запустить подсказку эквипа
    /// </summary>
    private void upColorLevel()
    {
        Managers.tutorialManager().blockTutorialPanel();
        isHelper();
    }

    /// <summary>
    /// Вставить все руны закрыть все окна и запустить подсказку эквипа
    /// </summary>
    private void insertAllRunes()
    {
        Managers.tutorialManager().blockTutorialPanel();
        isHelper();
    }
}
