// Stand-in for the Prism event aggregator (Microsoft.Practices.Prism.Events), which no registry
// serves in the version the code was written for: one instance of each event type, whose
// subscribers receive what is published to it.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Events
{
	public interface IEventAggregator
	{
		TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
	}

	public class EventAggregator : IEventAggregator
	{
		private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

		public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
		{
			lock (_events)
			{
				if (!_events.TryGetValue(typeof(TEventType), out var ev))
				{
					ev = new TEventType();
					_events.Add(typeof(TEventType), ev);
				}
				return (TEventType)ev;
			}
		}
	}

	public abstract class EventBase
	{
	}

	public class CompositePresentationEvent<TPayload> : EventBase
	{
		private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

		public void Subscribe(Action<TPayload> action)
		{
			lock (_subscribers) _subscribers.Add(action);
		}

		public void Unsubscribe(Action<TPayload> action)
		{
			lock (_subscribers) _subscribers.Remove(action);
		}

		public void Publish(TPayload payload)
		{
			Action<TPayload>[] subscribers;
			lock (_subscribers) subscribers = _subscribers.ToArray();
			foreach (var subscriber in subscribers)
				subscriber(payload);
		}
	}
}
