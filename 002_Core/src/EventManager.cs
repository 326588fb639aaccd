/*
 * Routes integer-keyed events to typed Action listeners taking zero to four arguments, in two
 * separate static registries: a flat one keyed by event ID, and a grouped one keyed by group ID
 * and then event ID. Each slot holds one multicast delegate. AddEventListener first checks that
 * the handler's exact delegate type matches what the slot already holds, then combines the handler
 * in. RemoveEventListener subtracts a handler and drops the slot once the delegate becomes null.
 * TriggerEvent looks up a slot, splits it into its invocation list and calls each entry with the
 * given arguments. Both registries are static, so every caller in the process shares them.
 */
using System;
using System.Collections.Generic;

public class EventManager {
    /// <summary>
    /// Grouped registry: group ID to an inner map of event ID to combined delegate. An inner map is
    /// created on the first add for its group and stays, even when empty, after its last event is
    /// removed.
    /// </summary>
    private static Dictionary<int, Dictionary<int, Delegate>> s_grouplistenerDic = new Dictionary<int, Dictionary<int, Delegate>>();

    /// <summary>
    /// Flat registry: event ID to the combined delegate of every listener for that ID. One ID holds
    /// only one delegate type at a time.
    /// </summary>
    private static Dictionary<int, Delegate> s_listenerDic = new Dictionary<int, Delegate>();

    /// <summary>
    /// Empties both registries, whereas ClearListener and ClearGroupListener each empty only one.
    /// </summary>
    public static void ClearAllLitener() {
        s_listenerDic.Clear();
        s_grouplistenerDic.Clear();
    }

    #region 【每个界面一个消息组】

    /// <summary>
    /// Drops every flat listener at once; grouped listeners stay registered.
    /// </summary>
    public static void ClearListener() {
        s_listenerDic.Clear();
    }

    /// <summary>
    /// Calls each flat listener of eventID with no arguments, and does nothing for an unregistered
    /// ID. GetInvocationList returns a copied array, so handlers that add or remove listeners
    /// during the call do not change which ones run this time.
    /// </summary>
    public static void TriggerEvent(int eventID) {
        Delegate d;
        if (s_listenerDic.TryGetValue(eventID, out d)) {
            if (d == null) {
                return;
            }
            Delegate[] dd = d.GetInvocationList();
            for (int i = 0; i < dd.Length; i++) {
                // If the stored delegate is not a plain Action (say the ID was registered with
                // Action<int>), the cast yields null. An error is then logged and the remaining
                // listeners are skipped, with no exception thrown.
                Action action = dd[i] as Action;
                if (action == null) {
                    Print.LogError("Event Listener is Null");
                    return;
                }
                action();
            }
        }
    }

    /// <summary>
    /// The stored type must be exactly Action&lt;T&gt; for the T inferred at the call site, so a
    /// call passing an int finds Action&lt;int&gt; listeners but not Action&lt;long&gt; ones.
    /// </summary>
    public static void TriggerEvent<T>(int eventID, T arg1) {
        Delegate d;
        if (s_listenerDic.TryGetValue(eventID, out d)) {
            if (d == null) {
                return;
            }
            Delegate[] dd = d.GetInvocationList();
            for (int i = 0; i < dd.Length; i++) {
                Action<T> action = dd[i] as Action<T>;
                if (action == null) {
                    Print.LogError("Event Listener is Null");
                    return;
                }
                action(arg1);
            }
        }
    }

    public static void TriggerEvent<T, U>(int eventID, T arg1, U arg2) {
        Delegate d;
        if (s_listenerDic.TryGetValue(eventID, out d)) {
            if (d == null) {
                return;
            }
            Delegate[] dd = d.GetInvocationList();
            for (int i = 0; i < dd.Length; i++) {
                Action<T, U> action = dd[i] as Action<T, U>;
                if (action == null) {
                    Print.LogError("Event Listener is Null");
                    return;
                }
                action(arg1, arg2);
            }
        }
    }

