/*
 * Writes IGES files for the current document's parts into a folder picked from the user settings,
 * and is offered only to licensed users. OnUpdate enables the command only when LexActivator
 * reports a genuine license or a genuine trial. OnExecute works out the output folder and can
 * first export the main part. It then exports either the master parts of the selected components
 * or, with nothing selected, every descendant part that passes the filters. In that second pass,
 * an "expIGES" custom property marks each exported master so that its other instances are skipped,
 * and the finally block clears that mark from the main part and from each component master.
 */
using System;
using System.IO;
using Cryptlex;

using System.Collections.Generic;
using System.Drawing;

using OblaLio.Api.V242;
using OblaLio.Api.V242.Extensibility;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Modeler;


using OblaLio.Api.V242.Examples.Properties;


namespace OblaLio.Api.V242.Examples
{
    internal class ExportIgesCapsule : CommandCapsule
    {
        public const string CommandName = "Export_v25r1.export_iges";
        public ExportIgesCapsule(): base(CommandName, Resources.Export_igesText, Resources.export_iges, Resources.Export_igesHint)
        {
        }

        //  This is called when OblaLio loads or the customization changes
        protected override void OnInitialize(Command command)
        {
            // The command starts disabled and is only switched on by OnUpdate once the license
            // check passes.
            command.IsEnabled = false;
        }

