// Stand-in for 2D Toolkit (headless): the UI components; presses come from the host instead of touches.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown;
    public event Action OnUp;
    public event Action OnRelease;
    public event Action OnClick;

    // A whole press and release over the item, for the host; false when the item is off.
    public bool Press()
    {
        if (!enabled || !gameObject.activeInHierarchy) return false;
        OnDown?.Invoke();
        OnUp?.Invoke();
        OnRelease?.Invoke();
        OnClick?.Invoke();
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
        set { if (this.value != value) { this.value = value; OnScroll?.Invoke(this); } }
    }
}

public class tk2dUITextInput : MonoBehaviour
{
    public string emptyDisplayText = "";
    public int maxCharacterLength;
    string text = "";

    public event Action<tk2dUITextInput> OnTextChange;

    public string Text
    {
        get { return text; }
        set { if (text != value) { text = value ?? ""; OnTextChange?.Invoke(this); } }
    }
}

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
    public int SelectedIndex;
}

public class tk2dUIMask : MonoBehaviour { }

public class tk2dUITweenItem : MonoBehaviour
{
    // The press-down scale tween; nothing is drawn, so nothing moves.
    public void ButtonDown() { }
}

// A slider of labelled steps that reports a change by SendMessage to its target; nobody drags it
// here and nothing is drawn, so its labels and step have no reader.
public class tk2dSteppedSlider : MonoBehaviour
{
    public GameObject SendMessageTarget;
    public string SendMessageOnScrollMethodName = "";

    public void initializeSlider(string title, int step_count, List<string> values, bool inverse) { }

    public void initSteppedSliderValue(int value) { }
}
