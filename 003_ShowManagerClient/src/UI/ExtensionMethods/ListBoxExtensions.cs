using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ShowManager.Client.UI.ExtensionMethods
{
    public static class ListBoxExtensions
    {
        /// <summary>
        /// Brings the item into view and scrolls the list so the item sits in the middle of it. A
        /// null item does nothing.
        /// </summary>
        public static void ScrollToCenterOfView(this ListBox listBox, object item)
        {
            if (item == null)
            {
                return;
            }

            listBox.ScrollIntoView(item);
            listBox.UpdateLayout();

            // The list's ScrollViewer is the first one down its template's first children.
            DependencyObject element = listBox;
            while (element != null && !(element is ScrollViewer))
            {
                element = VisualTreeHelper.GetChildrenCount(element) > 0 ? VisualTreeHelper.GetChild(element, 0) : null;
            }
            var scrollViewer = element as ScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }

            // A virtualizing list scrolls by items, otherwise by pixels.
            if (scrollViewer.CanContentScroll && VirtualizingPanel.GetScrollUnit(listBox) == ScrollUnit.Item)
            {
                scrollViewer.ScrollToVerticalOffset(listBox.Items.IndexOf(item) - (scrollViewer.ViewportHeight - 1) / 2);
                return;
            }

            var container = listBox.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
            if (container == null)
            {
                return;
            }
            double top = container.TransformToAncestor(scrollViewer).Transform(new Point(0, 0)).Y;
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + top - (scrollViewer.ViewportHeight - container.ActualHeight) / 2);
        }
    }
}
