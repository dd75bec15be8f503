using System;
using UnityEngine;

/*
 * Notification
 *
 * data about the notification of the observer pattern we're using here
 */
public class Notification
{

    //
    // Variables
    //

    // the sender of this notification
    public Component sender;

    /// <summary>
    /// name identifies the kind of notification, and data carries an optional payload.
    /// </summary>
    public string name;
    public System.Object data;

    //
    // Constructors
    //

    public Notification(Component aSender, string aName)
    {
        sender = aSender;
        name = aName;
        // The two-argument form always sends no payload.
        data = null;
    }

    public Notification(Component aSender, string aName, System.Object aData)
    {
        sender = aSender;
        name = aName;
        data = aData;
    }
}