    public static void TriggerEvent<T, U, V>(int eventID, T arg1, U arg2, V arg3) {
        Delegate d;
        if (s_listenerDic.TryGetValue(eventID, out d)) {
            if (d == null) {
                return;
            }
            Delegate[] dd = d.GetInvocationList();
            for (int i = 0; i < dd.Length; i++) {
                Action<T, U, V> action = dd[i] as Action<T, U, V>;
                if (action == null) {
                    Print.LogError("Event Listener is Null");
                    return;
                }
                action(arg1, arg2, arg3);
            }
        }
    }

    public static void TriggerEvent<T, U, V, W>(int eventID, T arg1, U arg2, V arg3, W arg4) {
        Delegate d;
        if (s_listenerDic.TryGetValue(eventID, out d)) {
            if (d == null) {
                return;
            }
            Delegate[] dd = d.GetInvocationList();
            for (int i = 0; i < dd.Length; i++) {
                Action<T, U, V, W> action = dd[i] as Action<T, U, V, W>;
                if (action == null) {
                    Print.LogError("Event Listener is Null");
                    return;
                }
                action(arg1, arg2, arg3, arg4);
            }
        }
    }



    /// <summary>
    /// OnListenerAdding must run first. It creates the key, so the indexer read on the next line
    /// cannot throw, and it rejects a mismatched type before anything changes.
    /// </summary>
    public static void AddEventListener(int eventID, Action handler) {
        OnListenerAdding(eventID, handler);
        // Adding a handler to a null delegate yields just that handler, so the first add for an ID
        // stores the handler alone. Adding the same handler twice makes it run twice per trigger.
        s_listenerDic[eventID] = (Action)s_listenerDic[eventID] + handler;
    }

    public static void AddEventListener<T>(int eventID, Action<T> handler) {
        OnListenerAdding(eventID, handler);
        s_listenerDic[eventID] = (Action<T>)s_listenerDic[eventID] + handler;
    }

    public static void AddEventListener<T, U>(int eventID, Action<T, U> handler) {
        OnListenerAdding(eventID, handler);
        s_listenerDic[eventID] = (Action<T, U>)s_listenerDic[eventID] + handler;
    }

    public static void AddEventListener<T, U, V>(int eventID, Action<T, U, V> handler) {
        OnListenerAdding(eventID, handler);
        s_listenerDic[eventID] = (Action<T, U, V>)s_listenerDic[eventID] + handler;
    }

    public static void AddEventListener<T, U, V, W>(int eventID, Action<T, U, V, W> handler) {
        OnListenerAdding(eventID, handler);
        s_listenerDic[eventID] = (Action<T, U, V, W>)s_listenerDic[eventID] + handler;
    }

    /// <summary>
    /// Makes sure the slot exists. If the slot already holds listeners, their runtime delegate type
    /// must equal the new one's exactly, or this throws. A throw can only happen when the slot
    /// already existed, so a failed add changes nothing.
    /// </summary>
    private static void OnListenerAdding(int eventID, Delegate listener) {
        if (!s_listenerDic.ContainsKey(eventID)) {
            s_listenerDic.Add(eventID, null); //委托类型不明确，临时赋值为null
        }
        Delegate d = s_listenerDic[eventID];
        if ((d != null) && (d.GetType() != listener.GetType())) {
            throw new Exception(string.Format("Try to add not correct event {0}. Current type is {1}, adding type is {2}.", eventID, d.GetType().Name, listener.GetType().Name));
        }
    }



    /// <summary>
    /// Returns quietly for an ID that was never added. Removing a handler that is not in the list
    /// leaves the delegate as it was.
    /// </summary>
    public static void RemoveEventListener(int eventID, Action handler) {
        if (OnListenerRemoving(eventID, handler)) {
            // Subtraction removes the last matching occurrence of the handler. Removing the only
            // listener gives null, which OnListenerRemoved then uses to delete the key.
            s_listenerDic[eventID] = (Action)s_listenerDic[eventID] - handler;
            OnListenerRemoved(eventID);
        }
    }

