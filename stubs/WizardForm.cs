// Stand-in for the outside UtilityLibrary.Wizards control library, which no package registry serves.
// Only the members that the updater calls: a wizard showing one page at a time with its buttons.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace UtilityLibrary.Wizards
{
    public class WizardForm : UserControl
    {
        public enum TWizardsButtons
        {
            Standard,
            None,
            OnlyFinishEnabled
        }

        public class EventNextArgs : EventArgs
        {
            public int Step = 1;
        }

        public class EventWizardCancelArgs : EventArgs
        {
        }

        public delegate void WizardNextEventHandler(object sender, EventNextArgs e);
        public delegate void WizardCancelEventHandler(object sender, EventWizardCancelArgs e);

        public event WizardNextEventHandler Next;
        public event WizardNextEventHandler Finish;
        public event WizardCancelEventHandler Cancel;
        public event EventHandler Help;
        public event EventHandler WizardClosed;

        private readonly Panel content = new Panel { Dock = DockStyle.Fill };
        private readonly Button buttonHelp = new Button { Name = "Help", Text = "Help", Location = new Point(10, 10) };
        private readonly Button buttonBack = new Button { Name = "Back", Text = "< Back", Location = new Point(150, 10) };
        private readonly Button buttonNext = new Button { Name = "Next", Text = "Next >", Location = new Point(230, 10) };
        private readonly Button buttonCancel = new Button { Name = "Cancel", Text = "Cancel", Location = new Point(320, 10) };
        private readonly Button buttonFinish = new Button { Name = "Finish", Text = "Finish", Location = new Point(400, 10) };
        private readonly Stack<int> history = new Stack<int>();
        private TWizardsButtons wizardButtons;
        private int pageIndex;
        private bool loaded;

        public WizardForm()
        {
            Pages = new List<WizardPageBase>();
            ShowCancelConfirm = true;
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 45 };
            buttons.Controls.AddRange(new Control[] { buttonHelp, buttonBack, buttonNext, buttonCancel, buttonFinish });
            Controls.Add(content);
            Controls.Add(buttons);
            buttonHelp.Click += delegate { if (Help != null) Help(this, EventArgs.Empty); };
            buttonBack.Click += delegate { ShowPage(history.Pop()); };
            buttonNext.Click += delegate { OnNext(); };
            buttonCancel.Click += delegate { OnCancel(); };
            buttonFinish.Click += delegate { if (Finish != null) Finish(CurrentPage, new EventNextArgs()); };
        }

        public List<WizardPageBase> Pages { get; private set; }

        public bool ShowCancelConfirm { get; set; }

        public bool CancelCalled { get; set; }

        public int PageIndex
        {
            get { return pageIndex; }
            set { ShowPage(value); }
        }

        public TWizardsButtons WizardButtons
        {
            get { return wizardButtons; }
            set { wizardButtons = value; UpdateButtons(); }
        }

        private WizardPageBase CurrentPage
        {
            get { return pageIndex < Pages.Count ? Pages[pageIndex] : null; }
        }

        // Moves step pages forward, never past the last page.
        public void StepNext(int step)
        {
            history.Push(pageIndex);
            ShowPage(Math.Min(pageIndex + step, Pages.Count - 1));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            loaded = true;
            ShowPage(pageIndex);
        }

        private void OnNext()
        {
            EventNextArgs e = new EventNextArgs();
            if (Next != null)
                Next(CurrentPage, e);
            StepNext(e.Step);
        }

        private void OnCancel()
        {
            if (ShowCancelConfirm && MessageBox.Show("Cancel the wizard?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            CancelCalled = true;
            if (Cancel != null)
                Cancel(this, new EventWizardCancelArgs());
            if (WizardClosed != null)
                WizardClosed(this, EventArgs.Empty);
        }

        private void ShowPage(int index)
        {
            pageIndex = index;
            foreach (WizardPageBase page in Pages)
            {
                if (page.Parent != content)
                {
                    page.Dock = DockStyle.Fill;
                    content.Controls.Add(page);
                }
                page.Visible = page == CurrentPage;
            }
            if (loaded && CurrentPage != null)
                CurrentPage.ShowFirstTime();
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            WizardPageBase page = CurrentPage;
            bool standard = wizardButtons == TWizardsButtons.Standard && page != null;
            WizardFinalPage finalPage = page as WizardFinalPage;
            buttonHelp.Enabled = standard && page.HelpAvailable;
            buttonBack.Enabled = standard && history.Count > 0;
            buttonNext.Enabled = standard && pageIndex < Pages.Count - 1;
            buttonCancel.Enabled = standard;
            buttonFinish.Enabled = wizardButtons == TWizardsButtons.OnlyFinishEnabled || (standard && finalPage != null && finalPage.FinishPage);
        }
    }
}
