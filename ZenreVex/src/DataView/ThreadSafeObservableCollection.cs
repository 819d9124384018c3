/*
 * Extends ObservableCollection so that subscribing to CollectionChanged is lock-free and each
 * change notification goes to each handler on a thread that can use it. Handlers whose target is a
 * DispatcherObject owned by another thread have the call posted to that dispatcher. All other
 * handlers are invoked directly on the raising thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Windows.Threading;

namespace ZenreVex.DataView
{
  public class ThreadSafeObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
  {
    private NotifyCollectionChangedEventHandler collectionChanged;
    /// <summary>
    /// Handlers are kept in the collectionChanged field, which OnCollectionChanged reads; the base
    /// class's event storage is not used.
    /// </summary>
    public override event NotifyCollectionChangedEventHandler CollectionChanged
    {
      add
      {
        NotifyCollectionChangedEventHandler original;
        NotifyCollectionChangedEventHandler comparand;
        do
        {
          // Compare-and-swap retry: if another thread changed the field between the read and the
          // exchange, CompareExchange returns a different delegate and the loop retries, so
          // concurrent adds or removes are not lost.
          comparand = collectionChanged;
          var newComparand = (NotifyCollectionChangedEventHandler)Delegate.Combine(comparand, value);
          original = Interlocked.CompareExchange(ref collectionChanged, newComparand, comparand);
        } while (original != comparand);
      }
      remove
      {
        NotifyCollectionChangedEventHandler original;
        NotifyCollectionChangedEventHandler comparand;
        do
        {
          comparand = collectionChanged;
          var newComparand = (NotifyCollectionChangedEventHandler)Delegate.Remove(comparand, value);
          original = Interlocked.CompareExchange(ref collectionChanged, newComparand, comparand);
        } while (original != comparand);
      }
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
      void RaiseEvent(NotifyCollectionChangedEventHandler nh, NotifyCollectionChangedEventArgs e1)
      {
        // Get the DispatcherObject and check if it has access
        var dispatcherObject = nh.Target as DispatcherObject;
        if (dispatcherObject != null)
        {
          var dispatcher = dispatcherObject.Dispatcher;
          // A target that is not a DispatcherObject, or whose dispatcher belongs to the current
          // thread, falls through to direct invocation.
          if (dispatcher != null && !dispatcher.CheckAccess())
          {
            // Force the invocation to occur on the dispatcher's thread
            dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action) (() => nh.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset))));
            return;
          }
        }

        // This thread has access so go ahead and invoke the event
        nh.Invoke(this, e);
      }

      // Copying the field to a local means handlers added or removed while this runs do not affect
      // this pass.
      var eventHandlers = collectionChanged;
      if (eventHandlers != null)
      {
        // Walk thru invocation list
        var handlers = eventHandlers.GetInvocationList();
        for (var i = 0; i < handlers.Length; i++)
        {
          var handler = (NotifyCollectionChangedEventHandler) handlers[i];
          RaiseEvent(handler, e);
        }
      }
    }
  }
}
