/*
 * Shows a loaded 3D hero model on a platform inside a dialog and lets the player spin it by
 * dragging or tap it to play animations. set3DChar asks the loader manager for the model, and its
 * callback processing3DChar parents the model under hero_platform, sets its render layer and
 * attaches a BrigadeAnimController. reset3DChar undoes this when the component is disabled or when
 * a dialog named like this_dlg closes. OnMouseDown records the press, then Update turns the
 * platform while the pointer stays down and, on a release with little movement, hands over to
 * switchAnimation. The tween methods snap the platform yaw to an offset and ease it back.
 */
using UnityEngine;

public class Rotate3DChar : MonoBehaviour
{
    private const string DEFAULT_LAYER_ID = "Default";
    private const float STANDART_Y_ROTATION_HERO_3D = 10f;
    private const float STANDART_Y_ROTATION_HERO_REVERT = -190f;
    public GameObject this_dlg;             // Диалоговое окно
    public GameObject hero_platform;        // Объект вопсроизведения героя для вращения
    public bool use_2d_camera;              // Флаг отображения героя на 2D-камере
    public bool reverting;                  // Флаг отображения 3Д-героя повернутым в обратную сторону
    
    private float base_rotation;            // Наклон персонажа в начале вращения

    /// <summary>
    /// Pointer x at press time; Update measures the drag from it.
    /// </summary>
    private float base_x;
    /// <summary>
    /// Pointer x offset since the press, also read after release to tell a tap (under 5) from a
    /// drag.
    /// </summary>
    private float delta;
    private bool rotation_processing;

    // Двойное касание с анимацией удара
    private bool was_down;
    /// <summary>
    /// Time.time of the press; switchAnimation plays nothing when the press lasted over 1 second.
    /// </summary>
    private float time_on_down;
    /// <summary>
    /// Time.time of the last handled tap, used to detect taps repeated within 1 second.
    /// </summary>
    private float prev_time_animation_switched;
    /// <summary>
    /// Taps in the current rapid series; reset to 0 by a slow tap or when the death animation
    /// starts.
    /// </summary>
    private int damage_touch_count = 0;

    private GameObject char3D;

    private BarrackItemId barrack_item_id;
    /// <summary> Контроллер анимации юнита<summary>
    private BrigadeAnimController bac;

    private Coroutine rotation_coroutine;

    /// <summary>
    /// Resting yaw of the platform: 10 normally, -190 when reverting is set, read at each call.
    /// </summary>
    public float STANDART_Y_ROTATION_HERO
    {
        get
        {
            if (reverting)
            {
                return STANDART_Y_ROTATION_HERO_REVERT;
            }
            return STANDART_Y_ROTATION_HERO_3D;
        }
    }

    private void Awake()
    {
        if (this_dlg == null)
        {
            Dbg.logErr("this_dlg is null!!!!");
        }
    }


    /// <summary>
    /// Stops only the tween held in rotation_coroutine and clears the handle, so tweenHeroToCenter
    /// can start a new one without two coroutines driving the platform.
    /// </summary>
    private void stopRotationCoroutine()
    {
        if (rotation_coroutine != null)
        {
            StopCoroutine(rotation_coroutine);
        }
        rotation_coroutine = null;
    }

    /// <summary>
    /// Keeps x and z and puts yaw at STANDART_Y_ROTATION_HERO, so the result depends on the
    /// reverting flag at call time.
    /// </summary>
    private void setHeroYAnglesToDefault()
    {
        Vector3 angles = hero_platform.transform.localEulerAngles;
        hero_platform.transform.localEulerAngles = new Vector3(angles.x, STANDART_Y_ROTATION_HERO, angles.z);
    }

    /// <summary> Поворачивает героя к центру, начиная с поворота влево <summary>
    public void tweenLeftToCenter()
    {
        // Starts the swing delta_Y_rotation_hero_at_change_hero above the resting yaw; with
        // reverting false and a delta of 30 the platform starts at 40 and eases back to its
        // current yaw.
        tweenHeroToCenter(STANDART_Y_ROTATION_HERO +
                          CharEditAnimateConst.instance.delta_Y_rotation_hero_at_change_hero);
    }

