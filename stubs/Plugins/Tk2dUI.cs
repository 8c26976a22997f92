// Stand-in for 2D Toolkit (headless): the UI components; presses come from the host instead of touches.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown;
    public event Action OnUp;
    public event Action OnRelease;
    public event Action OnClick;

    // The prefab's wiring of a click to a method of its target (tk2d's SendMessage).
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "";

    // A whole press and release over the item, for the host; false when the item is off.
    public bool Press()
    {
        if (!enabled || !gameObject.activeInHierarchy) return false;
        if (OnDown != null) OnDown();
        if (OnUp != null) OnUp();
        if (OnRelease != null) OnRelease();
        if (OnClick != null) OnClick();
        if (sendMessageTarget != null && SendMessageOnClickMethodName != "")
            foreach (MonoBehaviour mb in sendMessageTarget.GetComponents<MonoBehaviour>())
                mb.GetType().GetMethod(SendMessageOnClickMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(mb, null);
        return true;
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public GameObject contentContainer;
    public float VisibleAreaLength;
    public float ContentLength;
    float value;

    public event Action<tk2dUIScrollableArea> OnScroll;

    public float Value
    {
        get { return value; }
        set
        {
            if (this.value != value)
            {
                this.value = value;
                if (OnScroll != null) OnScroll(this);
            }
        }
    }
}

public class tk2dUITextInput : MonoBehaviour
{
    public string emptyDisplayText = "";
    // 2D Toolkit's default limit; text past it is cut.
    public int maxCharacterLength = 30;
    string text = "";

    public event Action<tk2dUITextInput> OnTextChange;

    public string Text
    {
        get { return text; }
        set
        {
            if (text != value)
            {
                text = value ?? "";
                if (text.Length > maxCharacterLength) text = text.Substring(0, maxCharacterLength);
                if (OnTextChange != null) OnTextChange(this);
            }
        }
    }
}

// A group of tabs, one selected: a change of the selected index is reported by OnChange, and once
// at the start, as the group sets its first tab up.
public class tk2dUIToggleButtonGroup : MonoBehaviour
{
    int selected_index;

    public event Action<tk2dUIToggleButtonGroup> OnChange;

    public int SelectedIndex
    {
        get { return selected_index; }
        set
        {
            if (selected_index != value)
            {
                selected_index = value;
                if (OnChange != null) OnChange(this);
            }
        }
    }

    void Start() { if (OnChange != null) OnChange(this); }
}

public class tk2dUIMask : MonoBehaviour { }

public class tk2dUITweenItem : MonoBehaviour
{
    // The press-down scale tween; nothing is drawn, so nothing moves.
    public void ButtonDown() { }
}

// A slider of labelled steps that reports a change by SendMessage to its target. Its title and
// the label of its step are shown by the text meshes Title and Value; a tap on it moves it one
// step on, wrapping, as a drag would.
public class tk2dSteppedSlider : MonoBehaviour
{
    public GameObject SendMessageTarget;
    public string SendMessageOnScrollMethodName = "";
    List<string> values = new List<string>();
    int step;

    void Awake()
    {
        GetComponent<tk2dUIItem>().OnClick += () =>
        {
            if (values.Count == 0) return;
            initSteppedSliderValue((step + 1) % values.Count);
            foreach (MonoBehaviour mb in SendMessageTarget.GetComponents<MonoBehaviour>())
                mb.GetType().GetMethod(SendMessageOnScrollMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(int) }, null)?.Invoke(mb, new object[] { step });
        };
    }

    public void initializeSlider(string title, int step_count, List<string> values, bool inverse)
    {
        this.values = new List<string>(values);
        transform.Find("Title").GetComponent<tk2dTextMesh>().text = title;
        initSteppedSliderValue(step);
    }

    public void initSteppedSliderValue(int value)
    {
        step = value;
        transform.Find("Value").GetComponent<tk2dTextMesh>().text = step >= 0 && step < values.Count ? values[step] : "";
    }
}