    public static void RemoveEventListener<T>(int eventID, Action<T> handler) {
        if (OnListenerRemoving(eventID, handler)) {
            s_listenerDic[eventID] = (Action<T>)s_listenerDic[eventID] - handler;
            OnListenerRemoved(eventID);
        }
    }

    public static void RemoveEventListener<T, U>(int eventID, Action<T, U> handler) {
        if (OnListenerRemoving(eventID, handler)) {
            s_listenerDic[eventID] = (Action<T, U>)s_listenerDic[eventID] - handler;
            OnListenerRemoved(eventID);
        }
    }

    public static void RemoveEventListener<T, U, V>(int eventID, Action<T, U, V> handler) {
        if (OnListenerRemoving(eventID, handler)) {
            s_listenerDic[eventID] = (Action<T, U, V>)s_listenerDic[eventID] - handler;
            OnListenerRemoved(eventID);
        }
    }

    public static void RemoveEventListener<T, U, V, W>(int eventID, Action<T, U, V, W> handler) {
        if (OnListenerRemoving(eventID, handler)) {
            s_listenerDic[eventID] = (Action<T, U, V, W>)s_listenerDic[eventID] - handler;
            OnListenerRemoved(eventID);
        }
    }

    /// <summary>
    /// Returns false when the ID has no slot, so callers skip the subtraction. It throws on a type
    /// mismatch just as adding does, so removing an Action&lt;int&gt; from an ID holding
    /// Action&lt;string&gt; is an error rather than a no-op.
    /// </summary>
    private static bool OnListenerRemoving(int eventID, Delegate listener) {
        if (!s_listenerDic.ContainsKey(eventID)) {
            return false;
        }
        Delegate d = s_listenerDic[eventID];
        if ((d != null) && (d.GetType() != listener.GetType())) {
            throw new Exception(string.Format("Remove listener {0}\" failed, Current type is {1}, adding type is {2}.", eventID, d.GetType(), listener.GetType()));
        }
        return true;
    }
    /// <summary>
    /// Deletes the key once its delegate is null, so the flat registry keeps no empty slots.
    /// </summary>
    private static void OnListenerRemoved(int eventID) {
        if (s_listenerDic.ContainsKey(eventID) && s_listenerDic[eventID] == null) {
            s_listenerDic.Remove(eventID);
        }
    }


    #endregion

    #region 【消息中心处理】

    /// <summary>
    /// Drops every group and all its listeners; flat listeners stay intact.
    /// </summary>
    public static void ClearGroupListener() {
        s_grouplistenerDic.Clear();
    }

    /// <summary>
    /// An unknown group or event ID does nothing. Otherwise the same snapshot, cast and
    /// log-and-stop dispatch runs within this group only. A call with two int arguments, such as
    /// TriggerEvent(3, 7), binds to this non-generic overload and treats 3 as a group ID;
    /// TriggerEvent&lt;int&gt;(3, 7) selects the flat one-argument form instead.
    /// </summary>
    public static void TriggerEvent(int groupID,int eventID) {
        if (!s_grouplistenerDic.ContainsKey(groupID)) {
            return;
        }
        Delegate d;
        if (s_grouplistenerDic[groupID].TryGetValue(eventID, out d)) {
            if (d == null) {
                return;
            }
            Delegate[] dd = d.GetInvocationList();
            for (int i = 0; i < dd.Length; i++) {
                Action action = dd[i] as Action;
                if (action == null) {
                    Print.LogError("Event Listener is Null");
                    return;
                }
                action();
            }
        }
    }

