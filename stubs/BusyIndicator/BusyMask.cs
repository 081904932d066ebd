// Stand-in for the BusyIndicator WPF control library, which no registry here serves: a content
// control that disables its content and shows a wait cursor while IsBusy is set.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BusyIndicator
{
    public class BusyMask : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            nameof(IsBusy), typeof(bool), typeof(BusyMask), new PropertyMetadata(false, OnIsBusyChanged));

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        private static void OnIsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var mask = (BusyMask)d;
            var busy = (bool)e.NewValue;
            mask.IsHitTestVisible = !busy;
            mask.Cursor = busy ? Cursors.Wait : null;
        }
    }
}
