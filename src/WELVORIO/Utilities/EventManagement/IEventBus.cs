using System;

namespace WELVORIO.Utilities.EventManagement
{
    /// <summary>
    /// Delivers published events to the handlers subscribed for their exact type.
    /// </summary>
    public interface IEventBus
    {
        void Subscribe<T>(Action<T> handler);
        void Unsubscribe<T>(Action<T> handler);
        void Publish<T>(T @event);
        void Publish(Type eventType, object @event);
    }
}
