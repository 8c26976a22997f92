using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dialog's tabs (Tablit0, ...): a tap selects its tab; each change goes to the target's onChange.
/// </summary>
public class SubTitle : MonoBehaviour
{
    public GameObject sendMessageTarget;

    void Awake()
    {
        tk2dUIToggleButtonGroup tb_group = GetComponent<tk2dUIToggleButtonGroup>();
        tb_group.OnChange += group => sendMessageTarget.SendMessage("onChange", group.SelectedIndex);
        for (int i = 0; i < transform.childCount; ++i)
        {
            int idx = i;
            transform.GetChild(i).gameObject.AddComponent<tk2dUIItem>().OnClick += () => tb_group.SelectedIndex = idx;
        }
    }

    public void renameTabs(List<string> words)
    {
        for (int i = 0; i < words.Count; ++i)
            transform.Find("Tablit" + i + "/Name").GetComponent<tk2dTextMesh>().text = words[i];
    }
}
