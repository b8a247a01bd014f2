// Stand-in for the CAD application (OblaLio): its commands, the add-in plumbing (AddIn, the
// extensibility interfaces, command capsules) and the application's main window. The application
// registers each command by name, refreshes it with Update, and runs it on a click only when enabled.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using OblaLio.Api.V242.Extensibility;
using OblaLio.UserInterface;

namespace OblaLio.Api.V242
{
    /// <summary>A command of the application, found by its name.</summary>
    public partial class Command
    {
        static readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();

        Command(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string Text { get; set; }

        public string Hint { get; set; }

        public Image Image { get; set; }

        public bool IsEnabled { get; set; } = true;

        public bool IsVisible { get; set; } = true;

        /// <summary>Raised when the application refreshes the command's state.</summary>
        public event EventHandler Updating;

        /// <summary>Raised when the command runs.</summary>
        public event EventHandler<CommandExecutingEventArgs> Executing;

        public static Command Create(string name)
        {
            Argument.StringIsNotNullOrEmpty("name", name);
            if (commands.ContainsKey(name)) throw new ArgumentException("A command with this name exists: " + name, nameof(name));
            return commands[name] = new Command(name);
        }

        public static Command GetCommand(string name)
        {
            commands.TryGetValue(name, out var command);
            return command;
        }

        /// <summary>Refreshes the command's state.</summary>
        public void Update() { Updating?.Invoke(this, EventArgs.Empty); }

        /// <summary>Runs the command, with recorded data when a replay gives it; a feature track in deferred mode may take it instead.</summary>
        public void Execute(ExecutionContext context)
        {
            if (Session.Current.ScriptingContext.FeatureTrackEnvironment?.DeferCommand?.Invoke(Name) == true) return;
            Executing?.Invoke(this, new CommandExecutingEventArgs(context ?? new ExecutionContext(), Rectangle.Empty));
        }

        public void Execute() { Execute((ExecutionContext)null); }

        /// <summary>A click on the command's button: it runs only when the command is enabled.</summary>
        public bool Click()
        {
            Update();
            if (!IsEnabled) return false;
            Execute();
            return true;
        }

        /// <summary>Runs the command with the given name.</summary>
        public static void Execute(string name)
        {
            var command = GetCommand(name);
            if (command == null) throw new ArgumentException("No command with this name: " + name, nameof(name));
            command.Execute();
        }

        static Command()
        {
            // Saves the active document to its path; a document with no path stays unsaved.
            Create("Save").Executing += (sender, e) =>
            {
                var document = Session.Current.ActiveWindow?.Document;
                if (document != null && !string.IsNullOrEmpty(document.Path)) document.Save(document.Path);
            };
        }
    }

    public class CommandExecutingEventArgs : EventArgs
    {
        public CommandExecutingEventArgs(ExecutionContext context, Rectangle buttonRect)
        {
            Context = context;
            ButtonRect = buttonRect;
        }

        public ExecutionContext Context { get; }

        public Rectangle ButtonRect { get; }
    }

    /// <summary>The context of a command's run: its recorded data, as a string.</summary>
    public class ExecutionContext
    {
        public ExecutionContext(string data = null)
        {
            Data = data;
        }

        public string Data { get; set; }
    }

