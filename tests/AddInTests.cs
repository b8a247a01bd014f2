/*
 * Tests the add-in as AddInHost loads it. They check that its ribbon lists exactly the expected
 * commands, that the licensed commands stay disabled, and that three other commands turn on and
 * off with the open window, the face selection and the part type. A last test checks that the
 * options page copies settings into its controls and writes changed controls back. Each test gets
 * its commands through AddInHost.Command, which first puts every setting back to its default, so
 * no test depends on settings left behind by another.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Examples.Properties;
using OblaLio.Api.V242.Extensibility;
using Xunit;

namespace Tests
{
    public class AddInTests
    {
        /// <summary>
        /// Short names of every command expected on the ribbon. The "Export_v25r1." prefix is added
        /// before comparing.
        /// </summary>
        static readonly string[] CommandNames =
        {
            "export_pdf", "export_dxf", "export_stp", "export_iges", "ExportSTLcomponent", "ExportSTLselection",
            "SaveAsDXF", "NormalDrawCurves", "NormalDrawCurvesSheet", "part_dxf_pdf_step", "test_script"
        };

        /// <summary>
        /// The subset expected to stay disabled. The three commands left out (part_dxf_pdf_step,
        /// NormalDrawCurves, NormalDrawCurvesSheet) have their own enabling tests below.
        /// </summary>
        static readonly string[] LicensedNames =
        {
            "export_pdf", "export_dxf", "export_stp", "export_iges", "ExportSTLcomponent", "ExportSTLselection", "SaveAsDXF", "test_script"
        };

        [Fact]
        public void LoadsThroughItsManifestRegistersItsCommandsAndNamesThemOnTheRibbon()
        {
            var ribbon = XDocument.Parse(((IRibbonExtensibility)AddInHost.AddIn).GetCustomUI());
            // Both sides are sorted, so the ribbon's button order does not matter, but a missing,
            // extra or duplicated button breaks the equality.
            var buttons = ribbon.Descendants("button").Select(b => (string)b.Attribute("command")).OrderBy(n => n).ToArray();
            Assert.Equal(CommandNames.Select(n => "Export_v25r1." + n).OrderBy(n => n), buttons);
            // Each button's command must be registered under its full name and carry a non-empty
            // Text.
            foreach (var name in buttons)
                Assert.False(string.IsNullOrEmpty(Command.GetCommand(name).Text));
        }

        [Fact]
        public void LicensedCommandsStayDisabledBecauseTheLicenceIsRefused()
        {
            // A document is opened first, so these commands are checked with a window present.
            Document.Create();
            foreach (var name in LicensedNames)
            {
                var command = AddInHost.Command(name);
                // Update refreshes IsEnabled. Click is also expected to return false, and the
                // command name labels any failure.
                command.Update();
                Assert.False(command.IsEnabled, name);
                Assert.False(command.Click(), name);
            }
        }

        [Fact]
        public void PartDxfPdfStepIsEnabledOnlyWithAWindowOpen()
        {
            var command = AddInHost.Command("part_dxf_pdf_step");
            // With every window closed the command must be disabled, and Document.Create then
            // opens the window that enables it.
            foreach (var window in Window.AllWindows) window.Close();
            command.Update();
            Assert.False(command.IsEnabled);
            Document.Create();
            command.Update();
            Assert.True(command.IsEnabled);
        }

        [Fact]
        public void NormalDrawCurvesIsEnabledWithExactlyOneFaceSelected()
        {
            var command = AddInHost.Command("NormalDrawCurves");
            var document = Document.Create();
            // The box gives several faces, so selecting one face and then two tests the
            // exactly-one rule.
            var faces = DesignBody.Create(document.MainPart, "Plaque", Example.SampleDocument.Box(0.1, 0.05, 0.01)).Faces.ToArray();
            var context = Window.ActiveWindow.ActiveContext;
            context.Selection = new IDocObject[] { faces[0] };
            command.Update();
            Assert.True(command.IsEnabled);
            context.Selection = new IDocObject[] { faces[0], faces[1] };
            command.Update();
            Assert.False(command.IsEnabled);
        }

        [Fact]
        public void NormalDrawCurvesSheetIsEnabledOnlyOnAnUnfoldedPart()
        {
            var command = AddInHost.Command("NormalDrawCurvesSheet");
            var document = Document.Create();
            command.Update();
            Assert.False(command.IsEnabled);
            // Only the main part's type changes between the two Update calls.
            document.MainPart.Type = PartType.Unfolded;
            command.Update();
            Assert.True(command.IsEnabled);
        }

        [Fact]
        public void OptionsPageShowsTheSettingsAndWritesChangedChoicesBack()
        {
            // Called for its side effect only: the add-in is loaded and the settings are reset.
            AddInHost.Command("export_pdf");
            var options = (IOptionsPageExtensibility)AddInHost.AddIn;
            var page = options.GetOptionsPage();
            // Set before LoadOptions, so the checked box shows the page read the setting.
            Settings.Default.checkBoxSubFolder = true;
            options.LoadOptions();
            Assert.True(((CheckBox)page.Controls.Find("checkBoxSubFolder", true)[0]).Checked);
            Assert.Equal(Settings.Default.textBoxWarningNumberSheet, page.Controls.Find("textBoxWarningNumberSheet", true)[0].Text);

            ((RadioButton)page.Controls.Find("radioButtonChooseFolder", true)[0]).Checked = true;
            page.Controls.Find("TextBoxPathFolder", true)[0].Text = "/tmp/exports";
            ((CheckBox)page.Controls.Find("checkBoxPDFexterne", true)[0]).Checked = false;
            // SaveOptions copies the controls back. Choosing the folder radio button is expected
            // to clear radioButtonFilePath, and the checkBoxPDFexterne control maps to the
            // ExternalPDF setting.
            options.SaveOptions();

            Assert.True(Settings.Default.radioButtonChooseFolder);
            Assert.False(Settings.Default.radioButtonFilePath);
            Assert.Equal("/tmp/exports", Settings.Default.TextBoxPathFolder);
            Assert.False(Settings.Default.ExternalPDF);
        }
    }
}