    /// <summary> Поворачивает героя из заданного угла к текущему положению, для имитации перехода между вкладками меню UI героя</summary>
    public void tweenHeroToCenter(float start_y)
    {
        if (hero_platform.activeInHierarchy)
        {
            stopRotationCoroutine();
            // Snaps yaw to start_y and eases back to the angles read at this call, over
            // animate_time_rotation_hero_at_change_hero; any tween still held is stopped first.
            rotation_coroutine = StartCoroutine(TweenUI.tweenGameObjInLocalAngl(hero_platform,
                new Vector3(hero_platform.transform.localEulerAngles.x, start_y, hero_platform.transform.localEulerAngles.z),
                hero_platform.transform.localEulerAngles, CharEditAnimateConst.instance.animate_time_rotation_hero_at_change_hero));
        }
    }

    public void tweenRightToCenter()
    {
        // Mirror of tweenLeftToCenter: the start yaw is the resting yaw minus the same delta.
        tweenHeroToCenter(STANDART_Y_ROTATION_HERO -
                          CharEditAnimateConst.instance.delta_Y_rotation_hero_at_change_hero);
    }

    public void onDlgClosed(DlgBase dlg_base)
    {
        // Dialogs are matched by GameObject name, so any closing dialog with the same name
        // triggers the reset; the handler removes itself only on that match.
        if (dlg_base.name == this_dlg.name)
        {
            reset3DChar();
            SkyViewEventManager.closeDlg -= onDlgClosed;
        }
    }

    private void OnDisable()
    {
        reset3DChar();
    }

    public void reset3DChar()
    {
        // Only when a model is held: the animation controller is destroyed before the model goes
        // back to the loader manager, and both references are cleared so set3DChar will load
        // again.
        if (char3D != null)
        {
            Destroy(bac);
            bac = null;
            Managers.loaderManager().resetHero(char3D);
            char3D = null;
        }
        // Runs even without a model, stopping the rotation tween and every other coroutine of this
        // component.
        StopAllCoroutines();
    }

    // Форсированная очистка char3D для случая когда Rotate3DChar.set3DChar() вызывается повторно для другой модели героя
    public void set3DChar(BarrackItemId barrack_item_id, bool force_clear_hero = false)
    {
        // Clearing first lets the char3D check below pass, so a different hero can be loaded.
        if (force_clear_hero)
        {
            reset3DChar();
        }
        // Without force_clear_hero, a call while a model is shown keeps the old model and the old
        // barrack_item_id.
        if (char3D != null)
        {
            return;
        }

        this.barrack_item_id = barrack_item_id;
        // Added on each call that gets past the check; onDlgClosed removes it when this_dlg
        // closes.
        SkyViewEventManager.closeDlg += onDlgClosed;

        setHeroYAnglesToDefault();
        // The model is delivered to processing3DChar through the callback rather than returned
        // here.
        Managers.loaderManager().setHero(barrack_item_id, null, processing3DChar);
    }

    private void processing3DChar(GameObject char3D)
    {
        // Yaw is reset again on arrival, in case the platform was turned while the model loaded.
        setHeroYAnglesToDefault();
        this.char3D = char3D;
        if (hero_platform != null)
        {
            // worldPositionStays false keeps the model's local pose relative to the platform, so
            // turning the platform turns the hero; with no platform the model stays unparented.
            char3D.transform.SetParent(hero_platform.transform, false);
        }

        // Applied here because set3DHeroRenderCamera does nothing while char3D is null.
        set3DHeroRenderCamera(use_2d_camera);
        
        bac = AnimControllerFactory.addBrigadeBehaviour(char3D, barrack_item_id);

        // Выключение коллайдера юнита
        bac.setColliderState(false);
    }

    private void set3DCharLayer(GameObject char3D, string layer_id = DEFAULT_LAYER_ID)
    {
        if (char3D != null)
        {
            LayersManager.changeLayer(char3D, layer_id);
        }
    }

    public void set3DHeroRenderCamera(bool is_2d_camera)
    {
        // The UI layer serves the 2D camera and Default serves the rest; a call before the model
        // loads has no effect.
        set3DCharLayer(char3D, is_2d_camera?"UI":Rotate3DChar.DEFAULT_LAYER_ID);
    }

