/*
 * Queue that raises an argument-free event after each Enqueue or Dequeue.
 */
using System.Collections.Generic;

namespace Valreren.Domain.Protocol.Comspec.Queues
{
    public class EventQueue<T> : Queue<T>
    {
        public delegate void OnEnqueueHandler();
        public delegate void OnDequeueHandler();

        public event OnEnqueueHandler OnEnqueue;
        public event OnDequeueHandler OnDequeue;

        public new void Enqueue(T obj)
        {
            base.Enqueue(obj);
            if (this.OnEnqueue != null)
                OnEnqueue();

        }

        public new T Dequeue()
        {
            // On an empty queue this throws, so OnDequeue is not raised; calls through a Queue
            // reference skip both events.
            T t = base.Dequeue();
            if (this.OnDequeue != null)
                OnDequeue();

            return t;
        }
    }
}
