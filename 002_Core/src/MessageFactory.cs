/*
 * Static registry that maps each message id to one handler. AndroidCallUnity.CallQuery dispatches
 * through it, registering an id again replaces the old handler, and an id with no handler only
 * logs a warning.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MessageFactory
{
    static Dictionary<short, Action<AndroidMessage>> m_msgCallback = new Dictionary<short, Action<AndroidMessage>>();

    public static void init() { }

    public static void RegisterMessageCallback(short ID, Action<AndroidMessage> Callback)
    {
        if (m_msgCallback.ContainsKey(ID))
        {
            m_msgCallback[ID] = Callback;
        }
        else
        {
            m_msgCallback.Add(ID, Callback);
        }
    }

    public static void RemoveMessageCallback(short ID)
    {
        if (m_msgCallback.ContainsKey(ID))
        {
            m_msgCallback.Remove(ID);
        }
    }

    public static void MessageCallback(short ID, AndroidMessage message)
    {
        if (m_msgCallback.ContainsKey(ID))
        {
            // The handler runs synchronously inside the dispatch call, so any exception it throws
            // propagates to the caller.
            m_msgCallback[ID].Invoke(message);
        }
        else
        {
            Print.LogWarning("[MessageFactory.MessageCallback]Message [" + ID + "] has no callback function!");
        }
    }


}
