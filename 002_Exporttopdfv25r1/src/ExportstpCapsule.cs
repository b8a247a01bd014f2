/*
 * Exports parts of the active design as STEP files. The command is enabled only while LexActivator
 * reports a genuine license or a genuine trial. On execute, the output folder comes from settings:
 * either the saved document's folder or a chosen folder, with an optional STEP subfolder. If there
 * is a selection, it exports the master part behind each selected component or selected face. If
 * nothing is selected, it walks every descendant part and exports the main part, plus internal
 * parts when that setting is on. An "expSTEP" custom property marks masters already written and is
 * removed in a finally block.
 */
#region Using directives

using OblaLio.Api.V242;
using OblaLio.Api.V242.Extensibility;
using OblaLio.Api.V242.Geometry;
using System.Windows.Forms;
using System.Collections.Generic;
using OblaLio.Api.V242.Examples.Properties;
using System;
using System.IO;
using System.Drawing;

#endregion

namespace OblaLio.Api.V242.Examples
{
    internal class ExportstpCapsule : CommandCapsule
    {
        // This is the unique identifier of the command.  The ribbon and the add-ins page refer to this identifier
        public const string CommandName = "Export_v25r1.export_stp";
        #region Constructor

        public ExportstpCapsule()
            : base(CommandName,
             Resources.Export_stpText,
             Resources.export_stp,
             Resources.Export_stpHint)
        {
  
        }
        #endregion
        #region Event Implementation
        /// <summary>
        /// The command starts disabled, so the button stays off until the first license check in
        /// OnUpdate turns it on.
        /// </summary>
        protected override void OnInitialize(Command command)
        { //initialize the command as disabled
            command.IsEnabled = false;

        }
        protected override void OnUpdate(Command command)
            //enable only if there is a license
        {
            // IsEnabled is cleared first so that a LexActivatorException, which the empty catch
            // swallows, leaves the command disabled.
            command.IsEnabled = false;
            try
            {

                // Specify library version and version GUID for offline activation
		        Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");

	            // Set your LexActivator Product FULL Version GUID
	            Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                // Either check passing is enough. For example, a failed license check with a trial
                // result of LA_OK still enables the command.
                int gnLicense = Cryptlex.LexActivator.IsLicenseGenuine();//check for offline license
                int gnTrial = Cryptlex.LexActivator.IsTrialGenuine();
                if (gnLicense == Cryptlex.LexActivator.LA_OK || gnTrial == Cryptlex.LexActivator.LA_OK)
                {
                    command.IsEnabled = true; //if on valid license or trial, command is enabled
                }
                else //case for if license is deactivated
                {
                    command.IsEnabled = false;
                    
                }
            }
            catch (Cryptlex.LexActivatorException)
            {
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {

            // With no active window there is no document, so nothing is exported and no message is
            // shown.
            Window window = Window.ActiveWindow;
            if (window == null) return; // no document open
            window.InteractionMode = InteractionMode.Solid;

            //Getting info
            Document doc = window.Document;
            Part mainPart = doc.MainPart;
            // Path is empty for a document that has never been saved. That is checked below when
            // the document-folder setting is on.
            string documentPath = Window.ActiveWindow.Document.Path;
            string FinalPath = ""; string msg = "";
            // InstalledUICulture is the operating system's install language. Its three-letter name
            // picks French for "FRA", Italian for "ITA", and English for any other name.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InstalledUICulture;

            // Messages depending on the language
            if (culture.ThreeLetterWindowsLanguageName == "FRA") { msg = "Le fichier doit être sauvegardé afin de continuer."; }
            if (culture.ThreeLetterWindowsLanguageName == "ITA") { msg = "Il file deve essere salvato per continuare."; }
            if (culture.ThreeLetterWindowsLanguageName != "ITA" & culture.ThreeLetterWindowsLanguageName != "FRA") { msg = "File must be saved to continue."; }

            // Folder path or mirror folder
            if (Properties.Settings.Default.radioButtonFilePath.Equals(true))
            {
                // An unsaved document has no folder to export beside, so the command shows the
                // localized message and stops before any file is written.
                if (documentPath == "")
                {
                    // Warning if the file doesn't have a root folder
                    MessageBox.Show(msg);
                    return;
                }
                else
                {
                    // The folder is the same as the OblaLio file
                    FinalPath = Path.GetDirectoryName(documentPath);
                }
            }

            // This is checked after the document-folder branch, so if both settings were true the
            // chosen folder would overwrite the document folder.
            if (Properties.Settings.Default.radioButtonChooseFolder.Equals(true))
            {
                // The folder is the one the user choose
                FinalPath = Properties.Settings.Default.TextBoxPathFolder;
            }

            // Create STEP folder if requested
            if (Properties.Settings.Default.checkBoxSubFolder.Equals(true))
            {
                // The subfolder is appended and created if missing. For example, "C:\Parts"
                // becomes "C:\Parts\STEP", which exists before any export targets it.
                FinalPath = FinalPath + "\\STEP";
                if (!Directory.Exists(FinalPath))
                {
                    Directory.CreateDirectory(FinalPath);
                }
            }

            // PART

            if (Properties.Settings.Default.Export_AsmSTEP.Equals(true))
            {

                // The main part is written under its Name, joined with "/". For example, a part
                // named Frame goes to "C:\Parts\STEP/Frame".
                string file = window.Document.MainPart.Name;
                string pathFile = FinalPath + "/" + file;
                ExportOptions options1 = ExportOptions.Create();
                mainPart.Export(PartExportFormat.STEP, pathFile);
            }

            // The selection decides the mode: selected items export only their own components'
            // masters, while an empty selection walks the whole tree below.
            var selection = window.ActiveContext.Selection;

            if (selection.Count > 0)
            {
                foreach (var o in selection)
                {
                    // Items are matched by runtime class name, so only classes named exactly
                    // Component or ComponentGeneral take this branch. Other selected types fall
                    // through to the face check.
                    if ((o.GetType().Name == "Component") || (o.GetType().Name == "ComponentGeneral"))
                    {
                        IComponent comp = (o as IComponent);
                        string fileName = "";

                        // File name is the display name or the name
                        if (Properties.Settings.Default.checkBoxDispalyName.Equals(true))
                        {
                            // The checkbox chooses the file name: DisplayName when it is checked,
                            // Name when it is not.
                            fileName = comp.Content.Master.DisplayName;
                        }
                        if (Properties.Settings.Default.checkBoxDispalyName.Equals(false))
                        {
                            fileName = comp.Content.Master.Name;
                        }

                        Part innerPart = comp.Content.Master;
                        // A window is opened on the master part around the export and closed right
                        // after it. The export itself is called on the master.
                        Window componentWindow = Window.Create(comp.Content.Master, true);
                        string pathFile = FinalPath + "/" + fileName;
                        ExportOptions options = ExportOptions.Create();
                        comp.Content.Master.Export(PartExportFormat.STEP, pathFile);
                        componentWindow.Close();


                    }
                    // A selected face exports the master of the component that holds it, named and
                    // written the same way as a selected component.
                    if ((o.GetType().Name == "DesignFace") || (o.GetType().Name == "DesignFaceGeneral"))
                    {
                        IComponent comp = o.GetAncestor<IComponent>();
                        if (comp == null) continue; // a face of the main part is in no component
                        string fileName = "";
                        // File name is the display name or the name
                        if (Properties.Settings.Default.checkBoxDispalyName.Equals(true))
                        {
                            fileName = comp.Content.Master.DisplayName;
                        }
                        if (Properties.Settings.Default.checkBoxDispalyName.Equals(false))
                        {
                            fileName = comp.Content.Master.Name;
                        }
                        Part innerPart = comp.Content.Master;
                        Window componentWindow = Window.Create(comp.Content.Master, true);
                        string pathFile = FinalPath + "/" + fileName;
                        ExportOptions options = ExportOptions.Create();
                        comp.Content.Master.Export(PartExportFormat.STEP, pathFile);
                        componentWindow.Close();
                    }
                }
            }


            if (selection.Count == 0)
            {
                // Both lists are taken up front. The components are used only in the finally block
                // to clear the markers.
                ICollection<IPart> descList = mainPart.GetDescendants<IPart>();
                ICollection<IComponent> descComp = mainPart.GetDescendants<IComponent>();

                try
                {
                    foreach (var part in descList)
                    {
                        string mainPartName = part.Master.Document.MainPart.Name;
                        string partName = part.Master.Name;

                        // With Export_STEPsheet on, every part whose master is not of type Sheet
                        // is skipped.
                        if (Properties.Settings.Default.Export_STEPsheet.Equals(true))
                        {
                            // if the part is Not a sheetmetal
                            if (part.Master.Type != PartType.Sheet) continue;
                        }
                        // Parts named "Unfolded" or "Déplié" are skipped, and so are parts with no
                        // bodies.
                        if (!(partName == "Unfolded" | partName == "Déplié")) // no unfold part
                        {
                            if (part.Bodies.Count == 0) continue; // no body
                            // A descendant whose master name equals its document's main part name
                            // is handled as the main part. Every other descendant is handled as an
                            // internal part.
                            if (partName == mainPartName) // if the main part
                            {
                                // if it's already done
                                if (part.Master.CustomProperties.ContainsKey("expSTEP")) continue;
                                else
                                {
                                    // prop to see if it's already done
                                    CustomPartProperty.Create(part.Master, "expSTEP", "Oui");

                                    Window partWindow = Window.Create(part.Master, true);

                                    string fileName = "";

                                    // File name is the display name or the name
                                    if (Properties.Settings.Default.checkBoxDispalyName.Equals(true))
                                    {
                                        fileName = part.Master.DisplayName;
                                    }
                                    if (Properties.Settings.Default.checkBoxDispalyName.Equals(false))
                                    {
                                        fileName = part.Master.Name;
                                    }

                                    string pathFile = FinalPath + "/" + fileName;
                                    ExportOptions options = ExportOptions.Create();
                                    part.Master.Export(PartExportFormat.STEP, pathFile);
                                    partWindow.Close();
                                }
                            }
                            else if (partName != mainPartName) // if the part is inside the assembly
                            {

                                // Internal parts are exported only while InternalSTEP is true.
                                // Otherwise the continue below moves on to the next part.
                                if (Properties.Settings.Default.InternalSTEP.Equals(true))
                                {
                                    // if it's already done
                                    if (part.Master.CustomProperties.ContainsKey("expSTEP")) continue;

                                    // prop to see if it's already done
                                    CustomPartProperty.Create(part.Master, "expSTEP", "Oui");

                                    Window partWindow = Window.Create(part.Master, true);

                                    string fileName = "";

                                    // File name is the display name or the name
                                    if (Properties.Settings.Default.checkBoxDispalyName.Equals(true))
                                    {
                                        fileName = part.Master.DisplayName;
                                    }
                                    if (Properties.Settings.Default.checkBoxDispalyName.Equals(false))
                                    {
                                        fileName = part.Master.Name;
                                    }

                                    string pathFile = FinalPath + "/" + fileName;
                                    ExportOptions options = ExportOptions.Create();
                                    part.Master.Export(PartExportFormat.STEP, pathFile);
                                    partWindow.Close();
                                }
                                if (Properties.Settings.Default.InternalSTEP.Equals(false)) continue;


                            }
                        }
                    }
                }
                finally
                {
                    // remove properties, even when an export fails
                    if (mainPart.CustomProperties.ContainsKey("expSTEP")) mainPart.CustomProperties["expSTEP"].Delete();
                    // The markers are cleared from the main part and from each descendant
                    // component's master, so the next run starts with no part marked as done.
                    foreach (var comp in descComp)
                    {
                        if (comp.Content.Master.CustomProperties.ContainsKey("expSTEP"))
                        {
                            comp.Content.Master.CustomProperties["expSTEP"].Delete();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