    /// <summary>
    /// The grouped forms add a leading int, so overload resolution prefers them when the first two
    /// arguments are ints. TriggerEvent(1, 2, x) takes 1 as the group, not as a flat event with two
    /// arguments.
    /// </summary>
    public static void TriggerEvent<T>(int groupID,int eventID, T arg1) {
        if (!s_grouplistenerDic.ContainsKey(groupID)) {
            return;
        }
        Delegate d;
        if (s_grouplistenerDic[groupID].TryGetValue(eventID, out d)) {
            if (d == null) {
                return;
            }
            Delegate[] dd = d.GetInvocationList();
            for (int i = 0; i < dd.Length; i++) {
                Action<T> action = dd[i] as Action<T>;
                if (action == null) {
                    Print.LogError("Event Listener is Null");
                    return;
                }
                action(arg1);
            }
        }
    }
    public static void TriggerEvent<T, U>(int groupID, int eventID, T arg1, U arg2) {
        if (!s_grouplistenerDic.ContainsKey(groupID)) {
            return;
        }
        Delegate d;
        if (s_grouplistenerDic[groupID].TryGetValue(eventID, out d)) {
            if (d == null) {
                return;
            }
            Delegate[] dd = d.GetInvocationList();
            for (int i = 0; i < dd.Length; i++) {
                Action<T, U> action = dd[i] as Action<T, U>;
                if (action == null) {
                    Print.LogError("Event Listener is Null");
                    return;
                }
                action(arg1, arg2);
            }
        }
    }

    public static void TriggerEvent<T, U, V>(int groupID, int eventID, T arg1, U arg2, V arg3) {
        if (!s_grouplistenerDic.ContainsKey(groupID)) {
            return;
        }
        Delegate d;
        if (s_grouplistenerDic[groupID].TryGetValue(eventID, out d)) {
            if (d == null) {
                return;
            }
            Delegate[] dd = d.GetInvocationList();
            for (int i = 0; i < dd.Length; i++) {
                Action<T, U, V> action = dd[i] as Action<T, U, V>;
                if (action == null) {
                    Print.LogError("Event Listener is Null");
                    return;
                }
                action(arg1, arg2, arg3);
            }
        }
    }

    public static void TriggerEvent<T, U, V, W>(int groupID, int eventID, T arg1, U arg2, V arg3, W arg4) {
        if (!s_grouplistenerDic.ContainsKey(groupID)) {
            return;
        }
        Delegate d;
        if (s_grouplistenerDic[groupID].TryGetValue(eventID, out d)) {
            if (d == null) {
                return;
            }
            Delegate[] dd = d.GetInvocationList();
            for (int i = 0; i < dd.Length; i++) {
                Action<T, U, V, W> action = dd[i] as Action<T, U, V, W>;
                if (action == null) {
                    Print.LogError("Event Listener is Null");
                    return;
                }
                action(arg1, arg2, arg3, arg4);
            }
        }
    }



    /// <summary>
    /// OnListenerAdding creates both dictionary levels first, so the double indexer below always
    /// finds a key.
    /// </summary>
    public static void AddEventListener(int groupID, int eventID, Action handler) {
        OnListenerAdding(groupID, eventID, handler);
        s_grouplistenerDic[groupID][eventID] = (Action)s_grouplistenerDic[groupID][eventID] + handler;
    }

    public static void AddEventListener<T>(int groupID, int eventID, Action<T> handler) {
        OnListenerAdding(groupID, eventID, handler);
        s_grouplistenerDic[groupID][eventID] = (Action<T>)s_grouplistenerDic[groupID][eventID] + handler;
    }
    public static void AddEventListener<T, U>(int groupID, int eventID, Action<T, U> handler) {
        OnListenerAdding(groupID, eventID, handler);
        s_grouplistenerDic[groupID][eventID] = (Action<T, U>)s_grouplistenerDic[groupID][eventID] + handler;
    }

    public static void AddEventListener<T, U, V>(int groupID, int eventID, Action<T, U, V> handler) {
        OnListenerAdding(groupID, eventID, handler);
        s_grouplistenerDic[groupID][eventID] = (Action<T, U, V>)s_grouplistenerDic[groupID][eventID] + handler;
    }

    public static void AddEventListener<T, U, V, W>(int groupID, int eventID, Action<T, U, V, W> handler) {
        OnListenerAdding(groupID, eventID,  handler);
        s_grouplistenerDic[groupID][eventID] = (Action<T, U, V, W>)s_grouplistenerDic[groupID][eventID] + handler;
    }

