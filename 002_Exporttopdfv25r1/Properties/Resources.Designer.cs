namespace OblaLio.Api.V242.Examples.Properties
{
  [global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0"), global::System.Diagnostics.DebuggerNonUserCode]
  internal class Resources
  {
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal Resources()
    {
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if (object.ReferenceEquals(Resources.resourceMan, null))
        {
          Resources.resourceMan = new global::System.Resources.ResourceManager("OblaLio.Api.V242.Examples.Properties.Resources", typeof(global::OblaLio.Api.V242.Examples.Properties.Resources).Assembly);
        }
        return Resources.resourceMan;
      }
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
      get
      {
        return Resources.resourceCulture;
      }
      set
      {
        Resources.resourceCulture = value;
      }

    }

    internal static global::System.Drawing.Bitmap activation
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("activation", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string activationCommandHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("activationCommandHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string activationCommandText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("activationCommandText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string AddInManifestInfo
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("AddInManifestInfo", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap All
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("All", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap all_dxf_pdf_step
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("all_dxf_pdf_step", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string all_dxf_pdf_stepHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("all_dxf_pdf_stepHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string all_dxf_pdf_stepText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("all_dxf_pdf_stepText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string AssemblyTabText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("AssemblyTabText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string checkBox1Text
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("checkBox1Text", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string checkBoxAddAssemblyName
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("checkBoxAddAssemblyName", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string checkBoxAddFeuilleFileNameText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("checkBoxAddFeuilleFileNameText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string checkBoxDispalyNameText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("checkBoxDispalyNameText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string checkBoxDXFexterneText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("checkBoxDXFexterneText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string checkBoxDXFinterneText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("checkBoxDXFinterneText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string checkBoxPDFexterneText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("checkBoxPDFexterneText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string checkBoxPDFinterneText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("checkBoxPDFinterneText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string checkBoxReplaceFeuilleNameByComp
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("checkBoxReplaceFeuilleNameByComp", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string checkBoxSTEPasmText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("checkBoxSTEPasmText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string checkBoxSTEPexterneText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("checkBoxSTEPexterneText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string checkBoxSTEPinterneText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("checkBoxSTEPinterneText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string checkBoxSTEPsheetText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("checkBoxSTEPsheetText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string checkBoxUniquementDoublonsText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("checkBoxUniquementDoublonsText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap CloseWindows
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("CloseWindows", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap CreateDraft
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("CreateDraft", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string CreateDraftHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("CreateDraftHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string CreateDraftSelectionOptions
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("CreateDraftSelectionOptions", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string CreateDraftText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("CreateDraftText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string CreateLinearNoteOptions
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("CreateLinearNoteOptions", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap CreateNotes
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("CreateNotes", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string CreateNotesOptions
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("CreateNotesOptions", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap CustomTool
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("CustomTool", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string DrawingTabText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("DrawingTabText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap Export
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("Export", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap export_dxf
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("export_dxf", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string Export_dxfHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("Export_dxfHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string Export_dxfText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("Export_dxfText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap export_iges
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("export_iges", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string Export_igesHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("Export_igesHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string Export_igesText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("Export_igesText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap export_pdf
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("export_pdf", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string Export_pdfHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("Export_pdfHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string Export_pdfText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("Export_pdfText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap export_stp
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("export_stp", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string Export_stpHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("Export_stpHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string Export_stpText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("Export_stpText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string Export_v25r1OptionsHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("Export_v25r1OptionsHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap ExportSTLbody
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("ExportSTLbody", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string ExportSTLbodyHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("ExportSTLbodyHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string ExportSTLbodyText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("ExportSTLbodyText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap ExportSTLcomponent
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("ExportSTLcomponent", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string ExportSTLcomponentHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("ExportSTLcomponentHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string ExportSTLcomponentText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("ExportSTLcomponentText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string ExportSTLHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("ExportSTLHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap ExportSTLselection
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("ExportSTLselection", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string ExportSTLselectionHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("ExportSTLselectionHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string ExportSTLselectionText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("ExportSTLselectionText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string ExportSTLTabText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("ExportSTLTabText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string ExportSTLText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("ExportSTLText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap ExtrudeNotes
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("ExtrudeNotes", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string ExtrudeNotesOptions
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("ExtrudeNotesOptions", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string groupBox1Text
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("groupBox1Text", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string groupBoxNameText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("groupBoxNameText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string labelNbMessageSheet
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("labelNbMessageSheet", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string messageActivate
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("messageActivate", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string messageAvertissementNbDrawing
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("messageAvertissementNbDrawing", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string messageDeactivate
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("messageDeactivate", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string messageExportComplete
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("messageExportComplete", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string messageNbDrawing
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("messageNbDrawing", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string messageNbDrawingSyntaxIssue
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("messageNbDrawingSyntaxIssue", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string messageNbExportedFile
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("messageNbExportedFile", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string messageNbFolderFile
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("messageNbFolderFile", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string MessageSaveText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("MessageSaveText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string messageTrial
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("messageTrial", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string messageWarningNumberSheet
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("messageWarningNumberSheet", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap NormalCopyEdge
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("NormalCopyEdge", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string NormalDrawCurvesHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("NormalDrawCurvesHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string NormalDrawCurvesSheetHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("NormalDrawCurvesSheetHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string NormalDrawCurvesSheetText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("NormalDrawCurvesSheetText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string NormalDrawCurvesText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("NormalDrawCurvesText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string NotesDiameterText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("NotesDiameterText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap part_drawing_dxf
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("part_drawing_dxf", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string part_drawing_dxfHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("part_drawing_dxfHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string part_drawing_dxfText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("part_drawing_dxfText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap part_drawing_pdf
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("part_drawing_pdf", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string part_drawing_pdfCommandHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("part_drawing_pdfCommandHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string part_drawing_pdfCommandText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("part_drawing_pdfCommandText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string part_dxf_pdf_stepCommandHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("part_dxf_pdf_stepCommandHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string part_dxf_pdf_stepCommandText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("part_dxf_pdf_stepCommandText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap part_stp
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("part_stp", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string part_stpCommandHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("part_stpCommandHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string part_stpCommandText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("part_stpCommandText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string PartGroupText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("PartGroupText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string radioButton1Text
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("radioButton1Text", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string radioButton2Text
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("radioButton2Text", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string RenameFeuilleText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("RenameFeuilleText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string Ribbon
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("Ribbon", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string RibbonTabText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("RibbonTabText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string SampleAddIn
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("SampleAddIn", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap SaveAsDXF
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("SaveAsDXF", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string SaveAsDXFHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("SaveAsDXFHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string SaveAsDXFText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("SaveAsDXFText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string test_scriptHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("test_scriptHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string test_scriptText
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("test_scriptText", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap TracageNotes
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("TracageNotes", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string TracageNotesOptions
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("TracageNotesOptions", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap validate
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("validate", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static global::System.Drawing.Bitmap visCHC
    {
      get
      {
        return (global::System.Drawing.Bitmap)global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetObject("visCHC", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string VisCHCHint
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("VisCHCHint", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }

    internal static string VisCHCOptions
    {
      get
      {
        return global::OblaLio.Api.V242.Examples.Properties.Resources.ResourceManager.GetString("VisCHCOptions", global::OblaLio.Api.V242.Examples.Properties.Resources.resourceCulture);
      }
    }
  }
}
