/*
 * Runs the add-in from a console host. The first argument is the output folder, the first later
 * argument not starting with "--" names a command to click, and "--options" anywhere asks for the
 * options page. The one add-in object from the manifest is cast to each extensibility interface in
 * turn. Its ribbon XML is parsed once and used twice: to print tabs and groups, and as the list of
 * command names to update and print. The selection is set to a face of the sample before that
 * command loop runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Extensibility;
using Application = OblaLio.Api.V242.Application;

namespace Example
{
    /// <summary>
    /// Does the CAD application's part for the add-in: loads it through its manifest, connects it,
    /// initializes its commands, reads its ribbon, builds a sample document, lists the commands with
    /// their enabled state, clicks the command named on the command line and shows the options page.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // With no arguments there is no folder to work in, so the program stops here with exit
            // code 2.
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Example.exe <folder> [command] [--options]");
                return 2;
            }

            string folder = Path.GetFullPath(args[0]);
            // For "out Export --options" this gives "Export"; with no such argument it gives null
            // and nothing is clicked.
            string commandName = args.Skip(1).FirstOrDefault(a => !a.StartsWith("--"));
            // Creates any missing parent folders and does nothing if the folder exists.
            Directory.CreateDirectory(folder);

            // The manifest is looked up beside the executable, not in the output folder.
            var addIn = Application.LoadAddIn(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Export_v25r1.Manifest.xml"));
            Console.WriteLine("Add-in: " + addIn.GetType().FullName + ", connected: " + ((IExtensibility)addIn).Connect());
            ((ICommandExtensibility)addIn).Initialize();

            // The names tab, group and button carry no XML namespace, so they match only elements
            // whose names have none.
            var ribbon = XDocument.Parse(((IRibbonExtensibility)addIn).GetCustomUI());
            foreach (var tab in ribbon.Descendants("tab"))
            {
                // A missing label attribute casts to null and prints as nothing.
                Console.WriteLine("Tab " + (string)tab.Attribute("label"));
                foreach (var group in tab.Elements("group"))
                    Console.WriteLine("  Group " + (string)group.Attribute("label") + ": " + string.Join(", ", group.Elements("button").Select(b => (string)b.Attribute("command"))));
            }

            var document = SampleDocument.Build(folder);
            Console.WriteLine("Sample document: " + document.Path);
            // First() throws if the main part has no body or the body has no face.
            var face = document.MainPart.Bodies.First().Faces.First();
            Window.ActiveWindow.ActiveContext.Selection = new IDocObject[] { face };
            Console.WriteLine("Selected: a face of " + face.Parent.GetType().Name);

            foreach (var name in ribbon.Descendants("button").Select(b => (string)b.Attribute("command")))
            {
                var command = Command.GetCommand(name);
                command.Update();
                Console.WriteLine((command.IsEnabled ? "  enabled   " : "  disabled  ") + name + " (" + command.Text + ")");
            }

            if (commandName != null)
            {
                // A short name is tried as given, then with the add-in's prefix: "Export" becomes
                // "Export_v25r1.Export".
                var command = Command.GetCommand(commandName) ?? Command.GetCommand("Export_v25r1." + commandName);
                if (command == null)
                {
                    Console.Error.WriteLine("No command " + commandName);
                    return 1;
                }
                // Exit code 1 is kept for an unknown command, and 0 is returned otherwise.
                Console.WriteLine("Click " + command.Name + ": " + (command.Click() ? "ran" : "disabled, not run"));
                var script = OblaLio.UserInterface.Session.Current.ScriptingContext.Engine.LastResult;
                if (script != null) Console.WriteLine("Script engine: " + (script.HasError ? script.ErrorMessage : "script taken"));
                // Every file under the folder is listed, ordered by path so the output is stable.
                foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f))
                    Console.WriteLine("  " + file);
            }

            if (args.Contains("--options"))
                Console.WriteLine("Options page: " + Application.ShowOptions((IOptionsPageExtensibility)addIn));
            return 0;
        }
    }
}
