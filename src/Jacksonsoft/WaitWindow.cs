using System;
using System.Windows.Forms;
using WaitDialogUi;

namespace Jacksonsoft
{
    public class WaitWindow
    {
        internal EventHandler<WaitWindowEventArgs> _WorkerMethod;
        internal object _Args;
        private ProgressDialog _Window;

        // Shows the wait dialog while workerMethod runs on another thread; returns its e.Result.
        public static object Show(EventHandler<WaitWindowEventArgs> workerMethod, string message)
        {
            WaitWindow window = new WaitWindow();
            window._WorkerMethod = workerMethod;
            using (window._Window = new ProgressDialog(window))
            {
                if (message != null)
                    window._Window.SetMessage(message);
                window._Window.ShowDialog();
                if (window._Window._Error != null)
                    throw window._Window._Error;
                return window._Window._Result;
            }
        }

        public string Message
        {
            set { _Window.Invoke(new Action<string>(_Window.SetMessage), value); }
        }
    }

    public class WaitWindowEventArgs : EventArgs
    {
        public WaitWindowEventArgs(WaitWindow window, object args)
        {
            Window = window;
        }

        public WaitWindow Window { get; private set; }

        public object Result { get; set; }
    }
}
