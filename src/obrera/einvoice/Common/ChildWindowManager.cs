using System.Threading.Tasks;
using System.Windows;

namespace obrera.einvoice.Common
{
    public static class ChildWindowManager
    {
        /// <summary>
        /// Where the dialog is laid over its owner; a dialog window is centred on its owner either way.
        /// </summary>
        public enum OverlayFillBehavior
        {
            FullWindow,
            WindowContent
        }

        public static Task ShowChildWindowAsync(Window window, ChildWindow customChildWindow, OverlayFillBehavior overlayFillBehavior = OverlayFillBehavior.FullWindow)
        {
            return ShowChildWindowAsync<object>(window, customChildWindow, overlayFillBehavior);
        }

        /// <summary>
        /// Shows the dialog over the window and completes, once it has closed, with the result it
        /// was closed with (default when there was none or it is not a TResult).
        /// </summary>
        public static Task<TResult> ShowChildWindowAsync<TResult>(Window window, ChildWindow customChildWindow, OverlayFillBehavior overlayFillBehavior = OverlayFillBehavior.FullWindow)
        {
            TaskCompletionSource<TResult> closed = new TaskCompletionSource<TResult>();
            customChildWindow.Owner = window;
            customChildWindow.Closed += (sender, e) =>
            {
                closed.TrySetResult(customChildWindow.ChildWindowResult is TResult result ? result : default);
            };
            if (customChildWindow.IsModal)
                customChildWindow.ShowDialog();
            else
                customChildWindow.Show();
            return closed.Task;
        }
    }
}
