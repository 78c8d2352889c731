/*
 * Hands each sent message to every listener registered for its type. A listener whose component
 * has been destroyed is dropped instead of called.
 */
namespace RaldaNo.Messaging
{
    using System;
    using System.Collections.Generic;

    public delegate bool MessageListenerDelegate(BaseMessage message);

    public static class Messenger
    {
        /// <summary>
        /// Keyed by exact runtime type: Send looks up message.GetType(), so a listener added for a
        /// base type never hears messages of a derived type.
        /// </summary>
        static readonly Dictionary<Type, List<MessageListenerDelegate>> listeners = new Dictionary<Type, List<MessageListenerDelegate>>();

        public static void AddListener(Type messageType, MessageListenerDelegate handler)
        {
            if (!listeners.ContainsKey(messageType)) listeners[messageType] = new List<MessageListenerDelegate>();
            // Equal delegates (same method and same target) are kept once, so registering twice
            // still gives one call per message.
            if (!listeners[messageType].Contains(handler)) listeners[messageType].Add(handler);
        }//--------------------------------------------------------------------------------------

        public static void RemoveListener(Type messageType, MessageListenerDelegate handler)
        {
            if (listeners.ContainsKey(messageType)) listeners[messageType].Remove(handler);
        }//--------------------------------------------------------------------------------------

        public static void Send(BaseMessage message)
        {
            if (!listeners.ContainsKey(message.GetType())) return;
            // Walks a copy, so removing a listener here or from inside a handler does not break
            // the loop.
            foreach (MessageListenerDelegate handler in listeners[message.GetType()].ToArray())
            {
                UnityEngine.Object owner = handler.Target as UnityEngine.Object;
                // Only a destroyed engine object as target passes both tests: it is not null by
                // reference but equals null under the engine's ==. Static handlers and handlers on
                // plain C# objects are always called.
                if (!ReferenceEquals(owner, null) && owner == null)
                {
                    RemoveListener(message.GetType(), handler);
                    continue;
                }
                handler(message);
            }
        }//--------------------------------------------------------------------------------------
    }
}
