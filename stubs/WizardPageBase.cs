// Stand-in for the outside UtilityLibrary.Wizards control library, which no package registry serves.
// A wizard page paints its own header: title, description and header image.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UtilityLibrary.Wizards
{
    public class WizardPageBase : Panel
    {
        private string title = "";
        private string description = "";
        private Image headerImage;
        private bool shown;

        // Raised when the page is first shown.
        public event EventHandler Load;

        public string Title
        {
            get { return title; }
            set { title = value; Invalidate(); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; Invalidate(); }
        }

        public Image HeaderImage
        {
            get { return headerImage; }
            set { headerImage = value; Invalidate(); }
        }

        public bool HelpAvailable { get; set; }

        public int ImageIndex { get; set; }

        public ImageList ImageList { get; set; }

        public int Index { get; set; }

        public WizardForm WizardPageParent { get; set; }

        internal void ShowFirstTime()
        {
            if (shown)
                return;
            shown = true;
            if (Load != null)
                Load(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int left = 10;
            if (ImageList != null && ImageIndex >= 0 && ImageIndex < ImageList.Images.Count)
            {
                e.Graphics.DrawImage(ImageList.Images[ImageIndex], left, 10);
                left += 20;
            }
            using (Font bold = new Font(Font, FontStyle.Bold))
                e.Graphics.DrawString(title, bold, Brushes.Black, left, 10);
            e.Graphics.DrawString(description, Font, Brushes.Black, new RectangleF(20, 30, Width - 90, 30));
            if (headerImage != null)
                e.Graphics.DrawImage(headerImage, Width - 58, 6, 48, 48);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, 62, Width, 62);
        }
    }

    public class WizardWelcomePage : WizardPageBase
    {
        private string description2 = "";

        public WizardWelcomePage()
        {
            WelcomePage = true;
        }

        public string Description2
        {
            get { return description2; }
            set { description2 = value; Invalidate(); }
        }

        // A welcome-style page shows Description2 under its header.
        public bool WelcomePage { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (WelcomePage)
                e.Graphics.DrawString(description2, Font, Brushes.Black, new RectangleF(20, 80, Width - 40, Height - 90));
        }
    }

    public class WizardFinalPage : WizardWelcomePage
    {
        // The Finish button works on a finish page.
        public bool FinishPage { get; set; }
    }
}
