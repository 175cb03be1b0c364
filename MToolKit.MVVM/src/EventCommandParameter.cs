/*
 * Bundles a WPF event's sender, its EventArgs and an extra parameter into one object with settable
 * parts.
 */
using System;
using System.Windows;

namespace MToolKit.MVVM.Framework
{
    public class EventCommandParameter
    {
        public DependencyObject Sender { get; set; }

        private EventArgs _eventArgs;
        public EventArgs EventArgs
        {
            get { return _eventArgs; }
            set { _eventArgs = value; }
        }

        public object Parameter { get; set; }
    }
}
