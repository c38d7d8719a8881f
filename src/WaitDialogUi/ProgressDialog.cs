/*
 * A borderless wait dialog runs a WaitWindow's worker method off the UI thread while a spinner
 * turns, then closes itself. OnShown starts the spinner and launches DoWork as an asynchronous
 * delegate call. Its callback, FinishInvokeMethod, returns to the UI thread, stops the spinner and
 * stores the return value or exception in _Result or _Error before closing.
 */
using System.ComponentModel;
using System.Windows.Forms;
using LanvoLia.Tools;
using System.Runtime.Remoting;

namespace WaitDialogUi
{
    internal class ProgressDialog : System.Windows.Forms.Form
    {

        private delegate T WorkerDelegate<T>();
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Label MessageLabel;
        private CircularProgressControl.MatrixCircularProgressControl matrixCircularProgressControl1;
        private Jacksonsoft.WaitWindow _Parent;
        internal object _Result;
        internal System.Exception _Error;
        private System.IAsyncResult threadResult;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.MessageLabel = new System.Windows.Forms.Label();
            this.matrixCircularProgressControl1 = new CircularProgressControl.MatrixCircularProgressControl();
            this.SuspendLayout();
            this.MessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.MessageLabel.BackColor = System.Drawing.Color.Transparent;
            this.MessageLabel.Location = new System.Drawing.Point(80, 18);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(198, 42);
            this.MessageLabel.TabIndex = 1;
            this.MessageLabel.Text = "請稍後.....";
            this.MessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.matrixCircularProgressControl1.BackColor = System.Drawing.Color.Transparent;
            this.matrixCircularProgressControl1.Interval = 60;
            this.matrixCircularProgressControl1.Location = new System.Drawing.Point(12, 15);
            this.matrixCircularProgressControl1.MinimumSize = new System.Drawing.Size(28, 39);
            this.matrixCircularProgressControl1.Name = "matrixCircularProgressControl1";
            this.matrixCircularProgressControl1.Rotation = CircularProgressControl.MatrixCircularProgressControl.Direction.CLOCKWISE;
            this.matrixCircularProgressControl1.Size = new System.Drawing.Size(61, 64);
            this.matrixCircularProgressControl1.StartAngle = 270F;
            this.matrixCircularProgressControl1.TabIndex = 2;
            this.matrixCircularProgressControl1.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(290, 79);
            this.Controls.Add(this.matrixCircularProgressControl1);
            this.Controls.Add(this.MessageLabel);
            this.Font = new System.Drawing.Font("微軟正黑體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "";
            this.ResumeLayout(false);
        }

        public ProgressDialog(Jacksonsoft.WaitWindow Parent)
        {
            //設定字體
            this.InitializeComponent();
            //儲存 Parent
            _Parent = Parent;
            //把狀態對話窗放在螢幕的右上角
            Top = Screen.PrimaryScreen.WorkingArea.Top + 32;
            // Places the dialog 32 pixels in from the top-right of the primary screen's working
            // area; a right edge of 1920 and a width of 290 give Left = 1598.
            Left = Screen.PrimaryScreen.WorkingArea.Right - Width - 32;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            //畫出凸起的 3D 效果
            base.OnPaint(e);
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Raised);
        }

        protected override void OnShown(System.EventArgs e)
        {
            //視窗開啟後仍未完成，啟動動畫並呼叫式窗中資料的物件
            base.OnShown(e);
            // Replaces the 270 start angle set in InitializeComponent.
            matrixCircularProgressControl1.StartAngle = 30;
            matrixCircularProgressControl1.Start();

            //與物件通訊的程式
            WorkerDelegate<object> DoInvoke = new WorkerDelegate<object>(DoWork);
            // The delegate itself is passed as AsyncState so the callback can call EndInvoke on
            // the same instance.
            threadResult = DoInvoke.BeginInvoke(new System.AsyncCallback(FinishInvokeMethod), DoInvoke);
        }
        //執行式窗中指定資料
        internal object DoWork()
        {
            // The worker method gets this dialog as sender and can set args.Result, which becomes
            // DoWork's return value.
            Jacksonsoft.WaitWindowEventArgs args = new Jacksonsoft.WaitWindowEventArgs(_Parent, _Parent._Args);
            if ((_Parent._WorkerMethod != null))
            {
                _Parent._WorkerMethod(this, args);
            }
            return args.Result;
        }
        //完成後，關閉式窗，發生 EndInvoke 時可能會產生例外，先使用 Try 捕捉
        private void FinishInvokeMethod(System.IAsyncResult ar)
        {
            // Once the form is disposed the callback does nothing, so the result is never
            // collected.
            if (!IsDisposed)
            {
                if (InvokeRequired)
                {
                    // The callback arrives on a worker thread; Invoke re-enters this method on the
                    // UI thread and waits for it.
                    this.Invoke(new System.Action<System.IAsyncResult>(FinishInvokeMethod), new object[] { ar });
                }
                else
                {
                    matrixCircularProgressControl1.Stop();
                    try
                    {
                        // EndInvoke rethrows any exception thrown by the worker method, which is
                        // stored rather than propagated.
                        _Result = (ar.AsyncState as WorkerDelegate<object>).EndInvoke(ar);
                    }
                    catch (System.Exception ex)
                    {
                        //沒有必要拋出例外
                        _Error = ex;
                    }
                    Close();
                }
            }

        }

        internal void SetMessage(string Message)
        {
            // Sets the label directly, so it has to be called on the UI thread, unlike
            // CloseOnUiThread.
            MessageLabel.Text = Message;
        }

        internal void CloseOnUiThread()
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(this.Close));
        }
    }
}
