/*
 * Gives the scene a named event hub: listeners register under a string, and TriggerEvent calls
 * every listener under that name. The static instance property finds the single EventManager in
 * the scene on first use and creates its two dictionaries. Events without an argument are stored
 * as UnityEvent, and events with an argument are stored as UnityEvent<T> boxed as object.
 * Registering a name creates its event, and triggering an unknown name does nothing.
 */
using UnityEngine;
using System.Collections.Generic; 
using UnityEngine.Events;

public class EventManager : MonoBehaviour 
{
    private Dictionary<string, UnityEvent> eventDictionary; 
    private Dictionary<string, object> argEventDictionary;

    private static EventManager eventManager;

    public static EventManager instance
    {
        get
        {
            if (!eventManager)
            {
                // If no EventManager is found, the error is logged and null is returned, so a
                // later dictionary access throws NullReferenceException.
                eventManager = FindObjectOfType(typeof(EventManager)) as EventManager;

                if (!eventManager)
                {
                    Debug.LogError ("There needs to be one active EventManger script on a GameObject in your scene."); 
                }
                else
                {
                    eventManager.Init(); 
                } 
            }

            return eventManager;
        }
    }

    void Init () 
    {
        if (eventDictionary == null)
        {
            eventDictionary = new Dictionary<string, UnityEvent> (); 
        }
        if (argEventDictionary == null)
        {
            argEventDictionary = new Dictionary<string, object> ();
        }
    }
    public static void StartListening (string eventName, UnityAction listener)
    {
        UnityEvent thisEvent = null;
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.AddListener (listener); 
        } 
        else 
        {
            thisEvent = new UnityEvent (); 
            thisEvent.AddListener (listener); 
            instance.eventDictionary.Add (eventName, thisEvent); 
        } 
    }
    public static void StopListening (string eventName, UnityAction listener)
    {
        // Returns quietly when no instance was ever found, so removing a listener never searches
        // the scene or logs an error.
        if (eventManager == null) return; 
        UnityEvent thisEvent = null; 
        if (instance.eventDictionary.TryGetValue (eventName, out thisEvent))
        {
            thisEvent.RemoveListener (listener); 
        } 
    }
    public static void StartListening (string eventName, UnityAction<EventUnlocked> listener)
    {
        Listen(eventName, listener);
    }
    public static void StartListening (string eventName, UnityAction<EventUpgrade> listener)
    {
        Listen(eventName, listener);
    }
    static void Listen<T> (string eventName, UnityAction<T> listener)
    {
        object thisEvent = null;
        // Events with an argument have their own dictionary, one UnityEvent<T> per name.
        if (!instance.argEventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent = new UnityEvent<T> ();
            instance.argEventDictionary.Add (eventName, thisEvent);
        }
        ((UnityEvent<T>)thisEvent).AddListener (listener);
    }
    public static void TriggerEvent<T> (string eventName, T arg)
    {
        object thisEvent = null;
        // Argument events are looked up only in argEventDictionary, so a listener without an
        // argument under the same name is not called.
        if (instance.argEventDictionary.TryGetValue (eventName, out thisEvent))
        {
            ((UnityEvent<T>)thisEvent).Invoke (arg);
        }
    }
    public static void TriggerEvent (string eventName)
    {
        UnityEvent thisEvent = null;
        if (instance.eventDictionary.TryGetValue (eventName, out thisEvent))
        {
            thisEvent.Invoke (); 
        } 
    }
}
