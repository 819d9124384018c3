using System;
using System.Collections.Concurrent;
using Microsoft.Practices.Prism.Events;

namespace Common
{
    /// <summary>
    /// The application's service locator: one registered instance per type, and the event
    /// aggregator that modules publish and subscribe through.
    /// </summary>
    public static class Workflow
    {
        private static readonly ConcurrentDictionary<Type, object> Instances = new ConcurrentDictionary<Type, object>();

        public static IEventAggregator EventAggregator { get; set; } = new EventAggregator();

        public static void RegisterInstance<T>(T instance)
        {
            Instances[typeof(T)] = instance;
        }

        /// <summary>
        /// The instance registered for T, or default when none is.
        /// </summary>
        public static T Get<T>()
        {
            return Instances.TryGetValue(typeof(T), out var instance) ? (T)instance : default(T);
        }

        public static T GetOrThrow<T>()
        {
            if (!Instances.TryGetValue(typeof(T), out var instance))
                throw new InvalidOperationException($"No instance of {typeof(T)} is registered");
            return (T)instance;
        }
    }
}
