using UnityEngine;

/// <summary>
/// The viewer's raid tickets.
/// </summary>
public class TicketAvaCountUI : MonoBehaviour
{
    public void setRaidTickets()
    {
        transform.Find("TextCount").GetComponent<tk2dTextMesh>().text = GlobalCache.p_viewer.person_tickets_info.raid_tickets.ToString();
    }
}
