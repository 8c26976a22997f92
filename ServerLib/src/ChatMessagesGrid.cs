/*
 * Stacks chat elements upward in a vertical list and keeps a tk2d scrollable area's content length
 * equal to their total height. Each added element is placed at the running height, and setScroll
 * moves the grid down by that height from the local y captured on the first add. attachScroll must
 * run before the first addElement, since changeHeight writes to the attached scroll view.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatMessagesGrid : MonoBehaviour {
    public interface IGridElement {
        float height {get;}
        Vector3 position {get;set;}
        void despawn();
    }

    private readonly List<IGridElement> elements = new List<IGridElement>();
    private tk2dUIScrollableArea scroll_view;
    private float cur_height;
    /// <summary>
    /// NaN marks the start y as not yet captured; the first addElement records the grid's local y,
    /// and later adds keep it.
    /// </summary>
    private float y_start = float.NaN;
    
    public float curHeight {
        get {return cur_height;}
    }
    
    public void addElement(IGridElement element) {
        if(float.IsNaN(y_start)) {
            y_start = this.transform.localPosition.y;
        }

        elements.Add(element);
        placeElement(element);
    }

    private void placeElement(IGridElement element) {
        // The 10-unit gap goes only between elements: heights 20 then 30 put the first at 0, the
        // second at 30, and cur_height ends at 60.
        if(cur_height > 0) {
            cur_height += 10;
        }
        element.position = new Vector3(0, cur_height);
        changeHeight(cur_height+element.height);
    }

    private void changeHeight(float value) {
        cur_height = value;
        scroll_view.ContentLength = cur_height;
        // The grid is re-anchored only when the view sits near its start or the height is zero;
        // otherwise the current scroll position is left as it is.
        if(scroll_view.Value < 0.01f || cur_height == 0) {
            setScroll(scroll_view);
        }
    }

    public void despawnAll() {
        foreach(var element in elements) {
            element.despawn();
        }
    
        elements.Clear();
        cur_height = 0;
    }

    public void setScroll(tk2dUIScrollableArea scroll_view) {
        var position = transform.localPosition;
        position.y = y_start - cur_height;
        transform.localPosition = position;
    }

    public void attachScroll(tk2dUIScrollableArea scroll_view) {
        this.scroll_view = scroll_view;
        scroll_view.OnScroll += setScroll;
    }
}
