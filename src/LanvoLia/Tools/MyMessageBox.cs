using System.Windows.Forms;

namespace LanvoLia.Tools
{
    public enum eMessageBoxStyle
    {
        Info,
        Error
    }

    public static class MyMessageBox
    {
        public static DialogResult Show(string text, eMessageBoxStyle style)
        {
            MessageBoxIcon icon = style == eMessageBoxStyle.Error ? MessageBoxIcon.Error : MessageBoxIcon.Information;
            return MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, icon);
        }
    }
}