    /// <summary>
    /// Same type check as the flat OnListenerAdding, one level down. A throw happens only when the
    /// slot already existed, so nothing is left half-created.
    /// </summary>
    private static void OnListenerAdding(int groupID,int eventID, Delegate listener) {
        //增加一层字典
        if (!s_grouplistenerDic.ContainsKey(groupID)) {
            s_grouplistenerDic.Add(groupID, new Dictionary<int, Delegate>());
        }
        //增加一层判断
        if (!s_grouplistenerDic[groupID].ContainsKey(eventID)) {
            s_grouplistenerDic[groupID].Add(eventID, null); //委托类型不明确，临时赋值为null
        }
        Delegate d = s_grouplistenerDic[groupID][eventID];
        if ((d != null) && (d.GetType() != listener.GetType())) {
            throw new Exception(string.Format("Try to add not correct event {0}. Current type is {1}, adding type is {2}.", eventID, d.GetType().Name, listener.GetType().Name));
        }
    }

    /// <summary>
    /// Returns quietly if the group or event was never registered.
    /// </summary>
    public static void RemoveEventListener(int groupID, int eventID, Action handler) {
        if (OnListenerRemoving(groupID,eventID,handler)) {
            s_grouplistenerDic[groupID][eventID] = (Action)s_grouplistenerDic[groupID][eventID] - handler;
            OnListenerRemoved(groupID,eventID);
        }
    }

    public static void RemoveEventListener<T>(int groupID, int eventID, Action<T> handler) {
        if (OnListenerRemoving(groupID, eventID, handler)) {
            s_grouplistenerDic[groupID][eventID] = (Action<T>)s_grouplistenerDic[groupID][eventID] - handler;
            OnListenerRemoved(groupID, eventID);
        }
    }
    public static void RemoveEventListener<T, U>(int groupID, int eventID, Action<T, U> handler) {
        if (OnListenerRemoving(groupID, eventID, handler)) {
            s_grouplistenerDic[groupID][eventID] = (Action<T, U>)s_grouplistenerDic[groupID][eventID] - handler;
            OnListenerRemoved(groupID, eventID);
        }
    }

    public static void RemoveEventListener<T, U, V>(int groupID, int eventID, Action<T, U, V> handler) {
        if (OnListenerRemoving(groupID, eventID, handler)) {
            s_grouplistenerDic[groupID][eventID] = (Action<T, U, V>)s_grouplistenerDic[groupID][eventID] - handler;
            OnListenerRemoved(groupID, eventID);
        }
    }

    public static void RemoveEventListener<T, U, V, W>(int groupID, int eventID, Action<T, U, V, W> handler) {
        if (OnListenerRemoving(groupID, eventID, handler)) {
            s_grouplistenerDic[groupID][eventID] = (Action<T, U, V, W>)s_grouplistenerDic[groupID][eventID] - handler;
            OnListenerRemoved(groupID, eventID);
        }
    }

    /// <summary>
    /// Gate for grouped removal: false for an unknown group or event, an exception for a type
    /// mismatch, true otherwise.
    /// </summary>
    private static bool OnListenerRemoving(int groupID, int eventID, Delegate listener) {
        if (!s_grouplistenerDic.ContainsKey(groupID)) {
            return false;
        }
        if (!s_grouplistenerDic[groupID].ContainsKey(eventID)) {
            return false;
        }
        Delegate d = s_grouplistenerDic[groupID][eventID];
        if ((d != null) && (d.GetType() != listener.GetType())) {
            throw new Exception(string.Format("Remove listener {0}\" failed, Current type is {1}, adding type is {2}.", eventID, d.GetType(), listener.GetType()));
        }
        return true;
    }
    /// <summary>
    /// Removes only the event key whose delegate became null. The group's inner dictionary stays in
    /// s_grouplistenerDic even when it is now empty.
    /// </summary>
    private static void OnListenerRemoved(int groupID, int eventID) {
        if (s_grouplistenerDic.ContainsKey(groupID) && s_grouplistenerDic[groupID].ContainsKey(eventID) && s_grouplistenerDic[groupID][eventID] == null) {
            s_grouplistenerDic[groupID].Remove(eventID);
        }
    }


    #endregion



}
