using System;
using System.Collections.Generic;

/// <summary>
/// Hands events raised on the socket threads over to the main thread: invoke queues them,
/// processEvents (called every frame) runs them.
/// </summary>
public static class ClientEventManagerBase
{
    static readonly Queue<Action> queue = new Queue<Action>();

    public static void invoke(Action action)
    {
        lock (queue)
        {
            queue.Enqueue(action);
        }
    }

    public static void invoke<T>(Action<T> event_action, T arg)
    {
        if (event_action != null)
            invoke(() => event_action(arg));
    }

    public static void processEvents()
    {
        while (true)
        {
            Action action;
            lock (queue)
            {
                if (queue.Count == 0)
                    return;
                action = queue.Dequeue();
            }
            action();
        }
    }
}
