using System.Windows;

namespace obrera.einvoice.Common
{
    /// <summary>
    /// A dialog of the download tool, shown over its owner window by ChildWindowManager; it closes
    /// with the result its caller reads. Title, SizeToContent and WindowStartupLocation may be set
    /// in XAML.
    /// </summary>
    public class ChildWindow : Window
    {
        public ChildWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;
        }

        /// <summary>
        /// True: the owner takes no input while the dialog is open.
        /// </summary>
        public bool IsModal { get; set; }

        /// <summary>
        /// The dialog is a window of its own, which can always be moved by its title bar.
        /// </summary>
        public bool AllowMove { get; set; }

        /// <summary>
        /// What Close was given; null when the window was closed another way (title bar, Alt+F4).
        /// </summary>
        public object ChildWindowResult { get; private set; }

        public void Close(CloseReason reason, object result)
        {
            ChildWindowResult = result;
            Close();
        }
    }
}
