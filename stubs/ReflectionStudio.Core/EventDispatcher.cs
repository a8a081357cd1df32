// Stand-in for the host application's event dispatcher: raises a named UI message to its subscribers.
using System;

namespace ReflectionStudio.Core.Events
{
    public class EventDispatcher
    {
        public static readonly EventDispatcher Instance = new EventDispatcher();

        public event Action<string, object[]> OnUIMessage;

        public void RaiseUIMessage(string strMessage, params object[] args)
        {
            if (OnUIMessage != null)
            {
                OnUIMessage(strMessage, args);
            }
        }
    }
}
