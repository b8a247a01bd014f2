/*
 * Runs two add-in commands in a fresh document and checks, through the session's scripting engine,
 * which script text each one handed over and whether the run failed. The file-based command is run
 * once without its script file and once with one.
 */
using System.IO;
using System.Linq;
using OblaLio.Api.V242;
using OblaLio.UserInterface;
using Xunit;

namespace Tests
{
    public class ScriptCommandTests
    {
        /// <summary>
        /// Expression-bodied, so each access fetches the engine from the current session;
        /// LastResult and Scripts are read after every Execute.
        /// </summary>
        static OblaLio.Scripting.ScriptEngine Engine => Session.Current.ScriptingContext.Engine;

        [Fact]
        public void PartDxfPdfStepHandsItsScriptFileToTheEngineWhichReportsAMissingFile()
        {
            var command = AddInHost.Command("part_dxf_pdf_step");
            Document.Create();
            // the script is read beside the add-in, not from a shared temp folder
            string path = Path.Combine(Path.GetDirectoryName(typeof(OblaLio.Api.V242.Examples.ExportData).Assembly.Location), "part_dxf_pdf_step.scscript");
            // Removing any leftover file makes the first run fail, and its error message must name
            // the file.
            if (File.Exists(path)) File.Delete(path);
            command.Execute();
            Assert.True(Engine.LastResult.HasError);
            Assert.Contains("part_dxf_pdf_step.scscript", Engine.LastResult.ErrorMessage);

            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "# exports the part to DXF, PDF and STEP");
            command.Execute();
            // Deleting before the asserts leaves no file behind even when one of them fails.
            File.Delete(path);
            Assert.False(Engine.LastResult.HasError);
            Assert.Equal("# exports the part to DXF, PDF and STEP", Engine.Scripts.Last());
        }

        [Fact]
        public void TestScriptHandsItsScriptToTheEngineThroughTheScriptEnvironment()
        {
            var command = AddInHost.Command("test_script");
            Document.Create();
            command.Execute();
            Assert.False(Engine.LastResult.HasError);
            Assert.Equal("Selection.Create(GetRootPart().Bodies[0].Faces[0]).GetTangentChain()", Engine.Scripts.Last());
        }
    }
}
