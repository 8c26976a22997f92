/// <summary>
/// Contract for objects that expose a readable and settable integer id.
/// </summary>
public interface IHasID
{
    int id { get; set; }
}
