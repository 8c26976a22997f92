using UnityEngine;

/// <summary>
/// Plays a hero model's animations; without animation clips each is a log line.
/// </summary>
public class BrigadeAnimController : MonoBehaviour
{
    public bool animationInProcess() { return false; }
    public bool isDeathInProcess() { return false; }
    public void playDeathAnimation() { Dbg.logFormat("BrigadeAnimController.playDeathAnimation()   {0}", name); }
    public void playRandomAnimation() { Dbg.logFormat("BrigadeAnimController.playRandomAnimation()   {0}", name); }
    public void playReceiveDamageAnimation() { Dbg.logFormat("BrigadeAnimController.playReceiveDamageAnimation()   {0}", name); }
    public void setColliderState(bool is_enabled) { }
}
