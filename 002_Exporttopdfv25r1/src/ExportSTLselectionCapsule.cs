/*
 * Exports the selected component or design body as an STL file. OnUpdate enables the command only
 * when the license or trial check passes and exactly one component or exactly one body is
 * selected. It reads the selection through two static properties that return empty arrays when no
 * window is open. OnExecute works out the output folder the same way as the component STL export,
 * then handles each selected item. A component is exported from a temporary window on its master
 * part, and a body is copied into a new document and exported from there.
 */
using System;
using System.Windows.Forms;
using Cryptlex;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Examples.Properties;
using OblaLio.Api.V242.Extensibility;
using OblaLio.Api.V242.Modeler;
using System.Collections.Generic;

namespace OblaLio.Api.V242.Examples
{
    class ExportSTLselectionCapsule : CommandCapsule
    {
        public const string CommandName = "Export_v25r1.ExportSTLselection";
        public ExportSTLselectionCapsule()
      : base(CommandName, Resources.ExportSTLselectionText, Resources.ExportSTLselection,
      Resources.ExportSTLselectionHint)
        { }


        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
            

        }


        /// <summary>
        /// Registers the product with LexActivator on every refresh. A thrown LexActivatorException
        /// is caught and leaves the command disabled, as set just above.
        /// </summary>
        protected override void OnUpdate(Command command)
        {

            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                //Set the unique identifier for your product. 
                //You can find the product ID on your product's page in the LexActivator Admin Portal.
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.Default);

#pragma warning disable CS0219
                
                int ret = LexActivator.IsLicenseGenuine(); 
                int ret2 = LexActivator.IsTrialGenuine();


                if (ret == 0 || ret2 == 0)
                    {


                    // The non-short-circuit | reads both selection getters every time. The command
                    // is enabled when either count is exactly one, so two selected components plus
                    // one body still enable it.
                    command.IsEnabled = (SelectedComponent.Count == 1 | SelectedBody.Count == 1);
                    
                }
                else
                {

                    command.IsEnabled = false;
                    
                    
                }



#pragma warning restore CS0219

            }
            catch (LexActivatorException ex)
            {


            }


        }

        /// <summary>
        /// Components in the active window's current selection, or an empty array when no window is
        /// open, so OnUpdate can read Count without a window.
        /// </summary>
        private static ICollection<IComponent> SelectedComponent
        {

            get
            {

                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IComponent>();
                else
                    return new IComponent[0];
            }
        }


        /// <summary>
        /// Same lookup as SelectedComponent, for design bodies.
        /// </summary>
        private static ICollection<IDesignBody> SelectedBody
        {

            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignBody>();
                else
                    return new IDesignBody[0];
            }
        }



        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            window.InteractionMode = InteractionMode.Solid;
            Document document = window.Document;
            Part mainPart = document.MainPart;
            Part master = Window.ActiveWindow.ActiveContext.ActivePart.Master;

            string documentPath = Window.ActiveWindow.Document.Path;

            string pathFile = "";

            string messageError = "";
            // The save prompt follows the Windows UI language: French and Italian get their own
            // text, and all others get English.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;

            if (culture.ThreeLetterWindowsLanguageName == "FRA")
            {

                messageError = "Le fichier doit être sauvegardé afin de continuer.";

            }
            if (culture.ThreeLetterWindowsLanguageName == "ITA")
            {

                messageError = "Il file deve essere salvato per continuare.";

            }
            if (culture.ThreeLetterWindowsLanguageName != "ITA" & culture.ThreeLetterWindowsLanguageName != "FRA")
            {


                messageError = "File must be saved to continue.";

            }


            // An unsaved document is saved through the host Save command after the prompt. If its
            // path is still empty afterwards, the command returns without exporting.
            if (Settings.Default.radioButtonFilePath.Equals(true))
            {


                if (documentPath == "")
                {


                    System.Windows.Forms.MessageBox.Show(messageError);


                    Command.Execute("Save");
                    documentPath = Window.ActiveWindow.Document.Path;
                    if (documentPath == "") { return; }

                }


                pathFile = System.IO.Path.GetDirectoryName(documentPath);
            }


            // This is checked after the document-folder setting, so the custom folder wins if both
            // are set.
            if (Settings.Default.radioButtonChooseFolder.Equals(true))
            {

                pathFile = Settings.Default.TextBoxPathFolder;

            }

            // Appends an STL subfolder and creates it if it is missing.
            if (Settings.Default.checkBoxSubFolder.Equals(true))

            {

                pathFile = pathFile + @"\STL";

                if (!System.IO.Directory.Exists(pathFile))
                {

                    System.IO.Directory.CreateDirectory(pathFile);
                }



            }

            ICollection<IDocObject> selection = window.ActiveContext.Selection;



            if (selection.Count > 0)
            {

                // Items are matched by runtime type name. Items of any other type are passed over
                // here without a message.
                foreach (IDocObject item in selection)
                {


                    /*  COMPONENT */

                    if (item.GetType().Name == "Component" | item.GetType().Name == "ComponentGeneral")

                    {


                        IComponent iComponent = item as IComponent;


                        string nom = iComponent.Content.Master.Name;

                        Part partItem = iComponent.Content.Master;


                        // ExportPart acts on Window.ActiveWindow and writes to the folder plus a
                        // backslash plus the master part name. The temporary window is closed
                        // right after.
                        Window componentWindow = Window.Create(iComponent.Content.Master, true);


                        Window.ActiveWindow.ExportPart(PartWindowExportFormat.Stl, pathFile + @"\" + nom);

                        // close temporary window
                        componentWindow.Close();


                    }
                    /* CORP SIMPLE */

                    if (item.GetType().Name == "DesignBody" | item.GetType().Name == "DesignBodyGeneral")
                    {

                       
                        // The body's master shape is copied into a body named Temp in the main
                        // part of a fresh document, so only that body ends up in the file.
                        IDesignBody designBody = item as IDesignBody;

                        Body body = designBody.Master.Shape;

                        Document newDoc = Document.Create();

                        Part newPart = newDoc.MainPart;

                        string parentName = "";

                        string bodyName = designBody.Name;

                        // The file prefix depends on the item type. For DesignBody it is the new
                        // document's main part name; for DesignBodyGeneral it is the master name
                        // of the ancestor component from GetAncestor. For example, body Shaft
                        // under a component whose master is Gearbox gives Gearbox_Shaft.
                        if (item.GetType().Name == "DesignBody")
                        {

                            parentName = newPart.Name;

                        }

                        DesignBody newBody;

                        if (item.GetType().Name == "DesignBodyGeneral")
                        {

                            IComponent parent = designBody.GetAncestor<IComponent>();

                            parentName = parent.Content.Master.Name;

                        }

                        newBody = DesignBody.Create(newPart, "Temp", body.Copy());


                        // Both calls act on whichever window is active after the new document was
                        // created. The file name is parentName, an underscore, then the body's own
                        // name.
                        Window.ActiveWindow.ExportPart(PartWindowExportFormat.Stl, pathFile + @"\" + parentName + "_" + bodyName);
                        Window.ActiveWindow.Close();
                    }
                }


            }
        }

    }

}
