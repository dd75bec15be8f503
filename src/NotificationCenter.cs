using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Observer hub: PostNotification calls, on every live observer of a notification, the method
/// named like it (e.g. EndAutoWalk(Notification)).
/// </summary>
public class NotificationCenter : MonoBehaviour
{
    private static NotificationCenter defaultCenter;
    private Dictionary<NotificationEnum, List<Component>> observers = new Dictionary<NotificationEnum, List<Component>>();

    public static NotificationCenter DefaultCenter()
    {
        if (defaultCenter == null)
        {
            defaultCenter = new GameObject("Default Notification Center").AddComponent<NotificationCenter>();
        }
        return defaultCenter;
    }

    public void AddObserver(Component observer, NotificationEnum name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            list = new List<Component>();
            observers.Add(name, list);
        }
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    public void PostNotification(Component sender, NotificationEnum name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        // Destroyed observers compare equal to null and are dropped.
        list.RemoveAll(o => o == null);
        Notification note = new Notification(sender, name.ToString());
        foreach (Component observer in list.ToArray())
        {
            observer.SendMessage(note.name, note);
        }
    }
}
