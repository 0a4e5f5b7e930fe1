// Stand-in for the CristiPotlog.Controls wizard control, which no package registry serves: only
// the members SavePathWizardForm uses. It shows one page at a time under a header with the
// page's title and description, and has Back, Next (OK on the finish page) and Cancel buttons.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CristiPotlog.Controls
{
    /// <summary>
    /// WizardPage and Wizard form a page-at-a-time dialog control. Setting a page's Title or
    /// Description redraws the parent wizard's header. The first page is shown when the control is
    /// created, and AfterSwitchPages then reports -1 as the old index. Back and Next go through
    /// SwitchTo, whose BeforeSwitchPages handler may cancel the switch or change its target before
    /// ShowPage runs and AfterSwitchPages fires. On a Finish page, Next closes the form with OK,
    /// and Cancel always closes it with Cancel. Welcome and Finish pages both get the tall header
    /// and the welcome fonts and image.
    /// </summary>
    public enum WizardPageStyle
    {
        Standard,
        Welcome,
        Finish
    }

    /// <summary>
    /// One page of the wizard: a container for its controls, with the title and description the
    /// wizard shows above it.
    /// </summary>
    public class WizardPage : Panel
    {
        private string title = "";
        private string description = "";

        public WizardPageStyle Style { get; set; }

        public string Title
        {
            get { return title; }
            set { title = value; RefreshWizard(); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; RefreshWizard(); }
        }

        private void RefreshWizard()
        {
            Wizard wizard = Parent as Wizard;
            if (wizard != null)
            {
                wizard.RefreshHeader();
            }
        }
    }

    public class Wizard : Control
    {
        public class BeforeSwitchPagesEventArgs : EventArgs
        {
            public BeforeSwitchPagesEventArgs(int oldIndex, int newIndex)
            {
                OldIndex = oldIndex;
                NewIndex = newIndex;
            }

            public int OldIndex { get; private set; }
            public int NewIndex { get; set; }
            public bool Cancel { get; set; }
        }

        public class AfterSwitchPagesEventArgs : EventArgs
        {
            public AfterSwitchPagesEventArgs(int oldIndex, int newIndex)
            {
                OldIndex = oldIndex;
                NewIndex = newIndex;
            }

            public int OldIndex { get; private set; }
            public int NewIndex { get; private set; }
        }

        public delegate void BeforeSwitchPagesEventHandler(object sender, BeforeSwitchPagesEventArgs e);
        public delegate void AfterSwitchPagesEventHandler(object sender, AfterSwitchPagesEventArgs e);

        public event BeforeSwitchPagesEventHandler BeforeSwitchPages;
        public event AfterSwitchPagesEventHandler AfterSwitchPages;

        private const int ButtonBarHeight = 48;
        private const int HeaderHeight = 64;
        private readonly Panel header = new Panel();
        private readonly PictureBox headerPicture = new PictureBox();
        private readonly Label titleLabel = new Label();
        private readonly Label descriptionLabel = new Label();
        private readonly Button backButton = new Button();
        private readonly Button nextButton = new Button();
        private readonly Button cancelButton = new Button();
        private int selectedIndex = -1;

        public Wizard()
        {
            Pages = new List<WizardPage>();
            WelcomeFont = Font;
            WelcomeTitleFont = Font;
            headerPicture.SizeMode = PictureBoxSizeMode.Zoom;
            titleLabel.AutoSize = false;
            descriptionLabel.AutoSize = false;
            header.BackColor = SystemColors.Window;
            header.Controls.AddRange(new Control[] { headerPicture, titleLabel, descriptionLabel });
            backButton.Text = "< Back";
            nextButton.Text = "Next >";
            cancelButton.Text = "Cancel";
            backButton.Click += delegate { SwitchTo(selectedIndex - 1); };
            nextButton.Click += OnNextClick;
            cancelButton.Click += delegate { CloseForm(DialogResult.Cancel); };
            Controls.AddRange(new Control[] { header, backButton, nextButton, cancelButton });
        }

        public List<WizardPage> Pages { get; private set; }
        public Image HeaderImage { get; set; }
        public Image WelcomeImage { get; set; }
        public Font WelcomeFont { get; set; }
        public Font WelcomeTitleFont { get; set; }

        public bool BackEnabled
        {
            get { return backButton.Enabled; }
            set { backButton.Enabled = value; }
        }

        public bool NextEnabled
        {
            get { return nextButton.Enabled; }
            set { nextButton.Enabled = value; }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (selectedIndex < 0 && Pages.Count > 0)
            {
                ShowPage(0);
                if (AfterSwitchPages != null)
                {
                    AfterSwitchPages(this, new AfterSwitchPagesEventArgs(-1, 0));
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutWizard();
        }

        private void OnNextClick(object sender, EventArgs e)
        {
            if (selectedIndex >= 0 && Pages[selectedIndex].Style == WizardPageStyle.Finish)
            {
                CloseForm(DialogResult.OK);
                return;
            }
            SwitchTo(selectedIndex + 1);
        }

        /// <summary>
        /// Asks BeforeSwitchPages, which may change the target or cancel, then shows the page and
        /// tells AfterSwitchPages.
        /// </summary>
        private void SwitchTo(int index)
        {
            if (index < 0 || index >= Pages.Count)
            {
                return;
            }
            int oldIndex = selectedIndex;
            BeforeSwitchPagesEventArgs before = new BeforeSwitchPagesEventArgs(oldIndex, index);
            if (BeforeSwitchPages != null)
            {
                BeforeSwitchPages(this, before);
            }
            if (before.Cancel || before.NewIndex < 0 || before.NewIndex >= Pages.Count)
            {
                return;
            }
            ShowPage(before.NewIndex);
            if (AfterSwitchPages != null)
            {
                AfterSwitchPages(this, new AfterSwitchPagesEventArgs(oldIndex, before.NewIndex));
            }
        }

        private void ShowPage(int index)
        {
            selectedIndex = index;
            for (int i = 0; i < Pages.Count; i++)
            {
                Pages[i].Visible = i == index;
            }
            BackEnabled = index > 0;
            NextEnabled = true;
            nextButton.Text = Pages[index].Style == WizardPageStyle.Finish ? "OK" : "Next >";
            RefreshHeader();
        }

        internal void RefreshHeader()
        {
            if (selectedIndex < 0)
            {
                return;
            }
            WizardPage page = Pages[selectedIndex];
            bool welcome = page.Style != WizardPageStyle.Standard;
            titleLabel.Text = page.Title;
            descriptionLabel.Text = page.Description;
            titleLabel.Font = welcome ? WelcomeTitleFont : new Font(Font, FontStyle.Bold);
            descriptionLabel.Font = welcome ? WelcomeFont : Font;
            headerPicture.Image = welcome ? WelcomeImage : HeaderImage;
            LayoutWizard();
        }

        private void LayoutWizard()
        {
            int bottom = Height - ButtonBarHeight;
            bool welcome = selectedIndex >= 0 && Pages[selectedIndex].Style != WizardPageStyle.Standard;
            header.Bounds = new Rectangle(0, 0, Width, welcome ? bottom : HeaderHeight);
            if (welcome)
            {
                headerPicture.Bounds = new Rectangle(0, 0, 164, header.Height);
                titleLabel.Bounds = new Rectangle(176, 16, Width - 188, 64);
                descriptionLabel.Bounds = new Rectangle(176, 88, Width - 188, header.Height - 100);
            }
            else
            {
                headerPicture.Bounds = new Rectangle(Width - 64, 4, 56, 56);
                titleLabel.Bounds = new Rectangle(12, 6, Width - 84, 18);
                descriptionLabel.Bounds = new Rectangle(24, 26, Width - 96, 36);
            }
            // A page spans the header too: the form places its controls below the header.
            foreach (WizardPage page in Pages)
            {
                page.Bounds = new Rectangle(0, 0, Width, bottom);
            }
            cancelButton.Bounds = new Rectangle(Width - 88, bottom + 12, 75, 23);
            nextButton.Bounds = new Rectangle(Width - 176, bottom + 12, 75, 23);
            backButton.Bounds = new Rectangle(Width - 256, bottom + 12, 75, 23);
        }

        private void CloseForm(DialogResult result)
        {
            Form form = FindForm();
            if (form != null)
            {
                form.DialogResult = result;
                form.Close();
            }
        }
    }
}
