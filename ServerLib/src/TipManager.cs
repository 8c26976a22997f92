using System;
using UnityEngine;

/// <summary>
/// Shows tooltips from the "Dlg" pool.
/// </summary>
public class TipManager : SingletonMonoBehaviour<TipManager>
{
    /// <summary>
    /// Shows a message for a few seconds.
    /// </summary>
    public void AddTooltipMessage(string message)
    {
        Dbg.logFormat("TipManager.AddTooltipMessage( {0} )", message);
        TooltipInfo tip = PoolManager.Pools["Dlg"].Spawn((GameObject)Resources.Load("Tooltips/TooltipInfo")).GetComponent<TooltipInfo>();
        tip.init(message, Vector3.zero);
        StartCoroutine(closeTipLater(tip));
    }

    private System.Collections.IEnumerator closeTipLater(TooltipInfo tip)
    {
        yield return new WaitForSeconds(3f);
        tip.closeTip();
    }

    /// <summary>
    /// Shows the description beside the pressed item until the item is released.
    /// </summary>
    public TooltipDynamicInfoUI AddTooltipInfo(string descr, tk2dUIItem ui_item)
    {
        Dbg.logFormat("TipManager.AddTooltipInfo( {0} )", descr);
        TooltipInfo tip = PoolManager.Pools["Dlg"].Spawn((GameObject)Resources.Load("Tooltips/TooltipInfo")).GetComponent<TooltipInfo>();
        tip.init(descr, ui_item.transform.position);
        Action close = null;
        close = () =>
        {
            ui_item.OnRelease -= close;
            tip.closeTip();
        };
        ui_item.OnRelease += close;
        return tip.GetComponent<TooltipDynamicInfoUI>();
    }

    public bool AnyTipOpened { get { return FindObjectsOfType(typeof(TooltipInfo)).Length > 0; } }

    public void closeTip()
    {
        foreach (TooltipInfo tip in FindObjectsOfType(typeof(TooltipInfo)))
            tip.closeTip();
    }

    // A tip that stays until closed, at a place.
    public void AddTooltipInfoStatic(string descr, Vector3 pos)
    {
        Dbg.logFormat("TipManager.AddTooltipInfoStatic( {0} )", descr);
        PoolManager.Pools["Dlg"].Spawn((GameObject)Resources.Load("Tooltips/TooltipInfo")).GetComponent<TooltipInfo>().init(descr, pos);
    }

    public void closeStaticTip() { closeTip(); }
}