    /// <summary>
    /// Работа с начальным нажатием на окно Героя
    /// </summary>
    private void OnMouseDown()
    {
        // Presses are ignored while the death animation plays, so neither rotation nor the tap
        // counter moves.
        if (bac != null && bac.isDeathInProcess())
        {
            Dbg.log("Rotate3DChar.OnMouseDown()  death anim", true);
            return;
        }

        Dbg.log("Rotate3DChar.OnMouseDown()  not death anim", true);

        was_down = true;
        time_on_down = Time.time;
        MyInput.setLastTouchAsTouchOnDown();
        base_x = MyInput.getPosition().x;
        // Yaw at press time; Update applies the whole drag to this base instead of adding per
        // frame.
        base_rotation = hero_platform.transform.localEulerAngles.y;
        rotation_processing = true;
    }

    /// <summary>
    /// Clears both flags, so Update does nothing until the next OnMouseDown.
    /// </summary>
    private void onMouseUp()
    {
        MyInput.resetTouch();
        was_down = false;
        rotation_processing = false;
    }

    private void switchAnimation()
    {
        // Cleared first, so Update calls this once per press even when an early return follows.
        was_down = false;

        if (bac == null)
        {
            return;
        }

        if ((Time.time - time_on_down) > 1)
        {
            // Если нажатие длится более 1 секунды то при отпускании персонаж не должен играть анимацию
            return;
        }

        // A tap counts toward the series only if the previous handled tap was at most 1 second
        // ago.
        if ((Time.time - prev_time_animation_switched) <= 1)
        {
            // Если нажатие сразу же повторяется за прошлым касанием
            stopRotationCoroutine();

            // The threshold is rerolled on every tap; the int overload of Random.Range excludes
            // its upper bound, so it lies between 10 and 14. Trace: a slow tap sets the count to
            // 0, a quick second tap makes it 1 and plays nothing, and a third makes it 2 and plays
            // the damage animation.
            if (++damage_touch_count >= UnityEngine.Random.Range(10, 15))
            {
                // Если 10-15 касаний подряд Герой умирает
                damage_touch_count = 0;
                bac.playDeathAnimation();
            }
            else if (damage_touch_count > 1)
            {
                Dbg.log("Rotate3DChar.switchAnimation() playreceivedamage", true);
                bac.playReceiveDamageAnimation();
            }
        }
        else
        {
            // Есои нажали первый раз выбрать случайную анимацию
            damage_touch_count = 0;
            // A random animation starts only when nothing is playing, so a slow tap does not cut
            // off a running one.
            if (!bac.animationInProcess())
            {
                bac.playRandomAnimation();
            }
        }

        // Updated after each handled tap, so a series lasts as long as each tap comes within 1
        // second of the last.
        prev_time_animation_switched = Time.time;
    }

    /// <summary>
    /// Работа с перемещением
    /// </summary>
    private void Update()
    {
        if (was_down)
        {
            if (rotation_processing)
            {
                // Передвижение мыши во время клика по Герою
                if (MyInput.isDown())
                {
                    // Поворот тела Героя по смещению указателя
                    delta = MyInput.getPosition().x - base_x;
                    Vector3 angles = hero_platform.transform.localEulerAngles;
                    // Yaw is the base minus the offset: with base_rotation 10 and the pointer
                    // moved 30 to the right, yaw becomes -20.
                    hero_platform.transform.localEulerAngles = new Vector3(angles.x, (base_rotation - delta), angles.z);
                }
                else
                {
                    onMouseUp();
                    // A release with under 5 of horizontal movement counts as a tap; a larger move
                    // was a drag and plays nothing.
                    if (Mathf.Abs(delta) < 5)
                    {
                        switchAnimation();
                    }
                }
            }
            else
            {
                switchAnimation();
            }
        }
    }

    public void setColliderPositionZ(float pos_z)
    {
        // Needs a BoxCollider on this object, the collider through which Unity delivers
        // OnMouseDown; only the center z changes.
        BoxCollider collider = GetComponent<BoxCollider>();
        collider.center = new Vector3(collider.center.x, collider.center.y, pos_z);
    }
}
