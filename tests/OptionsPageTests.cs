/*
 * Drives the add-in's options page the way a user would, through AddInHost.Answering. Answering
 * gets a callback that acts on each shown form and an action that opens the dialog. The text the
 * callback returns picks the form's button, and null leaves the form open. Choices made with OK
 * persist in Settings.Default and change where the next export writes; Annuler leaves the settings
 * as they were.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Examples.Properties;
using OblaLio.Api.V242.Extensibility;
using Xunit;
using Application = OblaLio.Api.V242.Application;

namespace Tests
{
    /// <summary>The options page as the application shows it (OK / Annuler), used as a user would.</summary>
    public class OptionsPageTests
    {
        /// <summary>
        /// The add-in itself provides the options page.
        /// </summary>
        static IOptionsPageExtensibility Options => (IOptionsPageExtensibility)AddInHost.AddIn;

        /// <summary>
        /// Searches nested controls too; Single requires exactly one control with that name.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control { return (T)form.Controls.Find(name, true).Single(); }

        [Fact]
        public void AcceptedChoicesAreSavedAndTheNextExportWritesToTheChosenFolder()
        {
            var command = AddInHost.Command("export_stp");
            // Preset so the form opens with the sub-folder box checked.
            Settings.Default.checkBoxSubFolder = true;
            string folder = AddInHost.NewFolder();
            var states = new List<string>();
            DialogResult result = DialogResult.None;

            AddInHost.Answering(form =>
            {
                var box = Find<TextBox>(form, "TextBoxPathFolder");
                var tous = Find<RadioButton>(form, "radioButtonTous");
                var sheetNumber = Find<CheckBox>(form, "checkBoxAddFeuilleFileNumber");
                var subFolder = Find<CheckBox>(form, "checkBoxSubFolder");
                // On opening, the path box and Tous are disabled.
                states.Add($"shown: sub folder {subFolder.Checked}, box {box.Enabled}, Tous {tous.Enabled}");
                // Choose-folder enables the path box and file-path disables it again, then
                // choose-folder is picked once more so the typed folder is kept.
                Find<RadioButton>(form, "radioButtonChooseFolder").PerformClick();
                states.Add("choose folder: box " + box.Enabled);
                Find<RadioButton>(form, "radioButtonFilePath").PerformClick();
                states.Add("file path: box " + box.Enabled);
                Find<RadioButton>(form, "radioButtonChooseFolder").PerformClick();
                box.Text = folder;
                subFolder.Checked = false;
                Find<CheckBox>(form, "checkBoxSTEPasm").Checked = true;
                // Ticking the sheet-number box enables Tous.
                sheetNumber.Checked = true;
                states.Add("sheet number: Tous " + tous.Enabled);
                Find<RadioButton>(form, "radioButtonDoublons").PerformClick();
                return "OK";
            }, () => result = Application.ShowOptions(Options));

            Assert.Equal(new[]
            {
                "shown: sub folder True, box False, Tous False", "choose folder: box True", "file path: box False", "sheet number: Tous True"
            }, states);
            Assert.Equal(DialogResult.OK, result);
            var saved = Settings.Default;
            Assert.Equal((true, folder, false, true, true, true),
                (saved.radioButtonChooseFolder, saved.TextBoxPathFolder, saved.checkBoxSubFolder, saved.Export_AsmSTEP, saved.checkBoxAddFeuilleFileNumber, saved.radioButtonDoublons));

            // With sub-folder unticked, the export writes Ensemble.stp straight into the chosen
            // folder.
            Document.Create().MainPart.Name = "Ensemble";
            command.Execute();
            Assert.Equal(new[] { Path.Combine(folder, "Ensemble.stp") }, Directory.GetFiles(folder));
        }

        [Fact]
        public void TheFolderButtonFillsThePathBoxAndAnnulerSavesNothing()
        {
            AddInHost.Command("export_stp");
            string filled = null;
            bool browsing = false;

            var seen = AddInHost.Answering(form =>
            {
                // Any form other than Options is the folder browser; choosing the node tagged "/"
                // and OK fills the path box.
                if (form.Text != "Options")
                {
                    var tree = AddInHost.AllControls(form).OfType<TreeView>().Single();
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == "/");
                    return "OK";
                }
                if (!browsing)
                {
                    browsing = true;
                    var browse = AddInHost.AllControls(form).OfType<Button>().Single(b => b.Text == "...");
                    // BeginInvoke defers the click until the callback returns, so the modal
                    // browser opens after this answer; null keeps Options open.
                    form.BeginInvoke(new Action(browse.PerformClick));
                    return null;
                }
                // While the browser is still open modally, Options is left alone.
                if (System.Windows.Forms.Application.OpenForms.Cast<Form>().Any(f => f.Modal && f != form)) return null;
                filled = Find<TextBox>(form, "TextBoxPathFolder").Text;
                return "Annuler";
            }, () => Application.ShowOptions(Options));

            Assert.Equal(new[] { "Browse For Folder: ", "Options: " }, seen);
            Assert.Equal("/", filled);
            // Annuler left the saved path empty even though the box showed "/".
            Assert.Equal("", Settings.Default.TextBoxPathFolder);
        }
    }
}