    /// <summary>Data that a command records for its replay, as XML.</summary>
    public abstract class CommandData<T> where T : CommandData<T>
    {
        public override string ToString()
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, this);
                return writer.ToString();
            }
        }

        /// <summary>The data that ToString wrote, or null when there is none.</summary>
        public static T FromString(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            using (var reader = new StringReader(text))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }

    /// <summary>Runs script files in the application's script engine.</summary>
    public static class PythonRunner
    {
        /// <summary>Hands the script file to the engine; false when the engine reports an error.</summary>
        public static bool RunPythonFile(string path)
        {
            return !Session.Current.ScriptingContext.Engine.Run(path).HasError;
        }
    }

    /// <summary>The application itself, as add-ins see it.</summary>
    public static class Application
    {
        /// <summary>The application's main window, which owns the dialogs.</summary>
        public static System.Windows.Forms.IWin32Window MainWindow { get; set; }

        /// <summary>Loads the add-in that a manifest names (its assembly beside the manifest and its type).</summary>
        public static AddIn LoadAddIn(string manifestPath)
        {
            var entry = System.Xml.Linq.XDocument.Load(manifestPath).Descendants("AddIn").First();
            string assemblyPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(manifestPath)), (string)entry.Attribute("assembly"));
            var type = System.Reflection.Assembly.LoadFrom(assemblyPath).GetType((string)entry.Attribute("typename"), true);
            return (AddIn)Activator.CreateInstance(type);
        }

        /// <summary>Shows an add-in's options page in a modal dialog; OK saves the page's options.</summary>
        public static System.Windows.Forms.DialogResult ShowOptions(IOptionsPageExtensibility addIn)
        {
            var page = addIn.GetOptionsPage();
            using (var form = new System.Windows.Forms.Form { Text = "Options", ClientSize = new Size(page.Width, page.Height + 36) })
            {
                var panel = new System.Windows.Forms.FlowLayoutPanel { Dock = System.Windows.Forms.DockStyle.Bottom, FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft, Height = 36 };
                var cancel = new System.Windows.Forms.Button { Text = "Annuler", DialogResult = System.Windows.Forms.DialogResult.Cancel };
                var ok = new System.Windows.Forms.Button { Text = "OK", DialogResult = System.Windows.Forms.DialogResult.OK };
                panel.Controls.AddRange(new System.Windows.Forms.Control[] { cancel, ok });
                page.Dock = System.Windows.Forms.DockStyle.Fill;
                form.Controls.Add(page);
                form.Controls.Add(panel);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                addIn.LoadOptions();
                var result = form.ShowDialog(MainWindow);
                if (result == System.Windows.Forms.DialogResult.OK) addIn.SaveOptions();
                form.Controls.Remove(page);
                return result;
            }
        }
    }
}

namespace OblaLio.Api.V242.Extensibility
{
    /// <summary>A command of an add-in: it creates its command and answers its events.</summary>
    public abstract partial class CommandCapsule
    {
        readonly string name;
        readonly string text;
        readonly Image image;
        readonly string hint;

        protected CommandCapsule(string name, string text, Image image, string hint)
        {
            this.name = name;
            this.text = text;
            this.image = image;
            this.hint = hint;
        }

        public Command Command { get; private set; }

        /// <summary>Registers the command with the application.</summary>
        public void Initialize()
        {
            Command = Command.Create(name);
            Command.Text = text;
            Command.Hint = hint;
            Command.Image = image;
            Command.Updating += (sender, e) => OnUpdate(Command);
            Command.Executing += (sender, e) => OnExecute(Command, e.Context, e.ButtonRect);
            OnInitialize(Command);
        }

        protected virtual void OnInitialize(Command command)
        {
        }

        protected virtual void OnUpdate(Command command)
        {
        }

        protected virtual void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
        }
    }

    /// <summary>Base of the add-ins that the application loads.</summary>
    public abstract partial class AddIn
    {
        /// <summary>Runs Windows Forms code on the application's UI thread.</summary>
        public static void ExecuteWindowsFormsCode(Action action) { action(); }
    }

    /// <summary>An add-in that the application connects and disconnects.</summary>
    public interface IExtensibility
    {
        bool Connect();

        void Disconnect();
    }

    /// <summary>An add-in that adds commands.</summary>
    public interface ICommandExtensibility
    {
        void Initialize();
    }

    /// <summary>An add-in that adds to the ribbon: the ribbon's XML.</summary>
    public interface IRibbonExtensibility
    {
        string GetCustomUI();
    }

    /// <summary>An add-in that adds a page to the application's options.</summary>
    public interface IOptionsPageExtensibility
    {
        /// <summary>The page that the application shows.</summary>
        System.Windows.Forms.Control GetOptionsPage();

        /// <summary>Called when the page opens.</summary>
        void LoadOptions();

        /// <summary>Called when the user accepts the page.</summary>
        void SaveOptions();
    }
}
