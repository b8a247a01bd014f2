/*
 * Exports the active window to a DXF file. The command is enabled only when there is an open
 * window and LexActivator reports a genuine license or trial, and an expired license keeps it
 * disabled. On execute, the format and file name come from the command's context data when
 * present. Otherwise they come from a save dialog, and the answer is stored back into the context
 * data.
 */
#region Using directives

using OblaLio.Api.V242;
using OblaLio.Api.V242.Extensibility;
using OblaLio.Api.V242.Geometry;
using System.Windows.Forms;
using System.Collections.Generic;
using OblaLio.Api.V242.Examples.Properties;
using System;
using System.Drawing;
using System.Diagnostics;

#endregion

namespace OblaLio.Api.V242.Examples
{
    internal class SaveAsDXFCapsule : CommandCapsule
    {
        // This is the unique identifier of the command.  The ribbon and the add-ins page refer to this identifier
        public const string CommandName = "Export_v25r1.SaveAsDXF";

        public SaveAsDXFCapsule() : base(CommandName,
                                    Resources.SaveAsDXFText,
                                    Resources.SaveAsDXF,
                                    Resources.SaveAsDXFHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // IsEnabled is cleared first, so a swallowed LexActivatorException or a failed check
            // leaves the command disabled.
            command.IsEnabled = false;
            try
            {

                // Specify library version and version GUID for offline activation
		        Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");

		        // Set your LexActivator Product FULL Version GUID
	            Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int gnLicense = Cryptlex.LexActivator.IsLicenseGenuine();//check for offline license
                int gnTrial = Cryptlex.LexActivator.IsTrialGenuine();
                // Both a passing license or trial check and an open window are needed to enable
                // the command.
                if ((gnLicense == Cryptlex.LexActivator.LA_OK || gnTrial == Cryptlex.LexActivator.LA_OK) & window != null)
                    {
                        command.IsEnabled = true;//if on valid license and window is open, then command is enabled
                    }

                // Checked after the enabling branch, so LA_EXPIRED from the license check disables
                // the command even when the trial check passed.
                if (gnLicense == Cryptlex.LexActivator.LA_EXPIRED) {
                        command.IsEnabled = false; // the command is disabled if the license is expired
                }
            }
            catch (Cryptlex.LexActivatorException)
            {
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Debug.Assert(Window.ActiveWindow != null, "Window.ActiveWindow != null");
            ExportData data = CommandData<ExportData>.FromString(context.Data);
            if (data == null)
            {
                data = PromptForData();
                context.Data = data.ToString();
            }

            // A cancelled dialog returns a null file name, so the command stops without exporting.
            if (string.IsNullOrEmpty(data.FileName))
                return;

            Window.ActiveWindow.Export(data.Format, data.FileName);
        }

        private static ExportData PromptForData()
        {

            WindowExportFormat exportFormat = WindowExportFormat.Stl;
            string fileName = null;
            AddIn.ExecuteWindowsFormsCode(() =>
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    List<WindowExportFormat> formatList = new List<WindowExportFormat>();
                    string filters = string.Empty;
                    foreach (WindowExportFormat format in System.Enum.GetValues(typeof(WindowExportFormat)))
                    {
                        string filter = GetFilter(format);
                        if (!string.IsNullOrEmpty(filter))
                        {
                            filters += filter + "|";
                            formatList.Add(format);
                        }
                    }

                    filters = filters.TrimEnd('|');
                    dialog.Filter = filters;
                    if (dialog.ShowDialog(Application.MainWindow) != System.Windows.Forms.DialogResult.OK)
                        return;

                    // FilterIndex starts at 1, so 1 selects formatList[0], which is Dxf, the only
                    // format GetFilter gives a filter for.
                    exportFormat = formatList[dialog.FilterIndex - 1];
                    fileName = dialog.FileName;
                }
            });
            return new ExportData(exportFormat, fileName);
        }

        private static string GetFilter(WindowExportFormat exportFormat)
        {
            switch (exportFormat)
            {
                case WindowExportFormat.Dxf:
                    return "AutoCAD DXF files (*.dxf)|*.dxf";
            }
            return null;
        }
    }
}
