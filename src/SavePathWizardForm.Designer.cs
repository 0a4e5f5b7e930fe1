partial class SavePathWizardForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            DisposeComponents();
        }
        base.Dispose(disposing);
    }

    private void DisposeComponents()
    {
        if (components != null)
        {
            components.Dispose();
        }
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SavePathWizardForm));
        this.wizMain = new CristiPotlog.Controls.Wizard();
        this.welcomePage = new CristiPotlog.Controls.WizardPage();
        this.finishPage = new CristiPotlog.Controls.WizardPage();
        this.selectPathManualPage = new CristiPotlog.Controls.WizardPage();
        this.btnBrowse = new System.Windows.Forms.Button();
        this.tbDirectory = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.selectPokertrackerPathPage = new CristiPotlog.Controls.WizardPage();
        this.pnlTrackerConfigSelections = new System.Windows.Forms.Panel();
        this.selectManagerPage = new CristiPotlog.Controls.WizardPage();
        this.pnlHoldemSelections = new System.Windows.Forms.Panel();
        this.rbtnManualSelect = new System.Windows.Forms.RadioButton();
        this.rbtnPokerTracker = new System.Windows.Forms.RadioButton();
        this.rbtnHoldemManager2 = new System.Windows.Forms.RadioButton();
        this.rbtnHoldemManager1 = new System.Windows.Forms.RadioButton();
        this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
        this.wizMain.SuspendLayout();
        this.selectPathManualPage.SuspendLayout();
        this.selectPokertrackerPathPage.SuspendLayout();
        this.selectManagerPage.SuspendLayout();
        this.pnlHoldemSelections.SuspendLayout();
        this.SuspendLayout();
        // 
        // WizMain
        // 
        this.wizMain.Controls.Add(this.selectPokertrackerPathPage);
        this.wizMain.Controls.Add(this.selectManagerPage);
        this.wizMain.Controls.Add(this.welcomePage);
        this.wizMain.Controls.Add(this.finishPage);
        this.wizMain.Controls.Add(this.selectPathManualPage);
        this.wizMain.HeaderImage = ((System.Drawing.Image)(resources.GetObject("WizMain.HeaderImage")));
        this.wizMain.Location = new System.Drawing.Point(0, 0);
        this.wizMain.Name = "WizMain";
        this.wizMain.Pages.AddRange(new CristiPotlog.Controls.WizardPage[] {
            this.welcomePage,
            this.selectManagerPage,
            this.selectPokertrackerPathPage,
            this.selectPathManualPage,
            this.finishPage});
        this.wizMain.Size = new System.Drawing.Size(582, 347);
        this.wizMain.TabIndex = 0;
        this.wizMain.WelcomeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.wizMain.WelcomeImage = ((System.Drawing.Image)(resources.GetObject("WizMain.WelcomeImage")));
        this.wizMain.WelcomeTitleFont = new System.Drawing.Font("Microsoft Sans Serif", 16.25F);
        this.wizMain.BeforeSwitchPages += new CristiPotlog.Controls.Wizard.BeforeSwitchPagesEventHandler(this.OnBeforeSwitchPages);
        this.wizMain.AfterSwitchPages += new CristiPotlog.Controls.Wizard.AfterSwitchPagesEventHandler(this.OnAfterSwitchPages);
        // 
        // welcomePage
        // 
        this.welcomePage.Description = "This wizard will help you to choose where to save downloaded hands";
        this.welcomePage.Location = new System.Drawing.Point(0, 0);
        this.welcomePage.Name = "welcomePage";
        this.welcomePage.Size = new System.Drawing.Size(582, 299);
        this.welcomePage.Style = CristiPotlog.Controls.WizardPageStyle.Welcome;
        this.welcomePage.TabIndex = 10;
        this.welcomePage.Title = "Welcome to save path configuration wizard";
        // 
        // finishPage
        // 
        this.finishPage.Description = "Press \"OK\" to finish configuration";
        this.finishPage.Location = new System.Drawing.Point(0, 0);
        this.finishPage.Name = "finishPage";
        this.finishPage.Size = new System.Drawing.Size(582, 299);
        this.finishPage.Style = CristiPotlog.Controls.WizardPageStyle.Finish;
        this.finishPage.TabIndex = 11;
        this.finishPage.Title = "Save path configured successfully";
        // 
        // selectPathManualPage
        // 
        this.selectPathManualPage.Controls.Add(this.btnBrowse);
        this.selectPathManualPage.Controls.Add(this.tbDirectory);
        this.selectPathManualPage.Controls.Add(this.label1);
        this.selectPathManualPage.Description = "Select a path where you want {0} hand histories to be saved";
        this.selectPathManualPage.Location = new System.Drawing.Point(0, 0);
        this.selectPathManualPage.Name = "selectPathManualPage";
        this.selectPathManualPage.Size = new System.Drawing.Size(428, 208);
        this.selectPathManualPage.TabIndex = 14;
        this.selectPathManualPage.Title = "Manual path selection";
        // 
        // btnBrowse
        // 
        this.btnBrowse.Location = new System.Drawing.Point(474, 93);
        this.btnBrowse.Name = "btnBrowse";
        this.btnBrowse.Size = new System.Drawing.Size(105, 23);
        this.btnBrowse.TabIndex = 2;
        this.btnBrowse.Text = "Browse...";
        this.btnBrowse.UseVisualStyleBackColor = true;
        this.btnBrowse.Click += new System.EventHandler(this.OnBrowseClick);
        // 
        // tbDirectory
        // 
        this.tbDirectory.Location = new System.Drawing.Point(79, 95);
        this.tbDirectory.Name = "tbDirectory";
        this.tbDirectory.Size = new System.Drawing.Size(389, 20);
        this.tbDirectory.TabIndex = 1;
        this.tbDirectory.TextChanged += new System.EventHandler(this.OnDirectoryTextChanged);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(21, 98);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(52, 13);
        this.label1.TabIndex = 0;
        this.label1.Text = "Directory:";
        // 
        // selectPokertrackerPathPage
        // 
        this.selectPokertrackerPathPage.Controls.Add(this.pnlTrackerConfigSelections);
        this.selectPokertrackerPathPage.Description = "We found these Poker Tracker configurations, please select the configuration whi" +
    "ch corresponds to {0}  handhistory type";
        this.selectPokertrackerPathPage.Location = new System.Drawing.Point(0, 0);
        this.selectPokertrackerPathPage.Name = "selectPokertrackerPathPage";
        this.selectPokertrackerPathPage.Size = new System.Drawing.Size(582, 299);
        this.selectPokertrackerPathPage.TabIndex = 13;
        this.selectPokertrackerPathPage.Title = "Select one of the Poker Tracker configurations";
        // 
        // pnlTrackerConfigSelections
        // 
        this.pnlTrackerConfigSelections.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.pnlTrackerConfigSelections.Location = new System.Drawing.Point(0, 61);
        this.pnlTrackerConfigSelections.Name = "pnlTrackerConfigSelections";
        this.pnlTrackerConfigSelections.Size = new System.Drawing.Size(582, 238);
        this.pnlTrackerConfigSelections.TabIndex = 0;
        // 
        // selectManagerPage
        // 
        this.selectManagerPage.Controls.Add(this.pnlHoldemSelections);
        this.selectManagerPage.Description = "We discovered that you have more than one handhistory manager installed, please " +
    "select a manager you would like to export {0} hand history to";
        this.selectManagerPage.Location = new System.Drawing.Point(0, 0);
        this.selectManagerPage.Name = "selectManagerPage";
        this.selectManagerPage.Size = new System.Drawing.Size(582, 299);
        this.selectManagerPage.TabIndex = 12;
        this.selectManagerPage.Title = "Select one of the installed managers";
        // 
        // pnlHoldemSelections
        // 
        this.pnlHoldemSelections.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.pnlHoldemSelections.Controls.Add(this.rbtnManualSelect);
        this.pnlHoldemSelections.Controls.Add(this.rbtnPokerTracker);
        this.pnlHoldemSelections.Controls.Add(this.rbtnHoldemManager2);
        this.pnlHoldemSelections.Controls.Add(this.rbtnHoldemManager1);
        this.pnlHoldemSelections.Location = new System.Drawing.Point(0, 63);
        this.pnlHoldemSelections.Name = "pnlHoldemSelections";
        this.pnlHoldemSelections.Size = new System.Drawing.Size(582, 236);
        this.pnlHoldemSelections.TabIndex = 0;
        // 
        // rbtnManualSelect
        // 
        this.rbtnManualSelect.AutoSize = true;
        this.rbtnManualSelect.Location = new System.Drawing.Point(35, 160);
        this.rbtnManualSelect.Name = "rbtnManualSelect";
        this.rbtnManualSelect.Size = new System.Drawing.Size(123, 17);
        this.rbtnManualSelect.TabIndex = 3;
        this.rbtnManualSelect.TabStop = true;
        this.rbtnManualSelect.Text = "Select path manually";
        this.rbtnManualSelect.UseVisualStyleBackColor = true;
        this.rbtnManualSelect.CheckedChanged += new System.EventHandler(this.OnManagerSelectionChanged);
        // 
        // rbtnPokerTracker
        // 
        this.rbtnPokerTracker.AutoSize = true;
        this.rbtnPokerTracker.Location = new System.Drawing.Point(35, 116);
        this.rbtnPokerTracker.Name = "rbtnPokerTracker";
        this.rbtnPokerTracker.Size = new System.Drawing.Size(93, 17);
        this.rbtnPokerTracker.TabIndex = 2;
        this.rbtnPokerTracker.TabStop = true;
        this.rbtnPokerTracker.Text = "Poker Tracker";
        this.rbtnPokerTracker.UseVisualStyleBackColor = true;
        this.rbtnPokerTracker.CheckedChanged += new System.EventHandler(this.OnManagerSelectionChanged);
        // 
        // rbtnHoldemManager2
        // 
        this.rbtnHoldemManager2.AutoSize = true;
        this.rbtnHoldemManager2.Location = new System.Drawing.Point(35, 72);
        this.rbtnHoldemManager2.Name = "rbtnHoldemManager2";
        this.rbtnHoldemManager2.Size = new System.Drawing.Size(115, 17);
        this.rbtnHoldemManager2.TabIndex = 1;
        this.rbtnHoldemManager2.TabStop = true;
        this.rbtnHoldemManager2.Text = "Holdem Manager 2";
        this.rbtnHoldemManager2.UseVisualStyleBackColor = true;
        this.rbtnHoldemManager2.CheckedChanged += new System.EventHandler(this.OnManagerSelectionChanged);
        // 
        // rbtnHoldemManager1
        // 
        this.rbtnHoldemManager1.AutoSize = true;
        this.rbtnHoldemManager1.Location = new System.Drawing.Point(35, 28);
        this.rbtnHoldemManager1.Name = "rbtnHoldemManager1";
        this.rbtnHoldemManager1.Size = new System.Drawing.Size(115, 17);
        this.rbtnHoldemManager1.TabIndex = 0;
        this.rbtnHoldemManager1.TabStop = true;
        this.rbtnHoldemManager1.Text = "Holdem Manager 1";
        this.rbtnHoldemManager1.UseVisualStyleBackColor = true;
        this.rbtnHoldemManager1.CheckedChanged += new System.EventHandler(this.OnManagerSelectionChanged);
        // 
        // folderBrowserDialog
        // 
        this.folderBrowserDialog.Description = "Select hand history saving path";
        this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
        // 
        // WizardForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(582, 347);
        this.Controls.Add(this.wizMain);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximumSize = new System.Drawing.Size(1024, 385);
        this.MinimumSize = new System.Drawing.Size(16, 385);
        this.Name = "WizardForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Save path configuration wizard";
        this.wizMain.ResumeLayout(false);
        this.selectPathManualPage.ResumeLayout(false);
        this.selectPathManualPage.PerformLayout();
        this.selectPokertrackerPathPage.ResumeLayout(false);
        this.selectManagerPage.ResumeLayout(false);
        this.pnlHoldemSelections.ResumeLayout(false);
        this.pnlHoldemSelections.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    private CristiPotlog.Controls.Wizard wizMain;
    private CristiPotlog.Controls.WizardPage welcomePage;
    private CristiPotlog.Controls.WizardPage finishPage;
    private CristiPotlog.Controls.WizardPage selectManagerPage;
    private System.Windows.Forms.Panel pnlHoldemSelections;
    private System.Windows.Forms.RadioButton rbtnManualSelect;
    private System.Windows.Forms.RadioButton rbtnPokerTracker;
    private System.Windows.Forms.RadioButton rbtnHoldemManager2;
    private System.Windows.Forms.RadioButton rbtnHoldemManager1;
    private CristiPotlog.Controls.WizardPage selectPokertrackerPathPage;
    private System.Windows.Forms.Panel pnlTrackerConfigSelections;
    private CristiPotlog.Controls.WizardPage selectPathManualPage;
    private System.Windows.Forms.Button btnBrowse;
    private System.Windows.Forms.TextBox tbDirectory;
    private System.Windows.Forms.Label label1;
}
