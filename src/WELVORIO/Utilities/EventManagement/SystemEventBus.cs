/*
 * Routes events to handlers registered for their exact type. Publishing starts each matching
 * handler on the thread pool without waiting for it. Errors raised while subscribing or
 * dispatching are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WELVORIO.Utilities.EventManagement
{
    internal class SystemEventBus : IEventBus
    {
        private readonly ILog _log;
        private readonly object _publishLock = new object();

        /// <summary>
        /// Each list holds Action&lt;T&gt; delegates stored as object; they are called later
        /// through Delegate.DynamicInvoke.
        /// </summary>
        private readonly Dictionary<Type, List<object>> _standardSubscriptions = new Dictionary<Type, List<object>>();

        public SystemEventBus(ILog log)
        {
            _log = log;
        }

        public void Subscribe<T>(Action<T> handler)
        {
            try
            {
                lock (_publishLock)
                {
                    if (!_standardSubscriptions.ContainsKey(typeof(T)))
                    {
                        _standardSubscriptions.Add(typeof(T), new List<object>());
                    }
                    // Adding the same handler twice is allowed, and it then runs twice per event.
                    _standardSubscriptions[typeof(T)].Add(handler);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message, ex);
                throw;
            }
        }

        public void Unsubscribe<T>(Action<T> handler)
        {
            try
            {
                lock (_publishLock)
                {
                    if (_standardSubscriptions.ContainsKey(typeof(T)))
                    {
                        // Removes one matching delegate; an unknown type or handler is ignored.
                        _standardSubscriptions[typeof(T)].Remove(handler);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message, ex);
                throw;
            }
        }

        public void Publish<T>(T @event)
        {
            // The key is the compile-time type T, so an event passed as a base type reaches only
            // that base type's subscribers.
            Publish(typeof(T), @event);
        }

        public void Publish(Type eventType, object @event)
        {
            try
            {
                lock (_publishLock)
                {
                    if (_standardSubscriptions.ContainsKey(eventType))
                    {
                        foreach (var handler in _standardSubscriptions[eventType])
                        {
                            // Each handler runs on its own task, so Publish returns before
                            // handlers finish and their order is not fixed. An exception thrown
                            // inside a handler stays in its task and never reaches the catch
                            // below.
                            Task.Run(() => {
                                ((Delegate)handler).DynamicInvoke(@event);
                            });
                        }
                    }

                   
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message, ex);
                throw;
            }
        }
    }
}
