/*
 * Groups a dependency-object sender, its event arguments and an extra object into one mutable
 * holder, with no checks on any value.
 */
namespace XmppService.EventAggregator
{
    using System;
    using System.Windows;

    public class EventCommandParameter
    {
        public DependencyObject Sender { get; set; }

        private EventArgs _eventArgs;
        /// <summary>
        /// Reads and writes the private field directly.
        /// </summary>
        public EventArgs EventArgs
        {
            get { return this._eventArgs; }
            set { this._eventArgs = value; }
        }

        public object Parameter { get; set; }
    }
}
