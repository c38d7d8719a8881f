using System.Windows.Forms;

namespace LanvoLia.UI
{
    // Shown while the named process runs: Retry goes on with the install, Cancel stops it.
    public class DlgDetectAppRun : Form
    {
        public DlgDetectAppRun(string processName)
        {
            Label label = new Label { Text = processName, Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(260, 40) };
            Button retry = new Button { Text = "Retry", DialogResult = DialogResult.Retry, Location = new System.Drawing.Point(116, 60) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(197, 60) };
            Controls.AddRange(new Control[] { label, retry, cancel });
            AcceptButton = retry;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(284, 95);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = processName;
        }
    }
}
