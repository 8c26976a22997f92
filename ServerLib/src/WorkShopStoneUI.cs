/*
 * One stone button in the workshop panel, bound by init to a stone type and an index. It shows the
 * player's count of that stone from the global cache and pulses a plus icon on enable while free
 * workshop slots exist. On click it rises to a selected position and tells the workshop panel
 * which stone was chosen. The panel moves the selection with tweenToOriginal and tweenToSelected,
 * and OnDisable resets scale, position, highlight and selection so the button reappears at rest.
 */
using UnityEngine;

public class WorkShopStoneUI : MonoBehaviour
{    
    tk2dTextMesh tm_count = null;
    tk2dUIItem uiitem = null;
    ParticleUIBase particle_ui = null;
    tk2dSlicedSprite ss_icon = null;
    GameObject go_plus = null;
    GameObject hight_light = null;

    /// <summary>
    /// Index into the panel's stone array, passed back on click so the panel knows which stone to
    /// lower later.
    /// </summary>
    int number = 0;

    bool is_selected = false;
    /// <summary>
    /// Keeps OnEnable from refreshing the count before Start; on the first enable the count comes
    /// from Start instead.
    /// </summary>
    bool is_started = false;

    Vector3 original_scale = Vector3.zero;
    Vector3 original_pos = Vector3.zero;
    Vector3 selected_pos = Vector3.zero;

    StoneType stone_type = StoneType.STONE_TYPE_UNKNOWN;

    public StoneType stoneType
    {
        get { return stone_type; }
    }

    void Awake()
    {
        tm_count = GetComponentInChildren<tk2dTextMesh>();
        ss_icon = transform.Find("Ava").GetComponent<tk2dSlicedSprite>();
        particle_ui = transform.Find("ParticleRoot").GetComponent<ParticleUIBase>();
        go_plus = transform.Find("CountCont/Plus").gameObject;
        hight_light = transform.Find("HightLight").gameObject;
        
        original_scale = ss_icon.transform.localScale;

        original_pos = transform.localPosition;
        // Selected position keeps the resting x and sets local y to 30; z becomes 0 through the
        // Vector2 conversion.
        selected_pos = new Vector2(original_pos.x, 30f);

        uiitem = GetComponent<tk2dUIItem>();
        uiitem.OnClick += onClick;

        hight_light.SetActive(false);
    }

    void OnEnable()
    {
        if (is_started)
        {
            setCount();
        }

        // The plus pulse runs on every enable while the player has a free workshop slot.
        if (GlobalCache.p_viewer.works.hasFreeWorkshopSlots())
        {
            tweenPlusIcon();
        }
    }

    void Start()
    {
        // The icon is chosen from stone_type, so init must have run before Start.
        Managers.spriteHelper().setSpriteStoneFromId(ss_icon, (byte)stone_type);
        setCount();

        is_started = true;
    }

    void OnDisable()
    {
        if (particle_ui != null)
        {
            particle_ui.despawnParticle();
        }

        // Restores the values captured in Awake, so a tween stopped partway does not leave the
        // icon scaled or the button raised.
        ss_icon.transform.localScale = original_scale;
        transform.localPosition = original_pos;
        go_plus.transform.localScale = Vector3.one;

        hight_light.SetActive(false);

        is_selected = false;
    }

    public void init(StoneType stone_type, int number)
    {
        this.stone_type = stone_type;
        this.number = number;
    }

    public bool checkStoneType(StoneType stone_type)
    {
        return stone_type == this.stone_type;
    }

    void setCount()
    {
        int cnt = GlobalCache.p_viewer.stones_info.getStoneCount(stone_type);
        tm_count.text = string.Format("{0}", cnt);
    }

    public void animCount()
    {
        // Same count refresh as setCount, followed by feedback: the icon scales up to 1.2 and
        // back, sparks spawn and a sound plays.
        int cnt = GlobalCache.p_viewer.stones_info.getStoneCount(stone_type);
        tm_count.text = string.Format("{0}", cnt);

        StartCoroutine(TweenUI.scaleOriginalToNewAndBack(ss_icon.gameObject, original_scale.x, 1.2f, 0.3f, 0.3f, 0f, 0.1f));

        if (particle_ui != null)
        {
            particle_ui.spawnParticle(ParticleUIIds.SPARK_WORKSHOP, "SceneLayer", 2);
        }

        Managers.audioManager().playUI(SoundUIId.INSERT_AMULET);
    }

    public void tweenPlusIcon()
    {
        // Pulses from the plus icon's current scale; OnDisable resets that scale to one.
        StartCoroutine(TweenUI.scaleOriginalToNewAndBack(go_plus, go_plus.transform.localScale.x, 2f, 0.2f, 0.2f, 0.2f, 0f));
    }

    public void showPlusIcon(bool show)
    {
        go_plus.SetActive(show);
    }

    public void tweenToOriginal()
    {
        // is_selected is cleared at once, but the highlight is hidden only when the move finishes.
        is_selected = false;
        StartCoroutine(TweenUI.tweenGameObjInLocalPos(gameObject,
                                                      transform.localPosition,
                                                      original_pos,
                                                      0.1f,
                                                      0f,
                                                      () => { hight_light.SetActive(false); }));
    }

    public void tweenToSelected()
    {
        is_selected = true;

        // Always starts from original_pos rather than the current position, so a stone already
        // moving jumps back to rest first.
        StartCoroutine(TweenUI.tweenGameObjInLocalPos(gameObject,
                                                      original_pos,
                                                      selected_pos, 
                                                      0.1f, 
                                                      0f, 
                                                      () => { hight_light.SetActive(true); }));
    }

    void onClick()
    {
        // Clicking the stone that is already raised does nothing.
        if (is_selected) return;

        tweenToSelected();
        Managers.workshopPanel().setSelectedStone(number, stone_type);
    }
}
