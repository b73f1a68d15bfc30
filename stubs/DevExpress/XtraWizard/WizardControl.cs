// Stand-in for DevExpress XtraWizard (WizardControl and its pages): a Windows Forms wizard showing one page at a time.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    /// <summary>
    /// A wizard that shows one page at a time between a header and a button row, stepping Back and
    /// Next over only those pages whose Visible flag is set. Adding a page to Pages makes it a
    /// child control, and the first such page becomes the selected one. A page's setters call back
    /// into its parent wizard so that the title, description and buttons stay current. Next raises
    /// PageCommit on the current page before moving on. On the last page Next reads Finish, and it
    /// raises FinishClick instead of moving; Cancel raises CancelClick. Either way, the form is
    /// closed unless the handler cancels.
    /// </summary>
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public BaseWizardPage PrevPage { get; }
        public BaseWizardPage Page { get; }
    }

    /// <summary>A page of the wizard; its controls fill the area between the header and the buttons.</summary>
    public class BaseWizardPage : Panel
    {
        private bool bVisible = true;
        private bool bAllowNext = true;

        public event EventHandler PageCommit;

        /// <summary>Whether the page takes part in the navigation (not whether it is on screen now).</summary>
        public new bool Visible
        {
            get { return bVisible; }
            set { bVisible = value; (Parent as WizardControl)?.PageVisibleChanged(this); }
        }

        public bool AllowNext
        {
            get { return bAllowNext; }
            set { bAllowNext = value; (Parent as WizardControl)?.UpdateButtons(); }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; (Parent as WizardControl)?.UpdateHeader(); }
        }

        internal virtual string HeaderDescription => string.Empty;

        internal void RaisePageCommit() => PageCommit?.Invoke(this, EventArgs.Empty);

        internal void SetOnScreen(bool bOnScreen) => base.Visible = bOnScreen;
    }

    public class WizardPage : BaseWizardPage
    {
        private string sDescriptionText = string.Empty;

        public string DescriptionText
        {
            get { return sDescriptionText; }
            set { sDescriptionText = value ?? string.Empty; (Parent as WizardControl)?.UpdateHeader(); }
        }

        internal override string HeaderDescription => DescriptionText;
    }

    public class WelcomeWizardPage : BaseWizardPage
    {
        private string sIntroductionText = string.Empty;

        public WelcomeWizardPage() { Text = "Welcome to the Wizard"; }

        public string IntroductionText
        {
            get { return sIntroductionText; }
            set { sIntroductionText = value ?? string.Empty; (Parent as WizardControl)?.UpdateHeader(); }
        }

        internal override string HeaderDescription => IntroductionText;
    }

    public class CompletionWizardPage : BaseWizardPage
    {
        public CompletionWizardPage() { Text = "Completing the Wizard"; }

        internal override string HeaderDescription => "To close this wizard, click Finish.";
    }

    /// <summary>The pages in navigation order; a page added here is also added to the wizard's controls.</summary>
    public class WizardPageCollection : Collection<BaseWizardPage>
    {
        private readonly WizardControl oOwner;

        internal WizardPageCollection(WizardControl oOwner) { this.oOwner = oOwner; }

        public void AddRange(BaseWizardPage[] oPages)
        {
            foreach (BaseWizardPage oPage in oPages)
                Add(oPage);
        }

        protected override void InsertItem(int index, BaseWizardPage item)
        {
            base.InsertItem(index, item);
            oOwner.PageAdded(item);
        }
    }

    /// <summary>Shows one page at a time under a header, with the buttons Back, Next (Finish on the last page) and Cancel.</summary>
    public class WizardControl : Control, ISupportInitialize
    {
        private const int HeaderHeight = 72;
        private const int FooterHeight = 48;

        private readonly Panel pnlHeader = new Panel();
        private readonly Label lblTitle = new Label();
        private readonly Label lblDescription = new Label();
        private readonly Panel pnlFooter = new Panel();
        private readonly Button btnBack = new Button();
        private readonly Button btnNext = new Button();
        private readonly Button btnCancel = new Button();
        private BaseWizardPage oSelectedPage;

        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event CancelEventHandler CancelClick;
        public event CancelEventHandler FinishClick;

        public WizardControl()
        {
            Pages = new WizardPageCollection(this);

            pnlHeader.BackColor = Color.White;
            lblTitle.Font = new Font(Font, FontStyle.Bold);
            pnlHeader.Controls.Add(lblTitle);
            pnlHeader.Controls.Add(lblDescription);
            pnlHeader.Controls.Add(new Label { BorderStyle = BorderStyle.Fixed3D, Dock = DockStyle.Bottom, Height = 2 });

            btnBack.Text = "< &Back";
            btnNext.Text = "&Next >";
            btnCancel.Text = "Cancel";
            btnBack.Click += (s, e) => SelectedPage = FindVisiblePage(-1);
            btnNext.Click += (s, e) => MoveNext();
            btnCancel.Click += (s, e) => Close(CancelClick);
            pnlFooter.Controls.Add(btnBack);
            pnlFooter.Controls.Add(btnNext);
            pnlFooter.Controls.Add(btnCancel);
            pnlFooter.Controls.Add(new Label { BorderStyle = BorderStyle.Fixed3D, Dock = DockStyle.Top, Height = 2 });

            Controls.Add(pnlHeader);
            Controls.Add(pnlFooter);
        }

        public WizardPageCollection Pages { get; }

        /// <summary>The page on screen; setting it shows that page and raises SelectedPageChanged.</summary>
        public BaseWizardPage SelectedPage
        {
            get { return oSelectedPage; }
            set
            {
                if (value == null || value == oSelectedPage)
                    return;
                BaseWizardPage oPrevPage = oSelectedPage;
                ShowPage(value);
                SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(oPrevPage, value));
            }
        }

        public void BeginInit() { }

        public void EndInit() { }

        internal void PageAdded(BaseWizardPage oPage)
        {
            if (oPage.Parent != this)
                Controls.Add(oPage);
            if (oSelectedPage == null && oPage.Visible)
                ShowPage(oPage);
            else
                oPage.SetOnScreen(oPage == oSelectedPage);
            UpdateButtons();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is BaseWizardPage oPage)
                oPage.SetOnScreen(oPage == oSelectedPage);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            pnlHeader.SetBounds(0, 0, Width, HeaderHeight);
            pnlFooter.SetBounds(0, Height - FooterHeight, Width, FooterHeight);
            btnCancel.SetBounds(Width - 91, 14, 75, 23);
            btnNext.SetBounds(Width - 178, 14, 75, 23);
            btnBack.SetBounds(Width - 255, 14, 75, 23);
            lblTitle.SetBounds(16, 10, Width - 32, lblTitle.Font.Height + 4);
            lblDescription.SetBounds(32, lblTitle.Bottom + 2, Width - 48, HeaderHeight - lblTitle.Bottom - 6);
            oSelectedPage?.SetBounds(16, HeaderHeight + 6, Width - 32, Height - HeaderHeight - FooterHeight - 12);
        }

        internal void UpdateHeader()
        {
            lblTitle.Text = oSelectedPage?.Text;
            lblDescription.Text = oSelectedPage?.HeaderDescription;
        }

        /// <summary>A page taken out of the navigation while it is shown gives way to the next page that takes part.</summary>
        internal void PageVisibleChanged(BaseWizardPage oPage)
        {
            if (oPage == oSelectedPage && !oPage.Visible && FindVisiblePage(1) != null)
                SelectedPage = FindVisiblePage(1);
            else
                UpdateButtons();
        }

        internal void UpdateButtons()
        {
            if (oSelectedPage == null)
                return;
            btnBack.Enabled = FindVisiblePage(-1) != null;
            btnNext.Text = FindVisiblePage(1) == null ? "&Finish" : "&Next >";
            btnNext.Enabled = oSelectedPage.AllowNext;
        }

        private void ShowPage(BaseWizardPage oPage)
        {
            BaseWizardPage oOldPage = oSelectedPage;
            oSelectedPage = oPage;
            PerformLayout();
            oPage.SetOnScreen(true);
            oOldPage?.SetOnScreen(false);
            UpdateHeader();
            UpdateButtons();
        }

        /// <summary>The nearest page before (-1) or after (1) the selected one that takes part in the navigation.</summary>
        private BaseWizardPage FindVisiblePage(int iStep)
        {
            for (int i = Pages.IndexOf(oSelectedPage) + iStep; i >= 0 && i < Pages.Count; i += iStep)
                if (Pages[i].Visible)
                    return Pages[i];
            return null;
        }

        private void MoveNext()
        {
            if (FindVisiblePage(1) == null)
            {
                Close(FinishClick);
                return;
            }
            oSelectedPage.RaisePageCommit();
            SelectedPage = FindVisiblePage(1);
        }

        /// <summary>Raises FinishClick or CancelClick; unless the handler cancels, closes the form the wizard stands on.</summary>
        private void Close(CancelEventHandler oHandler)
        {
            CancelEventArgs e = new CancelEventArgs();
            oHandler?.Invoke(this, e);
            if (!e.Cancel)
                FindForm()?.Close();
        }
    }
}
