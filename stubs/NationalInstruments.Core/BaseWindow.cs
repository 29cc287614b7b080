// Stand-in for the platform's base window (NationalInstruments.Core.BaseWindow): modal and
// non-blocking show, and the implicit text styles that the platform's window provides.
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.Core
{
    public delegate void DialogCloseHandler(object userState);

    public class BaseWindow : Window
    {
        /// <summary>
        /// When set, ShowModal overrides show the window without blocking, so a test can close it.
        /// </summary>
        public static bool ShowModalTestMode { get; set; }

        public BaseWindow()
        {
            Resources.Add(typeof(TextBlock), new Style(typeof(TextBlock)));
            Resources.Add(typeof(TextBox), new Style(typeof(TextBox)));
        }

        public virtual void ShowModal(DependencyObject reference, DialogCloseHandler closeHandler, object userState, Composition.ICompositionHost host)
        {
            ShowModal(reference, closeHandler, userState);
        }

        /// <summary>
        /// Shows the window without blocking, owned by the window that holds reference, and calls
        /// closeHandler with userState once it has closed.
        /// </summary>
        public void ShowModal(DependencyObject reference, DialogCloseHandler closeHandler, object userState)
        {
            if (reference != null)
            {
                Owner = GetWindow(reference);
            }
            if (closeHandler != null)
            {
                Closed += (sender, e) => closeHandler(userState);
            }
            Show();
        }
    }
}
