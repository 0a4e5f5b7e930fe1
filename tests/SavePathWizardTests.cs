using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CristiPotlog.Controls;
using Xunit;

/// <summary>
/// Windows Forms tests run one at a time, on one thread.
/// </summary>
[CollectionDefinition("Forms", DisableParallelization = true)]
public class FormsCollection
{
}

[Collection("Forms")]
public class SavePathWizardTests
{
    private static IEnumerable<Control> All(Control parent)
    {
        return parent.Controls.Cast<Control>().SelectMany(control => new[] { control }.Concat(All(control)));
    }

    /// <summary>
    /// The page shown, or null once the form has closed.
    /// </summary>
    private static WizardPage Shown(Wizard wizard)
    {
        return wizard.Pages.SingleOrDefault(page => page.Visible);
    }

    /// <summary>
    /// Shows the wizard and, once it is shown, plays the steps: a rooted path is typed into the
    /// directory box, any other step checks the radio button of the page shown whose text starts
    /// with it, or clicks the wizard button with that text. Returns the title of the page shown after each step, then the dialog result
    /// and the save path.
    /// </summary>
    private static List<string> Run(HandHistorySources sources, params string[] steps)
    {
        List<string> seen = new List<string>();
        Exception failure = null;
        using (SavePathWizardForm form = new SavePathWizardForm())
        {
            form.Shown += delegate
            {
                try
                {
                    Wizard wizard = form.Controls.OfType<Wizard>().Single();
                    foreach (string step in steps)
                    {
                        if (Path.IsPathRooted(step))
                        {
                            All(form).OfType<TextBox>().Single().Text = step;
                        }
                        else if (All(Shown(wizard)).OfType<RadioButton>().Any(radio => radio.Text.StartsWith(step)))
                        {
                            All(Shown(wizard)).OfType<RadioButton>().Single(radio => radio.Text.StartsWith(step)).Checked = true;
                        }
                        else
                        {
                            wizard.Controls.OfType<Button>().Single(button => button.Text == step).PerformClick();
                        }
                        seen.Add(Shown(wizard)?.Title);
                    }
                }
                catch (Exception e)
                {
                    failure = new Exception(string.Join("|", seen), e);
                }
                form.Close();
            };
            DialogResult result = form.ShowConfigurationDialog(sources, "TonyBet");
            if (failure != null)
            {
                throw failure;
            }
            seen.Add(result.ToString());
            seen.Add(form.SavePath);
        }
        return seen;
    }

    private static HandHistorySources Sources(string holdemManager1Path, string pokerTrackerRoom, string pokerTrackerPath)
    {
        HandHistorySources sources = new HandHistorySources();
        sources.HoldemManager1Path = holdemManager1Path;
        sources.PokerTrackerPaths = new Dictionary<string, List<string>>();
        if (pokerTrackerRoom != null)
        {
            sources.PokerTrackerPaths[pokerTrackerRoom] = new List<string> { pokerTrackerPath };
        }
        return sources;
    }

    private const string Manager = "Select one of the installed managers";
    private const string Tracker = "Select one of the Poker Tracker configurations";
    private const string Manual = "Manual path selection";
    private const string Finish = "Save path configured successfully";

    [Fact]
    public void HoldemManagerChoiceFinishesWithItsPath()
    {
        Assert.Equal(new[] { Manager, Manager, Manager, Finish, Manager, Finish, null, "OK", @"C:\HM1" },
            Run(Sources(@"C:\HM1", null, null), "Next >", "Next >", "Holdem Manager 1", "Next >", "< Back", "Next >", "OK"));
    }

    [Fact]
    public void PokerTrackerChoiceGoesThroughItsConfigurationsToFinish()
    {
        Assert.Equal(new[] { Manager, Manager, Tracker, Tracker, Finish, Tracker, Finish, null, "OK", @"C:\PT" },
            Run(Sources(null, "TonyBet", @"C:\PT"), "Next >", "Poker Tracker", "Next >", "Room: TonyBet", "Next >", "< Back", "Next >", "OK"));
    }

    [Fact]
    public void ManualPageTakesAnExistingFolderAndBackReturnsToTheManagerPage()
    {
        string folder = Path.GetTempPath();
        Assert.Equal(new[] { Manager, Manager, Manual, Manual, Finish, Manual, Manager, "Cancel", folder },
            Run(Sources(null, null, null), "Next >", "Select path manually", "Next >", folder, "Next >", "< Back", "< Back"));
    }
}
