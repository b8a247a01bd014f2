/*
 * Plugs a set of commands, a ribbon definition and one options page into the host through its
 * extensibility interfaces. Initialize creates eleven command capsules and has each register
 * itself, GetCustomUI hands over the ribbon markup from the resources, and the options methods all
 * share one lazily created page control.
 */
using System.Windows.Forms;
using OblaLio.Api.V242.Examples.Properties;
using OblaLio.Api.V242.Extensibility;

namespace OblaLio.Api.V242.Examples
{
    public class Export_v25r1AddIn : AddIn, IExtensibility, ICommandExtensibility, IRibbonExtensibility, IOptionsPageExtensibility
    {
        /// <summary>
        /// Created on the first GetOptionsPage call and reused afterwards, so LoadOptions and
        /// SaveOptions work on the same control that the host displays.
        /// </summary>
        Export_v25r1OptionsPageControl optionsPage;

        #region IExtensibility Members

        /// <summary>
        /// Always accepts the connection; nothing is set up here.
        /// </summary>
        public bool Connect()
        {
            return true;
        }

        public void Disconnect()
        {
        }

        #endregion

        #region ICommandExtensibility Members

        public void Initialize()
        {
            CommandCapsule[] capsules =
            {
                new export_pdfCapsule(),
                new export_dxfCapsule(),
                new ExportstpCapsule(),
                new ExportIgesCapsule(),
                new ExportSTLcomponentCapsule(),
                new ExportSTLselectionCapsule(),
                new SaveAsDXFCapsule(),
                new NormalDrawCurvesCapsule(),
                new NormalDrawCurvesSheetCapsule(),
                new part_dxf_pdf_stepCapsule(),
                new test_scriptCapsule()
            };

            // Each capsule's Initialize runs once, in array order, whenever the host calls this
            // method.
            foreach (CommandCapsule capsule in capsules)
                capsule.Initialize();
        }

        #endregion

        #region IRibbonExtensibility Members

        public string GetCustomUI()
        {
            return Resources.Ribbon;
        }

        #endregion

        #region IOptionsPageExtensibility Members

        public Control GetOptionsPage()
        {
            return optionsPage ?? (optionsPage = new Export_v25r1OptionsPageControl());
        }

        /// <summary>
        /// The cast always holds, because GetOptionsPage only returns this control type.
        /// </summary>
        public void LoadOptions()
        {
            ((Export_v25r1OptionsPageControl)GetOptionsPage()).LoadOptions();
        }

        public void SaveOptions()
        {
            ((Export_v25r1OptionsPageControl)GetOptionsPage()).SaveOptions();
        }

        #endregion
    }
}
