using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace GALVETIX.Controls.Controls.AdornedControl
{
    /// <summary>
    /// Content control that shows AdornerContent in the adorner layer above itself, sized to it.
    /// </summary>
    public class AdornedControl : ContentControl
    {
        public static readonly DependencyProperty AdornerContentProperty =
            DependencyProperty.Register("AdornerContent", typeof(FrameworkElement), typeof(AdornedControl), new PropertyMetadata(null, (d, e) => ((AdornedControl)d).UpdateAdorner()));

        private ContentAdorner m_adorner;

        public AdornedControl()
        {
            Loaded += (s, e) => UpdateAdorner();
            Unloaded += (s, e) => RemoveAdorner();
        }

        public FrameworkElement AdornerContent { get => (FrameworkElement)GetValue(AdornerContentProperty); set => SetValue(AdornerContentProperty, value); }

        private void UpdateAdorner()
        {
            RemoveAdorner();
            AdornerLayer layer = IsLoaded && AdornerContent != null ? AdornerLayer.GetAdornerLayer(this) : null;
            if (layer == null) return;
            m_adorner = new ContentAdorner(this, AdornerContent);
            layer.Add(m_adorner);
        }

        private void RemoveAdorner()
        {
            if (m_adorner == null) return;
            AdornerLayer.GetAdornerLayer(this)?.Remove(m_adorner);
            m_adorner.Detach();
            m_adorner = null;
        }

        private sealed class ContentAdorner : Adorner
        {
            private FrameworkElement m_child;

            public ContentAdorner(UIElement adorned, FrameworkElement child) : base(adorned)
            {
                m_child = child;
                AddLogicalChild(child);
                AddVisualChild(child);
            }

            public void Detach()
            {
                RemoveVisualChild(m_child);
                RemoveLogicalChild(m_child);
            }

            protected override int VisualChildrenCount => 1;
            protected override Visual GetVisualChild(int index) => m_child;
            protected override Size MeasureOverride(Size constraint) { m_child.Measure(constraint); return AdornedElement.RenderSize; }
            protected override Size ArrangeOverride(Size finalSize) { m_child.Arrange(new Rect(finalSize)); return finalSize; }
        }
    }
}
