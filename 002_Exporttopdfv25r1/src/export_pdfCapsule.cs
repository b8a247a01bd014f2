/*
 * Exports drawing sheets to PDF, one file per sheet, and ends with a summary dialog. OnUpdate
 * enables the command from the LexActivator license and trial results. OnExecute works out the
 * output folder from the settings. It then gathers sheets from the current document and from the
 * documents of external components, depending on the selection and on the InternalPDF and
 * ExternalPDF settings. It asks for confirmation when the sheet count reaches a configured
 * threshold, then opens each exportable sheet in a window, builds its file name from the naming
 * settings and exports it. Sheets whose names hold certain characters are listed in the summary
 * instead of being exported.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cryptlex;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Examples.Properties;
using OblaLio.Api.V242.Extensibility;

using System.Drawing;
using System.IO;
using System.Text;

namespace OblaLio.Api.V242.Examples
{
    class export_pdfCapsule : CommandCapsule
    {
        public const string CommandName = "Export_v25r1.export_pdf";



        public export_pdfCapsule()
      : base(CommandName, Resources.Export_pdfText, Resources.export_pdf,
      Resources.Export_pdfHint)
        {




        }


        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;


        }


        /// <summary>
        /// Both checks return 0 on success and are read once per refresh. A LexActivatorException
        /// from the product setup calls inside the try is reported in a message box with its code
        /// and message.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            command.IsEnabled = false;


            int ret = LexActivator.IsLicenseGenuine();  /* 0 : True License**/
            int ret2 = LexActivator.IsTrialGenuine(); /* 0 : True trial version */

        
            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                //Set the unique identifier for your product. 
                //You can find the product ID on your product's page in the LexActivator Admin Portal.
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.Default);

                //  IF found Entilement  license genuine return :0
                if (ret == 0 || ret2 == 0)
                {

                   

                    command.IsEnabled = true;


                }
                //  IF NOT found Entilement lecense genuine 
                else
                {

                    try
                    {

                        LexActivator.SetProductData("PRODUCT_DATA_2_PLACEHOLDER");
                        LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.Default);


                        if(ret == 0 || ret2 == 0)
                        {

                            string messageValid = "License is activated: " + ret.ToString();
                            command.IsEnabled = true;


                        }
                        
                        else
                        {


                            string messageFalse = "License is not activated: " + ret.ToString();
                            command.IsEnabled = false;
                        }


                        #pragma warning restore CS0219

                        
                    }

                    catch (LexActivatorException ex)
                    {
                      
                        // A failure while registering the second product data is shown to the
                        // user, and the command stays disabled from the first line of this method.
                        string messageEntitExpire = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;

                        System.Windows.Forms.MessageBox.Show(messageEntitExpire);
                    }
                }

                #pragma warning restore CS0219


            }



            catch (LexActivatorException ex)
            {


                # region message license
                string messageGenuine = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;

                System.Windows.Forms.MessageBox.Show(messageGenuine);
                
                #endregion

            }


        }





        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {

            Window window = Window.ActiveWindow;
            if (window == null) return; // no document open
            window.InteractionMode = InteractionMode.Solid;
            Document document = window.Document;
            Part part = document.MainPart;


            string path = Window.ActiveWindow.Document.Path;

            // When files go next to the document, an unsaved document stops the command with a
            // message; nothing is saved here.
            if (Settings.Default.radioButtonFilePath.Equals(true))
            {

                if (path == "")
                {


                    System.Windows.Forms.MessageBox.Show(Resources.MessageSaveText);

                    return;
                }
            }

           

            string pathFile = "";
            
           

            if (Settings.Default.radioButtonFilePath.Equals(true)) 

            {
                   

                pathFile = System.IO.Path.GetDirectoryName(path);
            }

            

            // This is checked after the document-folder setting, so the custom folder wins if both
            // are set.
            if(Settings.Default.radioButtonChooseFolder.Equals(true)) 
            {
                        

                pathFile = Settings.Default.TextBoxPathFolder;

            }

            // Appends a PDF subfolder and creates it if it is missing; the export and the final
            // file count both use this folder.
            if (Settings.Default.checkBoxSubFolder.Equals(true)) 

            {
            
                pathFile = pathFile + @"\PDF";

                if (!Directory.Exists(pathFile))
                {

                    Directory.CreateDirectory(pathFile);
                }

                

            }



            Part partDoc = document.MainPart;

            // SheetsCantPrint collects names skipped for the summary, DocsExt holds each external
            // document once, and SheetTotal is the flat list of sheets to export.
            List<OblaLio.Api.V242.Document> Docs = new List<OblaLio.Api.V242.Document>();
            List<DrawingSheet> SheetsCantPrint = new List<DrawingSheet>();
            List<OblaLio.Api.V242.Document> DocsExt = new List<OblaLio.Api.V242.Document>();
            List<DrawingSheet> SheetTotal = new List<DrawingSheet>();





            int countFile = 0;
            int counter = 0;
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            ICollection<IComponent> descendantsAll = new List<IComponent>();

            ICollection<DrawingSheet> documentSheets = document.DrawingSheets;



            // With nothing selected, every component under the main part is examined, and the main
            // document's own sheets are added only when InternalPDF is on. With a selection, the
            // main document's sheets are not added; only sheets of external documents are.
            if (selection.Count == 0)
            {
                descendantsAll = partDoc.GetDescendants<IComponent>();

                if (Settings.Default.InternalPDF.Equals(true))

                {

                    foreach (DrawingSheet sheet in documentSheets)
                    {
                        SheetTotal.Add(sheet);


                    }





                }
            }


           

            /*************************SELECTION***********************/

            if (selection.Count > 0)
            {
                // Items are matched by runtime type name. Items of any other type contribute
                // nothing.
                foreach (IDocObject item in selection)
                {
                    /*************************COMPONENT***********************/
                    if (item.GetType().Name == "Component")
                    {

                        IComponent iComponent = item as IComponent;
                        partDoc = iComponent.Content.Master;


                        // A Component whose template lives in another document adds that document
                        // once. Otherwise the component itself goes to descendantsAll for the
                        // ExternalPDF check below.
                        OblaLio.Api.V242.Document componentDocument = iComponent.Master.Template.Document;
                        if (componentDocument != document)
                        {

                            if (!DocsExt.Contains(componentDocument))
                            {
                                DocsExt.Add(componentDocument);
                            }
                        }
                        else
                        {

                            descendantsAll.Add(iComponent);

                        }
                    }

                    /*************************COMPONENT GENERAL***********************/

                    if (item.GetType().Name == "ComponentGeneral")
                    {

                        IComponent iComponent = item as IComponent;
                        partDoc = iComponent.Content.Master;


                        // Assigning here replaces descendantsAll with all components under this
                        // master part, dropping anything gathered from earlier selected items.
                        descendantsAll = partDoc.GetDescendants<IComponent>();


                    }


                }
            }


            // With ExternalPDF on, each component whose instance template lives outside the
            // current document adds its master part's document to DocsExt, once per document. With
            // it off, nothing is added here.
            foreach (IComponent item in descendantsAll)
            {

                OblaLio.Api.V242.Document docomp = item.Content.Master.Document;
                DocObject componentTemplate = item.Content.Instance.Template;


                OblaLio.Api.V242.Document docparent = componentTemplate.Document;



                if (Settings.Default.ExternalPDF.Equals(false))

                {

                    
                }



                if (Settings.Default.ExternalPDF.Equals(true))
                {
                    

                    if (docparent != document)
                    {
                        if (!DocsExt.Contains(docomp))
                        {
                            DocsExt.Add(docomp);
                        }


                    }

                }

            }



            // Flattens every sheet of each external document into SheetTotal, after any
            // main-document sheets added earlier.
            foreach (OblaLio.Api.V242.Document item in DocsExt)
            {

                foreach (DrawingSheet sheet in item.DrawingSheets)
                {

                    SheetTotal.Add(sheet);


                }

            }

            int sheetCount = SheetTotal.Count;



            // The threshold setting is parsed as a number, so a non-numeric value makes
            // double.Parse throw FormatException. Reaching it, for example threshold 20 with 20
            // sheets, asks for confirmation; answering No returns before any sheet is exported.
            double warningSheetCount = double.Parse(Settings.Default.textBoxWarningNumberSheet);



            if (sheetCount >= warningSheetCount)
            { 
                             
                               
                DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(Resources.messageWarningNumberSheet, Resources.messageAvertissementNbDrawing + sheetCount.ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                              
                
            
                if (dialogResult == DialogResult.No)
                              {

                                return;
                              }
                          
            }

            // Counts only exported sheets, so with the number-all option the suffixes run 1, 2, 3
            // without gaps for skipped sheets.
            int numRecap = 0;

            foreach (DrawingSheet item in SheetTotal)
            
            {


                countFile++;
                int duplicateNumber = 1;




                // Sheets without views are skipped silently and are not listed in the summary.
                // Names holding ?, a double quote, / or | are not exported and go to the summary
                // list instead.
                if (item.Views.Count == 0)
                {
                   

                }

                    
               else if (item.Name.Contains(@"?") | item.Name.Contains(@"""") | item.Name.Contains(@"/") | item.Name.Contains(@"|"))
                {
                    
                    SheetsCantPrint.Add(item);

                }

                else
                {
                    Window sheetWindow;

                    // The export and close below act on Window.ActiveWindow, so they depend on
                    // this sheet window being the active one.
                    sheetWindow = Window.Create(item);
                    string nomOriginal = item.Name;

                    string displayName = "";
                    // The assembly label comes from the current document's main part, as its
                    // display name or its plain name depending on the setting.
                    if (Settings.Default.checkBoxDispalyName.Equals(true))
                    { 
                        displayName = part.DisplayName;
                    }
                    if (Settings.Default.checkBoxDispalyName.Equals(false))
                    {
                        displayName = part.Name;
                    }

                    // A sheet of the current document keeps its own name, optionally prefixed; for
                    // example, assembly Frame and sheet Sheet1 give Frame-Sheet1.
                    if (item.Document == document)

                    {
                        if (Settings.Default.checkBoxAddAssemblyName.Equals(true))
                            {

                            nomOriginal = displayName + "-" + nomOriginal;
                        

                        }}
                    // For a sheet from another document, the base name is that document's main
                    // part name. For example, assembly Frame, external part Bracket and sheet
                    // Sheet1 give Frame-Bracket-Sheet1 when the assembly-name and sheet-name
                    // options are both on.
                    if (item.Document != document)
                    {


                        if (Settings.Default.checkBoxDispalyName.Equals(true))
                        {


                            nomOriginal = item.Document.MainPart.DisplayName;
                        }
                        if (Settings.Default.checkBoxDispalyName.Equals(false))
                        {
                            nomOriginal = item.Document.MainPart.Name;
                        }

                        if (Settings.Default.checkBoxAddAssemblyName.Equals(true))
                        {


                            nomOriginal = displayName + "-" + nomOriginal;


                        }

                        if (Settings.Default.checkBoxReplaceFeuilleNameByComp.Equals(true))

                        {

                            nomOriginal = nomOriginal + "-" + item.Name;




                        }


                    }



                    /* condition ADD NAME FEUILLE DESSIN **/


                    string pathFileEssai = pathFile + @"/" + nomOriginal;

                    if (Settings.Default.checkBoxAddFeuilleFileNumber.Equals(true))
                    {

                        // A number is added only if the plain name already exists, and the search
                        // starts at 2. If X.pdf and X-<text>2.pdf exist, the sheet becomes
                        // X-<text>3, where <text> is the RenameFeuilleText resource.
                        if (Settings.Default.radioButtonDoublons.Equals(true))
                        {

                            if (System.IO.File.Exists(pathFileEssai + ".pdf"))
                            {

                                duplicateNumber++;
                                while (System.IO.File.Exists(pathFileEssai + "-" + Resources.RenameFeuilleText + duplicateNumber.ToString() + ".pdf")) duplicateNumber++; // the next free number

                                nomOriginal = nomOriginal + "-" + Resources.RenameFeuilleText + duplicateNumber.ToString();

                            }

                        }

                        // Every exported sheet gets the next run-wide number, whether or not a
                        // file with that name already exists.
                        if (Settings.Default.radioButtonTous.Equals(true))
                        {

                            numRecap++;

                            nomOriginal = nomOriginal + "-" + Resources.RenameFeuilleText + numRecap.ToString();

                        }

                    }


                    // Any existing file with this name is passed to the export as is; only the
                    // duplicates option above changes the name.
                    string pathAndName = pathFile + @"/" + nomOriginal + ".pdf";
                    Window.ActiveWindow.ExportDrawingSheet(DrawingSheetWindowExportFormat.Pdf, DrawingSheetBatch.NoBatch, pathAndName);

                   
                    Window.ActiveWindow.Close();
                  

                    // Counts sheets actually exported, for the summary.
                    counter++;
                }
            }
            #region file
            /* File verification */

           

            var countFileToDirectory = Directory.GetFiles(pathFile, "*.pdf", SearchOption.TopDirectoryOnly).Length;



            // The folder count covers every PDF at the top level of the output folder, including
            // files that were there before this run, so it can exceed the exported count.
            StringBuilder recapFilesMessage = new StringBuilder();
            recapFilesMessage.AppendFormat("{0}\n", Resources.messageNbDrawing + SheetTotal.Count.ToString());
            recapFilesMessage.AppendFormat("{0}\n", Resources.messageNbExportedFile + counter.ToString());
            recapFilesMessage.AppendFormat("{0}\n", Resources.messageNbFolderFile + countFileToDirectory.ToString());
            recapFilesMessage.AppendFormat("{0}\n", Resources.messageNbDrawingSyntaxIssue + SheetsCantPrint.Count.ToString());

            foreach (DrawingSheet item in SheetsCantPrint)
            {

                recapFilesMessage.AppendFormat("{0}\n", item.Name);

            }
           

          
              // The summary is shown over the host main window, listing the sheet total, exported
              // count, folder count and each skipped sheet name.
              System.Windows.Forms.MessageBox.Show(Application.MainWindow,recapFilesMessage.ToString(),Resources.messageExportComplete);
            #endregion
            /* END file verification */

        }


        private static string DocType
        {

            get
            {

                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.Scene.GetType().Name;
                else
                    return DocType;
            }
        }
    }
}
