/*
 * Runs a five-page wizard that picks the folder where one room's downloaded hand histories are
 * saved. ShowConfigurationDialog fills the page texts and the manager and Poker Tracker choices
 * from a HandHistorySources object, clears SavePath, and shows the form modally.
 * OnBeforeSwitchPages steers moves by page index (0 welcome, 1 manager, 2 Poker Tracker, 3 manual,
 * 4 finish): it reads paths back out of radio button captions, skips pages and checks manual
 * input. OnAfterSwitchPages enables Next for each page and stores in the Tag of the manual and
 * finish pages the index they were entered from, so Back returns there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CristiPotlog.Controls;

public partial class SavePathWizardForm : Form
{
    /// <summary>
    /// Poker Tracker option buttons created at run time, kept so the next PopulateConfigOptions
    /// call can remove, unhook and dispose them.
    /// </summary>
    private List<RadioButton> trackerRadioButtons;
    /// <summary>
    /// One delegate shared by every dynamic button, so the same instance is attached and detached.
    /// </summary>
    private EventHandler trackerSelectionChangedHandler;
    /// <summary>
    /// Result of the wizard; ShowConfigurationDialog resets it to null, and the manager, Poker
    /// Tracker or manual step sets it.
    /// </summary>
    public string SavePath;

    public SavePathWizardForm()
    {
        InitializeComponent();
        trackerRadioButtons = new List<RadioButton>();
        trackerSelectionChangedHandler = new EventHandler(OnTrackerSelectionChanged);
    }

    /// <summary>
    /// Replaces the Poker Tracker page's buttons with one per option, spread evenly down 218 pixels
    /// of the panel; a null or empty list just leaves the panel empty.
    /// </summary>
    public void PopulateConfigOptions(List<string> options)
    {
        foreach (RadioButton radioButton in trackerRadioButtons)
        {
            pnlTrackerConfigSelections.Controls.Remove(radioButton);
            radioButton.CheckedChanged -= trackerSelectionChangedHandler;
            radioButton.Dispose();
        }
        trackerRadioButtons.Clear();

        if (options != null && options.Count > 0)
        {
            pnlTrackerConfigSelections.Invalidate();
            // Integer spacing with count + 1 gaps: 3 options give step 218 / 4 = 54, so the
            // centres are at 54, 108 and 162. From 218 options on, step is 0 and every button gets
            // the same Top.
            int step = 218 / (options.Count + 1);
            int position = step;
            for (int i = 0; i < options.Count; i++)
            {
                RadioButton radioButton = new RadioButton();
                radioButton.AutoSize = true;
                // All buttons share this panel, so checking one unchecks the others.
                pnlTrackerConfigSelections.Controls.Add(radioButton);
                radioButton.Text = options[i];
                radioButton.Invalidate();
                radioButton.Left = 20;
                // Subtracting half the height centres the button on position, and the extra 10
                // pixels push every button down.
                radioButton.Top = position - radioButton.Height / 2 + 10;
                radioButton.CheckedChanged += trackerSelectionChangedHandler;
                trackerRadioButtons.Add(radioButton);
                position += step;
            }
        }
    }

    /// <summary>
    /// Enables each Holdem Manager choice only when its path is known. The path goes into the
    /// caption as "Path: '...'" because OnBeforeSwitchPages reads it back from there.
    /// </summary>
    public void UpdateManagerButtons(string holdemManager1Path, string holdemManager2Path, bool pokerTrackerFound)
    {
        if (!string.IsNullOrEmpty(holdemManager1Path))
        {
            rbtnHoldemManager1.Text = string.Format("Holdem Manager 1{0}Path: '{1}'", Environment.NewLine, holdemManager1Path);
            rbtnHoldemManager1.Enabled = true;
        }
        else
        {
            rbtnHoldemManager1.Text = "Holdem Manager 1";
            rbtnHoldemManager1.Enabled = false;
        }

        if (!string.IsNullOrEmpty(holdemManager2Path))
        {
            rbtnHoldemManager2.Text = string.Format("Holdem Manager 2{0}Path: '{1}'", Environment.NewLine, holdemManager2Path);
            rbtnHoldemManager2.Enabled = true;
        }
        else
        {
            rbtnHoldemManager2.Text = "Holdem Manager 2";
            rbtnHoldemManager2.Enabled = false;
        }

        // The manual-select button is never changed here and stays available.
        rbtnPokerTracker.Enabled = pokerTrackerFound;
    }

    /// <summary>
    /// Writes the finish page summary; an empty or null SavePath shows the error text instead.
    /// </summary>
    public void UpdateFinishPage(string managerType)
    {
        string description;
        if (!string.IsNullOrEmpty(SavePath))
        {
            description = string.Format("Save path configured successfully{2}  Manager type: {0}{2}  Path: \"{1}\"", managerType, SavePath, Environment.NewLine);
        }
        else
        {
            description = "Error confuguring hand history save path";
        }
        finishPage.Description = description;
    }

    public DialogResult ShowConfigurationDialog(HandHistorySources sources, string roomName)
    {
        // The room name is put into every page description before the dialog opens.
        welcomePage.Description = string.Format("Program can not automatically configure '{0}' hand history saving. This wizard will help you to choose where to save '{0}' downloaded hand history", roomName);
        selectManagerPage.Description = string.Format("We discovered that you have more than one handhistory manager installed, please select a manager you would like to export '{0}' hand history to", roomName);
        selectPokertrackerPathPage.Description = string.Format("We found these Poker Tracker configurations, please select the configuration which corresponds to '{0}'  handhistory type", roomName);
        selectPathManualPage.Description = string.Format("Select a path where you want '{0}' hand histories to be saved", roomName);
        SavePath = null;

        List<string> options = new List<string>();
        bool pokerTrackerFound = false;
        Dictionary<string, List<string>> trackerPaths = sources.PokerTrackerPaths;
        // pokerTrackerFound becomes true whenever the dictionary has entries, even if every list
        // is empty; the Poker Tracker page then offers only the manual option.
        if (trackerPaths != null && trackerPaths.Count > 0)
        {
            pokerTrackerFound = true;
            foreach (string room in sources.PokerTrackerPaths.Keys)
            {
                List<string> paths = sources.PokerTrackerPaths[room];
                if (paths != null && paths.Count > 0)
                {
                    // Only the first path of each room is offered, for example "Room: A", a new
                    // line, then "Path: 'C:\HH'".
                    options.Add(string.Format("Room: {0}{2}Path: '{1}'", room, paths[0], Environment.NewLine));
                }
            }
        }
        // Always the last option; case 2 spots it by its text and lets the wizard go on to the
        // manual page.
        options.Add("Select path manually");

        // Buttons must be set up before ShowDialog, which blocks until the wizard closes.
        UpdateManagerButtons(sources.HoldemManager1Path, sources.HoldemManager2Path, pokerTrackerFound);
        PopulateConfigOptions(options);
        return ShowDialog();
    }

    private void OnBeforeSwitchPages(object sender, Wizard.BeforeSwitchPagesEventArgs e)
    {
        // Only forward moves are checked and redirected; Back is handled in the else branch.
        if (e.OldIndex < e.NewIndex)
        {
            switch (e.OldIndex)
            {
                // Leaving the manager page: the checked choice picks the next page.
                case 1:
                    if (rbtnHoldemManager1.Checked || rbtnHoldemManager2.Checked)
                    {
                        if (rbtnHoldemManager1.Checked)
                        {
                            string text = rbtnHoldemManager1.Text;
                            int index = text.IndexOf("Path: '");
                            if (index > -1 && index + 7 < text.Length)
                            {
                                int start = index + 7;
                                // For the caption "Holdem Manager 1", a new line, then "Path:
                                // 'C:\HH'", start lands just past "Path: '" and the length leaves
                                // off the closing quote, giving C:\HH.
                                SavePath = text.Substring(start, text.Length - start - 1);
                            }
                            UpdateFinishPage("Holdem Manager 1");
                        }
                        if (rbtnHoldemManager2.Checked)
                        {
                            string text = rbtnHoldemManager2.Text;
                            int index = text.IndexOf("Path: '");
                            if (index > -1 && index + 7 < text.Length)
                            {
                                int start = index + 7;
                                SavePath = text.Substring(start, text.Length - start - 1);
                            }
                            UpdateFinishPage("Holdem Manager 2");
                        }
                        // A Holdem Manager choice needs no more input, so the wizard jumps
                        // straight to the finish page.
                        e.NewIndex = 4;
                        finishPage.Tag = 1;
                    }
                    if (rbtnPokerTracker.Checked)
                    {
                        e.NewIndex = 2;
                    }
                    if (rbtnManualSelect.Checked)
                    {
                        e.NewIndex = 3;
                        selectPathManualPage.Tag = 1;
                    }
                    break;

                case 2:
                {
                    // Takes the text of the last checked button on the Poker Tracker panel.
                    string selected = null;
                    foreach (RadioButton radioButton in pnlTrackerConfigSelections.Controls)
                    {
                        if (radioButton.Checked)
                        {
                            selected = radioButton.Text;
                        }
                    }
                    if (string.IsNullOrEmpty(selected) || selected.Contains("Select path manually"))
                    {
                        // Leaving NewIndex as the wizard set it sends the manual choice, or no
                        // choice, on to the next page.
                        break;
                    }
                    int index = selected.IndexOf("Path: '");
                    if (index > -1 && index + 7 < selected.Length - 1)
                    {
                        int start = index + 7;
                        SavePath = selected.Substring(start, selected.Length - start - 1);
                    }
                    // A parsed Poker Tracker path also skips the manual page.
                    e.NewIndex = 4;
                    finishPage.Tag = 2;
                    UpdateFinishPage("Poker Tracker");
                    break;
                }

                // Manual page: setting e.Cancel keeps the user on the page.
                case 3:
                    if (string.IsNullOrEmpty(tbDirectory.Text))
                    {
                        MessageBox.Show("Path cannot be empty");
                        e.Cancel = true;
                    }
                    else if (Directory.Exists(tbDirectory.Text))
                    {
                        SavePath = tbDirectory.Text;
                        UpdateFinishPage("manually selected");
                    }
                    else
                    {
                        if (MessageBox.Show("Path does not exist, do you want to create it?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            try
                            {
                                if (Directory.CreateDirectory(tbDirectory.Text) != null)
                                {
                                    SavePath = tbDirectory.Text;
                                    UpdateFinishPage("manually selected");
                                }
                                else
                                {
                                    SavePath = null;
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(string.Format("Cannot create directory \"{0}\" with error message \"{1}\", try to select another path", tbDirectory.Text, ex.Message));
                                e.Cancel = true;
                            }
                            // Returning here lets the move go ahead unless creating the folder
                            // threw.
                            return;
                        }
                        // Declining to create the folder keeps the user on the page.
                        MessageBox.Show("Path cannot be empty");
                        e.Cancel = true;
                    }
                    break;
            }
        }
        else
        {
            // Back from the manual page returns to the page recorded in its Tag, 1 or 2, not
            // always to index 2.
            if (e.OldIndex == 3)
            {
                if (!object.Equals(selectPathManualPage.Tag, -1))
                {
                    e.NewIndex = (int)selectPathManualPage.Tag;
                }
            }
            else if (e.OldIndex == 4 && !object.Equals(finishPage.Tag, -1))
            {
                // Back from the finish page returns to the page it was entered from.
                e.NewIndex = (int)finishPage.Tag;
            }
        }
    }

    private void OnAfterSwitchPages(object sender, Wizard.AfterSwitchPagesEventArgs e)
    {
        // Runs after each move so Next matches the current selection on the new page.
        switch (e.NewIndex)
        {
            case 1:
                UpdateManagerNextButton();
                break;
            case 2:
                UpdateTrackerNextButton();
                break;
            case 3:
                // Record where the manual page was entered from going forward. The backward branch
                // of OnBeforeSwitchPages uses this.
                if (e.OldIndex < e.NewIndex)
                {
                    selectPathManualPage.Tag = e.OldIndex;
                }
                UpdateManualNextButton();
                break;
            case 4:
                wizMain.BackEnabled = true;
                // Records the real source page, replacing the Tag set in OnBeforeSwitchPages.
                finishPage.Tag = e.OldIndex;
                break;
        }
    }

    private void OnManagerSelectionChanged(object sender, EventArgs e)
    {
        UpdateManagerNextButton();
    }

    private void OnTrackerSelectionChanged(object sender, EventArgs e)
    {
        UpdateTrackerNextButton();
    }

    /// <summary>
    /// Opens the folder browser at the typed folder if it exists; choosing OK copies the result
    /// into the text box.
    /// </summary>
    private void OnBrowseClick(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(tbDirectory.Text) && Directory.Exists(tbDirectory.Text))
        {
            folderBrowserDialog.SelectedPath = tbDirectory.Text;
        }
        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
        {
            tbDirectory.Text = folderBrowserDialog.SelectedPath;
        }
        UpdateManualNextButton();
    }

    private void OnDirectoryTextChanged(object sender, EventArgs e)
    {
        UpdateManualNextButton();
    }

    /// <summary>
    /// Treats every control on the manager panel as a RadioButton, so the panel must hold only
    /// radio buttons; Next stays off until one is checked.
    /// </summary>
    private void UpdateManagerNextButton()
    {
        bool anyChecked = false;
        foreach (RadioButton radioButton in pnlHoldemSelections.Controls)
        {
            if (radioButton.Checked)
            {
                anyChecked = true;
                break;
            }
        }
        wizMain.NextEnabled = anyChecked;
    }

    /// <summary>
    /// Same check for the Poker Tracker panel, which holds only the buttons that
    /// PopulateConfigOptions adds.
    /// </summary>
    private void UpdateTrackerNextButton()
    {
        bool anyChecked = false;
        foreach (RadioButton radioButton in pnlTrackerConfigSelections.Controls)
        {
            if (radioButton.Checked)
            {
                anyChecked = true;
                break;
            }
        }
        wizMain.NextEnabled = anyChecked;
    }

    /// <summary>
    /// Only checks that the text is not empty; whether the folder exists is checked when leaving
    /// page 3.
    /// </summary>
    private void UpdateManualNextButton()
    {
        wizMain.NextEnabled = !string.IsNullOrEmpty(tbDirectory.Text);
    }
}
