/*
 * Keeps a ListView scrolled to its bottom through the attached bool property AlwaysScrollToEnd.
 * Turning the property on hooks the list's Loaded event. On load, the first ScrollViewer found
 * inside the list is scrolled to the end and its ScrollChanged event is subscribed. Each later
 * scroll change that alters the content height scrolls down again, and the last handled height is
 * stored per viewer in a private attached property. Turning the property off unhooks both
 * handlers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NorriNor.Controls.Base
{
    /// <summary>
    /// 滚动条滚动扩展
    /// </summary>
    public class ScrollViewerToBottomExtensions
    {
        /// <summary>
        /// Defaults to false; only ListView targets react, and other elements are ignored without
        /// error.
        /// </summary>
        public static readonly DependencyProperty AlwaysScrollToEndProperty =
           DependencyProperty.RegisterAttached(
           "AlwaysScrollToEnd", typeof(bool), typeof(ScrollViewerToBottomExtensions), new PropertyMetadata(false, AlwaysScrollToEndChanged));

        private static void AlwaysScrollToEndChanged(
       DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ListView scrollViewer = sender as ListView;
            if (scrollViewer == null)
            {
                return;
            }
            if (e.NewValue is bool && (bool)e.NewValue)
            {
                scrollViewer.Loaded += ListViewOnLoaded;
                // A list that is already loaded will not raise Loaded for this new handler, so the
                // handler is run directly; it does not read its event args, so null is passed.
                if (scrollViewer.IsLoaded) ListViewOnLoaded(scrollViewer, null);
            }
            else if (e.OldValue is bool && (bool)e.OldValue)
            {
                scrollViewer.Loaded -= ListViewOnLoaded;
                // The inner viewer is found the same way ListViewOnLoaded finds it, so the
                // ScrollChanged handler added there can be removed.
                var innerViewer = UIHelper.FindChildren<ScrollViewer>(scrollViewer).FirstOrDefault();
                if (innerViewer != null)
                {
                    innerViewer.ScrollChanged -= ScrollChanged;
                }
            }
        }

        private static void ListViewOnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            ListView listView = sender as ListView;
            if (listView == null)
            {
                return;
            }
            // 查找ListView下的ScrollVierwer
            var scrollViewer = UIHelper.FindChildren<ScrollViewer>(listView).FirstOrDefault();
            if (scrollViewer != null)
            {
                scrollViewer.ScrollToEnd();
                // Removing before adding keeps a single subscription when Loaded fires more than
                // once.
                scrollViewer.ScrollChanged -= ScrollChanged;
                scrollViewer.ScrollChanged += ScrollChanged;
            }
        }

        /// <summary>
        /// These accessors throw ArgumentNullException for a null target.
        /// </summary>
        public static bool GetAlwaysScrollToEnd(DependencyObject scroll)
        {
            if (scroll == null)
            {
                throw new ArgumentNullException("scroll");
            }
            return (bool)scroll.GetValue(AlwaysScrollToEndProperty);
        }

        public static void SetAlwaysScrollToEnd(
          DependencyObject scroll, bool alwaysScrollToEnd)
        {
            if (scroll == null)
            {
                throw new ArgumentNullException("scroll");
            }
            scroll.SetValue(AlwaysScrollToEndProperty, alwaysScrollToEnd);
        }

        /// <summary>
        /// Holds the extent height at the last automatic scroll, starting at 0.0.
        /// </summary>
        private static readonly DependencyProperty PreExtentHeightProperty =
           DependencyProperty.RegisterAttached(
           "PreExtentHeight", typeof(double), typeof(ScrollViewerToBottomExtensions), new PropertyMetadata(0.0));
        private static void ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;
            if (scrollViewer == null)
            {
                throw new InvalidOperationException("The attached AlwaysScrollToEnd " +
                     "property can only be applied to ScrollViewer instances.");
            }

            // An unchanged extent means the user scrolled rather than content being added, so the
            // user can scroll up without being pulled back down.
            if (scrollViewer.ExtentHeight == (double)scrollViewer.GetValue(PreExtentHeightProperty)) return;

            // When the content fits and nothing can scroll, the stored height is left as it is, so
            // later growth is still compared against the old value.
            if (scrollViewer.ScrollableHeight > 0)
            {
                scrollViewer.SetValue(PreExtentHeightProperty, scrollViewer.ExtentHeight);
                scrollViewer.ScrollToVerticalOffset(scrollViewer.ScrollableHeight);
                scrollViewer.PageDown();
            }
        }
    }
}
