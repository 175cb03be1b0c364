/*
 * A singleton per event type that hands each published event to every handler subscribed to Event;
 * each closed TEvent type keeps its own static instance.
 */
using System;

namespace MToolKit.MVVM.Framework
{
	/// <summary>
	/// 全局事件管理类
	/// </summary>
	public class EventAggregator<TEvent> where TEvent : EventArgs
	{
		private static EventAggregator<TEvent> s_eventAggregator;
		public static EventAggregator<TEvent> Instance
		{
			get
			{
				if (s_eventAggregator == null)
				{
					// If two threads race here, CompareExchange stores only the first instance and
					// the other is discarded.
					System.Threading.Interlocked.CompareExchange(ref s_eventAggregator, new EventAggregator<TEvent>(), null);
				}
				return s_eventAggregator;
			}
			set { s_eventAggregator = value; }
		}
		private EventAggregator()
		{
		}
		public event Action<object, TEvent> Event;
		public void Publish(object source, TEvent ev)
		{
			if (Event != null)
			{
				this.Event(source, ev);
			}
		}
	}
}
