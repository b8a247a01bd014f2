/*
 * Exports drawing sheets to DXF files in a folder picked from the user settings, and is offered
 * only to licensed users. OnUpdate enables the command only when LexActivator reports a genuine
 * license or trial, and shows the error if the check throws. OnExecute works out the output folder
 * and builds the list of sheets from this document and from the documents of external components,
 * according to the selection and the settings. Above a sheet-count threshold it asks for
 * confirmation, then opens, exports and closes a window for each sheet. It ends with a summary of
 * the counts and of the sheets skipped because of invalid characters in their names.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using OblaLio.Api.V242.Examples.Properties;

using Cryptlex;

using OblaLio.Api.V242;
using OblaLio.Api.V242.Extensibility;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Modeler;
using System.Collections.Generic;




using System.Linq;

namespace OblaLio.Api.V242.Examples
{
    internal class export_dxfCapsule : CommandCapsule
    {
        public const string CommandName = "Export_v25r1.export_dxf";
        public export_dxfCapsule(): base(CommandName, Resources.Export_dxfText, Resources.export_dxf, Resources.Export_dxfHint)
        {
        }

        //  This is called when OblaLio loads or the customization changes
        protected override void OnInitialize(Command command)
        {
            // The command starts disabled until OnUpdate confirms the license.
            command.IsEnabled = false;
        }

        //  This is called in the OblaLio idle loop and other times when the command's status needs to be refreshed
        protected override void OnUpdate( Command command )
        {
            Window window = Window.ActiveWindow;
            // Reset to disabled first, so a failed check or a caught exception leaves the command
            // off.
            command.IsEnabled = false;

            try
            {
                string activationKey = "YOUR_PRODUCT_DATA";
                // Product data and product ID are set before the genuineness checks that depend on
                // them.
                LexActivator.SetProductData(activationKey);
                //set the product ID string
                string productId = "YOUR_PRODUCT_ID";

                LexActivator.SetProductId(productId, LexActivator.PermissionFlags.LA_USER);

            
                int genuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int genuineTrial = Cryptlex.LexActivator.IsTrialGenuine();
                // Either a genuine license or a genuine trial enables the command.
                if (genuine == LexActivator.LA_OK || genuineTrial == LexActivator.LA_OK)
                {
                    command.IsEnabled = true;

                }
                else
                {
                    command.IsEnabled = false;
                }
            }

            catch (LexActivatorException ex)
            {
                // The LexActivator error code and message are shown in a box. Because this runs on
                // every status refresh, the box can appear more than once.
                string message = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(message);
            }
        }

        //  This is called when a user executes the command
        protected override void OnExecute( Command command, ExecutionContext context, Rectangle buttonRect )
        {
            Window window = Window.ActiveWindow;
            if (window == null) return; // no document open
            window.InteractionMode = InteractionMode.Solid;

            Document cadDoc = window.Document;
            Part assemblyPart = cadDoc.MainPart;
            string filePath = Window.ActiveWindow.Document.Path;
            
            // The document-folder option needs a saved document. An empty Path stops the command
            // before any folder is built.
            if (Properties.Settings.Default.radioButtonFilePath.Equals(true))
            {
                if (filePath == "")
                {
                    MessageBox.Show(Properties.Resources.MessageSaveText);
                    return;
                }
            }
            string makePath = "";
            
                if (Properties.Settings.Default.radioButtonFilePath.Equals(true))
                {
                    makePath = System.IO.Path.GetDirectoryName(filePath);
                }

                // This assignment comes after the document-folder one, so a chosen folder wins if
                // both options are set.
                if (Properties.Settings.Default.radioButtonChooseFolder.Equals(true))
                {
                    makePath = Properties.Settings.Default.TextBoxPathFolder;
                }

                // The DXF subfolder is appended to the chosen base and created if missing, so
                // Exports becomes Exports\DXF.
                if (Properties.Settings.Default.checkBoxSubFolder.Equals(true))
                {
                    makePath += "\\DXF";
                    if (System.IO.Directory.Exists(makePath) == false)
                    {
                        System.IO.Directory.CreateDirectory(makePath);
                    }
                }


                Part assPart = cadDoc.MainPart;
                List<Document> extDocs = new List<Document>();
                // Sheets whose names contain ?, ", / or | are not exported. They are collected
                // here and listed by name in the final summary.
                List<DrawingSheet> sheetsWithInvalidChars = new List<DrawingSheet>();

                List<Document> externalDocs = new List<Document>();
                List<DrawingSheet> allDrawings = new List<DrawingSheet>();
                // countSheets counts every sheet visited, including empty and invalid ones.
                // countExportedSheets counts only the files written.
                int countSheets = 0;
                int countExportedSheets = 0;




                var actContext = window.ActiveContext;

                ICollection<IDocObject> selection;
                selection = actContext.Selection;
                ICollection<IComponent> comps = new List<IComponent>();
                ICollection<DrawingSheet> drawingSheets = cadDoc.DrawingSheets;

                // With nothing selected, every component of the main part is scanned for external
                // documents. The document's own sheets are added only when InternalDXF is on.
                if (selection.Count == 0)
                {
                    comps = assPart.GetDescendants<IComponent>();
                    if (Properties.Settings.Default.InternalDXF.Equals(true))
                        foreach (DrawingSheet ds in drawingSheets)
                        {
                            allDrawings.Add(ds);
                        }

                }

                // With a selection, the document's own sheets are not added. A Component from
                // another document adds that document at once, while one from this document is
                // queued in comps. A ComponentGeneral replaces comps with all descendants of its
                // master, dropping earlier entries.
                if (selection.Count > 0)
                {
                    foreach (IDocObject cur in selection)
                    {
                        if (cur.GetType().Name == "Component")
                        {
                            IComponent comp = cur as IComponent;
                            assPart = comp.Content.Master;

                            Document extDoccomp = comp.Master.Template.Document;
                            if (extDoccomp != cadDoc)
                            {
                                if (!externalDocs.Contains(extDoccomp))
                                {
                                    externalDocs.Add(extDoccomp);
                                }
                            }
                            else
                            {
                                comps.Add(comp);
                            }

                        }

                        if (cur.GetType().Name == "ComponentGeneral")
                        {

                            IComponent comp = cur as IComponent;
                            assPart = comp.Content.Master;
                            comps = assPart.GetDescendants<IComponent>();

                        }

                    }

                }


                // Components contribute only when ExternalDXF is on. When the instance template
                // belongs to another document, the document of the content master is added, once
                // at most because of the Contains check.
                foreach (IComponent comp in comps)
                {
                    Document extDoc = comp.Content.Master.Document;
                    DocObject template = comp.Content.Instance.Template;
                    Document templateDoc = template.Document;
                    if (Properties.Settings.Default.ExternalDXF.Equals(false))
                    {
                        continue;
                    }

                    if (Properties.Settings.Default.ExternalDXF.Equals(true))
                    {
                        if (templateDoc != cadDoc)
                        {
                            if (!externalDocs.Contains(extDoc))
                            {
                                externalDocs.Add(extDoc);
                            }
                        }

                    }


                }

                // Every sheet of each collected external document is added, after this document's
                // own sheets when those were included.
                foreach (Document doc in externalDocs)
                {
                    foreach (DrawingSheet ds in doc.DrawingSheets)
                    {
                        allDrawings.Add(ds);
                    }
                }
               
                var nombreFeuilles = allDrawings.Count;
                // The threshold text is parsed on each run, and Double.Parse throws if it is not a
                // number. For example, with a threshold of 20 and 25 sheets the user is asked, and
                // No ends the command before any export.
                var avertissementNbFeuilles = System.Double.Parse(Properties.Settings.Default.textBoxWarningNumberSheet);
                
                if (nombreFeuilles >= avertissementNbFeuilles)
                {
                    var messageNombreFeuilles = MessageBox.Show(Properties.Resources.messageWarningNumberSheet, Properties.Resources.messageAvertissementNbDrawing + nombreFeuilles.ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    
                    if (messageNombreFeuilles == DialogResult.No)
                    {
                        return;
                    }
                }

                // countDoublons keeps running across sheets for the number-all option, while
                // countDoublon restarts at 1 for every sheet.
                int countDoublons = 0;

                foreach (DrawingSheet ds in allDrawings)
                {
                    countSheets++;
                    int countDoublon = 1;
                    // Sheets with no views are neither exported nor listed as invalid, but they
                    // are still counted in countSheets and in the total shown.
                    if (ds.Views.Count == 0)
                    {
                        continue;
                    }
                if ((ds.Name.Contains("?")) | (ds.Name.Contains("\"")) | (ds.Name.Contains("/")) | (ds.Name.Contains("|")))
                {
                    sheetsWithInvalidChars.Add(ds);
                }
                else
                {

                    // The export below uses Window.ActiveWindow, so it relies on this new sheet
                    // window being the active one. The window is closed straight after the export.
                    Window.Create(ds);
                    var drawingName = ds.Name;
                    var makeFullPath = "";


                    



                    // For this document's sheets, the assembly name, either the display name or
                    // the plain name depending on the setting, is prefixed when
                    // checkBoxAddAssemblyName is on. For example, assembly Frame and sheet Sheet1
                    // give Frame-Sheet1.
                    if (ds.Document == cadDoc)
                    {
                        var assemblyName = "";
                        if (Properties.Settings.Default.checkBoxDispalyName.Equals(true))
                        {
                            assemblyName = assemblyPart.DisplayName;

                        }

                        if (Properties.Settings.Default.checkBoxDispalyName.Equals(false))
                        {
                            assemblyName = assemblyPart.Name;
                            
                        }

                        if (Properties.Settings.Default.checkBoxAddAssemblyName.Equals(true))
                        {
                            drawingName = assemblyName + "-" + drawingName;
                        }

                    }

                    // For an external sheet, the name starts as that document's main part name.
                    // The replace option turns it into that name plus the sheet name, such as
                    // Bracket-Sheet1; otherwise it falls back to the sheet name alone.
                    if (ds.Document != cadDoc)
                    {
                        if (Properties.Settings.Default.checkBoxDispalyName.Equals(true))
                        {
                            drawingName = ds.Document.MainPart.DisplayName;

                        }

                        if (Properties.Settings.Default.checkBoxDispalyName.Equals(false))
                        {
                            drawingName = ds.Document.MainPart.Name;
                            
                        }

                        if (Properties.Settings.Default.checkBoxReplaceFeuilleNameByComp.Equals(true))
                        {
                            drawingName = drawingName + "-" + ds.Name;
                        }

                        if (Properties.Settings.Default.checkBoxReplaceFeuilleNameByComp.Equals(false))
                        {
                            drawingName = ds.Name;
                        }
                }
                    makeFullPath = makePath + "/" + drawingName;
                
                    if (Properties.Settings.Default.checkBoxAddFeuilleFileNumber.Equals(true))
                    {
                        // Duplicates option: a number is added only when the plain file already
                        // exists, starting at 2 and rising to the first free suffix. With X.dxf
                        // and X-T2.dxf present, where T is RenameFeuilleText, the sheet becomes
                        // X-T3.
                        if (Properties.Settings.Default.radioButtonDoublons.Equals(true))
                        {
                            if (System.IO.File.Exists(makeFullPath + ".dxf"))
                            {
                                countDoublon++;
                                while (System.IO.File.Exists(makeFullPath + "-" + Properties.Resources.RenameFeuilleText + countDoublon.ToString() + ".dxf")) countDoublon++; // the next free number
                                drawingName += "-" + Properties.Resources.RenameFeuilleText + countDoublon.ToString();
                            }

                        }
                        // Number-all option: each exported sheet gets the running number of this
                        // run, -T1 then -T2 and so on. If both options are set, both suffixes are
                        // added.
                        if (Properties.Settings.Default.radioButtonTous.Equals(true))
                        {
                            countDoublons++;
                            drawingName += "-" + Properties.Resources.RenameFeuilleText + countDoublons.ToString();
                        }

                    }

                // The full path is rebuilt from the final name, which may now carry a suffix, plus
                // the .dxf extension.
                makeFullPath = makePath + "/" + drawingName + ".dxf";

                Window.ActiveWindow.Export(WindowExportFormat.Dxf, makeFullPath);
                Window.ActiveWindow.Close();                   
                    countExportedSheets++;

                }

            }


                // Counts every .dxf at the top level of the output folder, including files from
                // earlier runs, so this number can be larger than countExportedSheets.
                int nbExportedFile = System.IO.Directory.GetFiles(makePath, "*.dxf", SearchOption.TopDirectoryOnly).Length;

                var sb = new System.Text.StringBuilder();
                sb.AppendFormat("{0}\n", Properties.Resources.messageNbDrawing + allDrawings.Count.ToString());
                sb.AppendFormat("{0}\n", Properties.Resources.messageNbExportedFile + countExportedSheets.ToString());
                sb.AppendFormat("{0}\n", Properties.Resources.messageNbFolderFile + nbExportedFile.ToString());
                sb.AppendFormat("{0}\n", Properties.Resources.messageNbDrawingSyntaxIssue + sheetsWithInvalidChars.Count.ToString());

                foreach (DrawingSheet ds in sheetsWithInvalidChars)
                {
                    sb.AppendFormat("{0}\n", ds.Name);
                }

                // The summary lists the sheet total, the exported count, the folder count, and the
                // number and names of the skipped sheets.
                MessageBox.Show(Application.MainWindow, sb.ToString(), Properties.Resources.messageExportComplete);

        }
        

        

        static string DocType
        {

            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.Scene.GetType().Name;
                return DocType;

            }

        }
    }
}
