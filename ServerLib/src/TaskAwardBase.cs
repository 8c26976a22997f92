using System.Collections.Generic;

/// <summary>
/// An award: its kind and count.
/// </summary>
public class TaskAwardBase
{
    public TaskAwardType task_award_type;
    public int count;

    /// <summary>
    /// A byte count, then each award's type byte and Int32 count.
    /// </summary>
    public static List<TaskAwardBase> listFromBytes(MyBinaryReader bytes)
    {
        List<TaskAwardBase> list = new List<TaskAwardBase>();
        for (int i = bytes.ReadByte(); i > 0; i--)
            list.Add(new TaskAwardBase { task_award_type = (TaskAwardType)bytes.ReadByte(), count = bytes.ReadInt32() });
        return list;
    }
}