        //  This is called in the OblaLio idle loop and other times when the command's status needs to be refreshed
        protected override void OnUpdate(Command command)
        {
            // Reset to disabled first, so a LexActivatorException caught below leaves the command
            // off instead of keeping an earlier enabled state.
            command.IsEnabled = false;

            try
            {
            string activationKey = "YOUR_PRODUCT_DATA";
            // Product data and product ID are set again on every refresh, before the two
            // genuineness checks that depend on them.
            LexActivator.SetProductData(activationKey);
            // Set the product ID string
            string productId = "YOUR_PRODUCT_ID";


            LexActivator.SetProductId(productId, LexActivator.PermissionFlags.LA_USER);

            int genuine = Cryptlex.LexActivator.IsLicenseGenuine();
            int genuineTrial = Cryptlex.LexActivator.IsTrialGenuine();
            // Either an activated license or a valid trial is enough, and both calls return LA_OK
            // on success.
            if (genuine == LexActivator.LA_OK || genuineTrial == LexActivator.LA_OK)
            {
                command.IsEnabled = true;

            }
                else
                {
                command.IsEnabled = false;
                }
            }
        
            catch (LexActivatorException)
            {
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
            string makePath = "";
            string messageSave = "";
            // The save-required message follows the installed UI language. French and Italian get
            // their own text, and every other language gets English, because the third test
            // excludes both of them, so exactly one message is picked.
            var culture = System.Globalization.CultureInfo.InstalledUICulture;
            if (culture.ThreeLetterWindowsLanguageName == "FRA")
                {
                messageSave = ("Le fichier doit être sauvegardé afin de continuer.");
                }
                if (culture.ThreeLetterWindowsLanguageName == "ITA")
                {
                messageSave = ("Il file deve essere salvato per continuare.");
                }
                if ((culture.ThreeLetterWindowsLanguageName != "ITA") & (culture.ThreeLetterWindowsLanguageName != "FRA"))
                {
                messageSave = ("File must be saved to continue.");
                }

            // With the document-folder option, files go next to the saved document. An unsaved
            // document has an empty Path, so the command stops with the message before anything is
            // exported.
            if (Properties.Settings.Default.radioButtonFilePath.Equals(true))
            {
                if (filePath == "")
                {
                    System.Windows.Forms.MessageBox.Show(messageSave);
                    return;
                }
                makePath = System.IO.Path.GetDirectoryName(filePath);
            }

            // This assignment comes second, so if both folder options are set, the chosen folder
            // wins over the document folder.
            if (Properties.Settings.Default.radioButtonChooseFolder.Equals(true))
            {
                makePath = Properties.Settings.Default.TextBoxPathFolder;
            }

            // The IGES subfolder is appended to whichever base was chosen and is created if
            // missing, so a base of Exports becomes Exports\IGES.
            if (Properties.Settings.Default.checkBoxSubFolder.Equals(true))
            {
                makePath += "\\IGES";
                if (System.IO.Directory.Exists(makePath) == false)
                {
                    System.IO.Directory.CreateDirectory(makePath);                   
                }

            }
            // When this setting is on, the whole main part is exported as IGES under its own name.
            // The name is passed without an extension.
            if (Properties.Settings.Default.Export_AsmSTEP.Equals(true))
            {
                
                var fileName = window.Document.MainPart.Name;
                var exportFileName = makePath + "/" + fileName;
                ExportOptions exportOptions = ExportOptions.Create();
                assemblyPart.Export(PartExportFormat.Iges, exportFileName, true, null);
            }

            var activeContext = window.ActiveContext;

            ICollection<IDocObject> selection;
            selection = activeContext.Selection;
            // With a selection, only the selected components' master parts are exported. Each one
            // is opened in its own window for the export and then closed, and this branch sets no
            // expIGES mark.
            if (selection.Count > 0)
            {
                foreach (var current in selection)
                {
                    // The match is on the runtime class name, so only Component and
                    // ComponentGeneral objects are exported.
                    if ((current.GetType().Name == "Component") | (current.GetType().Name == "ComponentGeneral"))
                    {
                        IComponent comp = current as IComponent;
                        var composantName = comp.Content.Master.Name;
                        Part assemblyPartComp = comp.Content.Master;
                        Window componentWindow = Window.Create(comp.Content.Master, true);
                        var exportFileName = makePath + "/" + composantName;
                        ExportOptions exportOptions = ExportOptions.Create();

                        comp.Content.Master.Export(PartExportFormat.Iges, exportFileName, true, null);
                        componentWindow.Close();
                        
                    }

                    // The first selected object that is not a component ends the command with a
                    // message. Components earlier in the loop have already been written by then.
                    if ((current.GetType().Name != "Component") & (current.GetType().Name != "ComponentGeneral"))
                    {
                       
                        System.Windows.Forms.MessageBox.Show("La sélection n'est pas un composant");
                        return;
                    }
                }
            }
            else
                if (selection.Count == 0)
            {           
            // With nothing selected, every descendant part is considered. The components are
            // gathered here as well, so the finally block can clear their marks.
            var parts = assemblyPart.GetDescendants<IPart>();
            var components = assemblyPart.GetDescendants<IComponent>();
   
        
            try
            {
                foreach (IPart part in parts)
                {
                    var mainPartName = part.Master.Document.MainPart.Name;
                    var partName = part.Master.Name;

                        // With the sheet-only option on, any part whose master is not of type
                        // Sheet is skipped.
                        if (Properties.Settings.Default.Export_STEPsheet.Equals(true))
                        {
                            if ((part.Master.Type) != PartType.Sheet)
                            {
                                continue;
                            }
                        }


                    // Flat patterns named Unfolded or Déplié are skipped, and so are parts with no
                    // bodies.
                    if ((partName == "Unfolded") | (partName == "Déplié"))
                    {
                            continue;
                    }
                    else

                    if (part.Bodies.Count == 0)
                         {
                            continue;
                         }
                        else
                            if (partName == mainPartName)
                            {
                                // A part named like the main part of its own document is exported
                                // once per master. Its first instance writes the expIGES mark, so
                                // every later instance of that master hits this continue.
                                if (part.Master.CustomProperties.ContainsKey("expIGES"))
                                {
                                    continue;
                                }

                                else
                                {

                                
                                    // The mark is written before the window and the export, so it
                                    // is already in place if the export throws, and the finally
                                    // block can still remove it.
                                    CustomPartProperty.Create(part.Master, "expIGES", "Oui");

                                    Window partWindow = Window.Create(part.Master, true);
                                    var exportFileName = makePath + "/" + partName;
                                    ExportOptions exportOptions = ExportOptions.Create();

                                    part.Master.Export(PartExportFormat.Iges, exportFileName, true, null);
                                    partWindow.Close();
                                }
                            }
                        else
                            if (partName != mainPartName)
                            {

                            // Parts named differently from their document's main part are exported
                            // only when InternalSTEP is on, using the same mark-once rule. When
                            // the setting is off they are skipped.
                            if (Properties.Settings.Default.InternalSTEP.Equals(true))
                            {
                            if (part.Master.CustomProperties.ContainsKey("expIGES"))
                            {
                                continue;
                            }
                            else
                            {

                                CustomPartProperty.Create(part.Master, "expIGES", "Oui");

                                Window partWindow = Window.Create(part.Master, true);
                                var exportFileName = makePath + "/" + partName;
                                ExportOptions exportOptions = ExportOptions.Create();
                                part.Master.Export(PartExportFormat.Iges, exportFileName, true, null);
                                partWindow.Close();
                            }
                            }
                            if (Properties.Settings.Default.InternalSTEP.Equals(false))
                            {
                                continue;
                            }

                        }
                }
            }
            finally // the marks go even when an export fails
            {

                // The marks are removed from the main part and from each component master, so a
                // later run does not mistake them for already exported.
                if (assemblyPart.CustomProperties.ContainsKey("expIGES")) assemblyPart.CustomProperties["expIGES"].Delete();
                foreach (IComponent comp in components)
                {  
                    if (comp.Content.Master.CustomProperties.ContainsKey("expIGES")) 
                    {
                        comp.Content.Master.CustomProperties["expIGES"].Delete();
                    }
                }
            }
            
           }
        }
    }
}
