/// <summary>
/// Contract for a scrollable object with a single argument-free click action.
/// </summary>
public interface IScrollableGameObject
{
    void click();
}
