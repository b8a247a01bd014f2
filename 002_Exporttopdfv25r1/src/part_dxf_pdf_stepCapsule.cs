#region Using directives

using System;
using System.Windows.Forms;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Extensibility;
using OblaLio.Api.V242.Modeler;
using OblaLio.Api.V242.Geometry;
using System.Drawing;
using OblaLio.Api.V242.Examples.Properties;
using System.IO;

#endregion

namespace OblaLio.Api.V242.Examples
{
    /// <summary>
    /// Command that runs the script part_dxf_pdf_step.scscript.
    /// </summary>
    internal class part_dxf_pdf_stepCapsule : CommandCapsule
    {
        // This is the unique identifier of the command.  The ribbon and the add-ins page refer to this identifier

        public const string CommandName = "Export_v25r1.part_dxf_pdf_step";

        public part_dxf_pdf_stepCapsule()
            : base(CommandName,
                    Resources.part_dxf_pdf_stepCommandText,
                    Resources.all_dxf_pdf_step,
                    Resources.part_dxf_pdf_stepCommandHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            // Enabled whenever a window is open; no license check is made here.
            command.IsEnabled = Window.ActiveWindow != null;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            window.InteractionMode = InteractionMode.Solid;

            // the script lies beside the add-in, not in a temp folder that any user can write to
            String scriptPath = Path.Combine(Path.GetDirectoryName(typeof(part_dxf_pdf_stepCapsule).Assembly.Location), ("part_dxf_pdf_step" + ".scscript"));
            // The script must be deployed in the same folder as the add-in assembly.
            PythonRunner.RunPythonFile(scriptPath);

        }
    }
}
