namespace Valreren.Utilities.Events
{
    /// <summary>
    /// Utility class when it's necessary to dynamically suspend\resume an event.
    /// </summary>
    public class EventState<T>
    {
        protected T handler_;
        private bool suspended_;

        public EventState(T handler, bool suspended)
        {
            this.handler_ = handler;
            this.suspended_ = suspended;
        }

        public T Handler
        {
            get { return this.handler_; }
        }

        public bool Suspended
        {
            get { return this.suspended_; }
            set
            {
                this.suspended_ = value;
            }
        }
    }
}
