// Stand-in for the CAD application (OblaLio): its scripting context (script and feature track
// environments, the record manager with its selection scripters, the replay file manager) and its
// script engine. The engine keeps each script it is given and does not interpret it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using OblaLio.Scripting;

namespace OblaLio.Scripting
{
    /// <summary>The outcome of handing a script to the engine.</summary>
    public class ScriptResult
    {
        public ScriptResult(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public bool HasError => ErrorMessage != null;

        public string ErrorMessage { get; }
    }

    /// <summary>The script engine: it keeps the scripts it is given and does not interpret them.</summary>
    public class ScriptEngine
    {
        readonly List<string> scripts = new List<string>();

        /// <summary>The scripts given so far, in their order.</summary>
        public IList<string> Scripts => scripts.ToArray();

        /// <summary>The outcome of the last script given, as the application reports it.</summary>
        public ScriptResult LastResult { get; private set; }

        /// <summary>Takes a script, or the path of a script file (one line ending in .py or .scscript), which is read.</summary>
        public ScriptResult Run(string script) { return LastResult = Take(script); }

        ScriptResult Take(string script)
        {
            if (string.IsNullOrWhiteSpace(script)) return new ScriptResult("The script is empty.");
            string path = script.Trim();
            bool isFile = path.EndsWith(".py", StringComparison.OrdinalIgnoreCase) || path.EndsWith(".scscript", StringComparison.OrdinalIgnoreCase);
            if (isFile && !path.Contains("\n"))
            {
                if (!File.Exists(path)) return new ScriptResult("Script file not found: " + path);
                script = File.ReadAllText(path);
            }
            scripts.Add(script);
            return new ScriptResult(null);
        }
    }

    /// <summary>An environment that runs and records scripts.</summary>
    public class IScriptEnvironmentBase : SessionCore.IScriptEnvironmentImplementation
    {
        readonly List<string> errors = new List<string>();

        internal IScriptEnvironmentBase(bool visible)
        {
            IsVisible = visible;
        }

        public Guid Id { get; } = Guid.NewGuid();

        public bool IsVisible { get; }

        public int ApiVersion { get; private set; } = 242;

        public bool RecordEnabled { get; set; } = true;

        /// <summary>The error messages reported in this environment.</summary>
        public IList<string> Errors => errors.ToArray();

        public void SetApi(int version) { ApiVersion = version; }

        public void ErrorMessage(string message) { errors.Add(message); }

        /// <summary>Hands the script to the engine; an error is also reported in the environment.</summary>
        public ScriptResult RunCommand(string script)
        {
            var result = UserInterface.Session.Current.ScriptingContext.Engine.Run(script);
            if (result.HasError) ErrorMessage(result.ErrorMessage);
            return result;
        }
    }

    /// <summary>An environment that records the commands of a session as blocks of a feature track.</summary>
    public class IFeatureTrackEnvironment : IScriptEnvironmentBase
    {
        internal IFeatureTrackEnvironment(bool visible, bool multiMode) : base(visible)
        {
            MultiMode = multiMode;
        }

        public bool MultiMode { get; }

        public FeatureTrackManager FeatureTrackManager { get; } = new FeatureTrackManager();

        /// <summary>In deferred mode: takes the named command in place of running it, and tells whether it did.</summary>
        public Func<string, bool> DeferCommand { get; set; }
    }

    /// <summary>The recorded blocks of a feature track.</summary>
    public class FeatureTrackManager
    {
        public List<Scripter> Blocks { get; } = new List<Scripter>();
    }

    /// <summary>A piece of recorded script.</summary>
    public class Scripter
    {
        public string Name { get; set; }

        public string Script { get; set; }

        /// <summary>Writes the script from what the scripter holds.</summary>
        internal virtual void Generate() { }
    }

    /// <summary>A script given by hand, recorded in place of a generated one.</summary>
    public class ManualScripter : Scripter
    {
        public string FeatureTrackImage { get; set; }

        public bool OverwriteName { get; set; }
    }

    public enum ScriptSelectionMode
    {
        Smart,
        Index,
        Id
    }

    /// <summary>Writes the script that selects the given objects.</summary>
    public class InsertSelectionScripter : Scripter
    {
        readonly ScriptSelectionMode mode;
        readonly IList<IEvaluation> objects;

        public InsertSelectionScripter(ScriptSelectionMode mode, IList<IEvaluation> objects)
        {
            this.mode = mode;
            this.objects = objects.ToArray();
        }

        internal override void Generate() { Script = GenerateSelection(false); }

        /// <summary>Smart: the objects by name; Index and Id: each object's path of child indices from its root.</summary>
        public string GenerateSelection(bool asVariable)
        {
            return "Selection.Create(" + string.Join(", ", objects.Select(o => mode == ScriptSelectionMode.Smart ? NameOf(o) : IndexPath(o))) + ")";
        }

        static string NameOf(IEvaluation item)
        {
            string name = ((item as Occurrence)?.Master ?? item as DocNode)?.Name ?? item.GetType().Name;
            return new string(name.Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray());
        }

        static string IndexPath(IEvaluation item)
        {
            if (item.Parent == null) return "GetRootPart()";
            var siblings = item.Parent.GetChildren<IEvaluation>().ToList();
            return IndexPath(item.Parent) + ".Children[" + siblings.IndexOf(item) + "]";
        }
    }

    /// <summary>Writes script for selections and parameter values.</summary>
    public class ScriptGeneratorManager
    {
        public InsertSelectionScripter GenerateSelection(IList<IEvaluation> objects, int apiVersion, bool useIds)
        {
            return new InsertSelectionScripter(ScriptSelectionMode.Smart, objects);
        }

        /// <summary>A value as script: lengths in millimetres, angles in degrees, text quoted.</summary>
        public string GenerateCodeForParameter(object parameter, ScriptValueType? type, int apiVersion)
        {
            switch (parameter)
            {
                case null: return "None";
                case string text: return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                case bool flag: return flag ? "True" : "False";
            }
            double value = Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
            switch (type)
            {
                case ScriptValueType.Length: return "MM(" + (value * 1000).ToString("R", CultureInfo.InvariantCulture) + ")";
                case ScriptValueType.Angle: return "DEG(" + (value * 180 / Math.PI).ToString("R", CultureInfo.InvariantCulture) + ")";
                default: return value.ToString("R", CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>Records scripts: the selection mode, the buffered script, the selection scripts.</summary>
    public class ScriptRecordManager
    {
        Scripter bufferScripter;

        public ScriptSelectionMode? SelectionMode { get; set; } = ScriptSelectionMode.Smart;

        public ScriptGeneratorManager GeneratorManger { get; } = new ScriptGeneratorManager();

        /// <summary>The script to record; an active feature track that records takes it as a block.</summary>
        public Scripter BufferScripter
        {
            get => bufferScripter;
            set
            {
                bufferScripter = value;
                var featureTrack = UserInterface.Session.Current.ScriptingContext.FeatureTrackEnvironment;
                if (value != null && featureTrack != null && featureTrack.RecordEnabled) featureTrack.FeatureTrackManager.Blocks.Add(value);
            }
        }

        public void GenerateScript(Scripter scripter) { scripter.Generate(); }

        public string GetSelectionObject() { return SelectionScript(ScriptSelectionMode.Smart); }

        public string GetSelectionIndex() { return SelectionScript(ScriptSelectionMode.Index); }

        public string GetSelectionId() { return SelectionScript(ScriptSelectionMode.Id); }

        static string SelectionScript(ScriptSelectionMode mode)
        {
            var selection = UserInterface.Session.Current.ActiveWindow?.Selection ?? new List<IEvaluation>();
            return new InsertSelectionScripter(mode, selection).GenerateSelection(false);
        }
    }

    /// <summary>Writes feature track blocks to a replay stream and reads them back.</summary>
    public class ScriptFileManager
    {
        const string Header = "OblaLio replay 1";

        public void SaveReplay(Stream stream, FeatureTrackManager manager, bool compress)
        {
            var writer = new BinaryWriter(stream);
            writer.Write(Header);
            writer.Write(manager.Blocks.Count);
            foreach (var block in manager.Blocks)
            {
                writer.Write(block.Name ?? "");
                writer.Write(block.Script ?? "");
                writer.Write((block as ManualScripter)?.FeatureTrackImage ?? "");
            }
            writer.Flush();
        }

        /// <summary>The blocks of a replay written by SaveReplay.</summary>
        public IList<Scripter> ReadReplay(byte[] replay)
        {
            using (var reader = new BinaryReader(new MemoryStream(replay)))
            {
                if (reader.ReadString() != Header) throw new InvalidDataException("Not a replay.");
                int count = reader.ReadInt32();
                var blocks = new List<Scripter>();
                for (int i = 0; i < count; i++)
                    blocks.Add(new ManualScripter { Name = reader.ReadString(), Script = reader.ReadString(), FeatureTrackImage = reader.ReadString() });
                return blocks;
            }
        }

        /// <summary>Loads the blocks into the feature track environment, in place of its blocks.</summary>
        public void LoadReplay(byte[] replay, Dictionary<string, IEvaluation> selectionSwap)
        {
            var blocks = ReadReplay(replay);
            var featureTrack = UserInterface.Session.Current.ScriptingContext.FeatureTrackEnvironment;
            if (featureTrack == null) return;
            featureTrack.FeatureTrackManager.Blocks.Clear();
            featureTrack.FeatureTrackManager.Blocks.AddRange(blocks);
        }
    }
}

namespace OblaLio
{
    /// <summary>The kinds of value that script is written for.</summary>
    public enum ScriptValueType
    {
        Number,
        Length,
        Angle,
        Text
    }
}

namespace OblaLio.SessionCore
{
    public partial interface IScriptingContextImplementation
    {
        ScriptEngine Engine { get; }

        ScriptRecordManager ScriptRecordManager { get; }

        ScriptFileManager ScriptFileManager { get; }

        UserInterface.ScriptGroupManager ScriptGroupManager { get; }

        /// <summary>The open feature track environment, or null.</summary>
        IFeatureTrackEnvironment FeatureTrackEnvironment { get; }

        IScriptEnvironmentBase GetEnvironment(Guid id);

        /// <summary>The open script environment (a new one when there is none); it becomes active.</summary>
        IScriptEnvironmentBase GetOrCreateScriptEnvironment(bool visible);

        /// <summary>The open feature track environment (a new one when there is none); it becomes active.</summary>
        IFeatureTrackEnvironment GetOrCreateFeatureTrackEnvironment(bool visible, bool multiMode);

        void Activate(IScriptEnvironmentBase environment);

        void CloseEnvironment(IScriptEnvironmentBase environment);
    }

    /// <summary>The scripting of a session: its environments, recording, replay files and engine.</summary>
    public class ScriptingContextImplementation : IScriptingContextImplementation
    {
        readonly List<IScriptEnvironmentBase> environments = new List<IScriptEnvironmentBase>();

        public ScriptEngine Engine { get; } = new ScriptEngine();

        public ScriptRecordManager ScriptRecordManager { get; } = new ScriptRecordManager();

        public ScriptFileManager ScriptFileManager { get; } = new ScriptFileManager();

        public UserInterface.ScriptGroupManager ScriptGroupManager { get; } = new UserInterface.ScriptGroupManager();

        public IScriptEnvironmentImplementation ActiveEnvironment { get; private set; }

        public IFeatureTrackEnvironment FeatureTrackEnvironment => environments.OfType<IFeatureTrackEnvironment>().LastOrDefault();

        public IScriptEnvironmentBase GetEnvironment(Guid id) { return environments.FirstOrDefault(e => e.Id == id); }

        public IScriptEnvironmentBase GetOrCreateScriptEnvironment(bool visible)
        {
            var environment = environments.LastOrDefault(e => !(e is IFeatureTrackEnvironment)) ?? Open(new IScriptEnvironmentBase(visible));
            Activate(environment);
            return environment;
        }

        public IFeatureTrackEnvironment GetOrCreateFeatureTrackEnvironment(bool visible, bool multiMode)
        {
            var environment = FeatureTrackEnvironment ?? (IFeatureTrackEnvironment)Open(new IFeatureTrackEnvironment(visible, multiMode));
            Activate(environment);
            return environment;
        }

        IScriptEnvironmentBase Open(IScriptEnvironmentBase environment)
        {
            environments.Add(environment);
            return environment;
        }

        public void Activate(IScriptEnvironmentBase environment) { ActiveEnvironment = environment; }

        public void CloseEnvironment(IScriptEnvironmentBase environment)
        {
            if (environment == null || !environments.Remove(environment)) return;
            if (ActiveEnvironment == environment) ActiveEnvironment = environments.LastOrDefault();
        }
    }
}

namespace OblaLio.Api.V242.Unsupported
{
    /// <summary>An environment in which the API records and runs script.</summary>
    public interface IScriptEnvironment : Extensibility.IKeepAliveWrapper
    {
    }

    public enum ScriptSelectionType
    {
        SmartVariable,
        Index,
        Id
    }

    public enum ScriptValueType
    {
        Number,
        Length,
        Angle,
        Text
    }

    internal static class ScriptValueTypeConverter
    {
        public static OblaLio.ScriptValueType GetInternal(ScriptValueType type)
        {
            return (OblaLio.ScriptValueType)Enum.Parse(typeof(OblaLio.ScriptValueType), type.ToString());
        }
    }

    internal static class ScriptSelectionTypeConverter
    {
        public static ScriptSelectionType ToExternal(this ScriptSelectionMode? mode)
        {
            switch (mode)
            {
                case ScriptSelectionMode.Index: return ScriptSelectionType.Index;
                case ScriptSelectionMode.Id: return ScriptSelectionType.Id;
                default: return ScriptSelectionType.SmartVariable;
            }
        }

        public static ScriptSelectionMode ToInternal(this ScriptSelectionType type)
        {
            switch (type)
            {
                case ScriptSelectionType.Index: return ScriptSelectionMode.Index;
                case ScriptSelectionType.Id: return ScriptSelectionMode.Id;
                default: return ScriptSelectionMode.Smart;
            }
        }
    }

    /// <summary>The static side of the API's script and feature track environments.</summary>
    internal class ScriptEnvironmentStatic : RemoteStatic
    {
        readonly EventSource<SubjectEventArgs<bool>> regenerateComplete = new EventSource<SubjectEventArgs<bool>>();
        readonly EventSource<SubjectEventArgs<EventArgs>> regenerateStarted = new EventSource<SubjectEventArgs<EventArgs>>();
        Func<string> deferredScript;

        static SessionCore.IScriptingContextImplementation Context => UserInterface.Session.Current.ScriptingContext;

        public IScriptEnvironment ActiveEnvironment
        {
            get
            {
                var active = Context.ActiveEnvironment as IScriptEnvironmentBase;
                return active is IFeatureTrackEnvironment ? FeatureTrackEnvironment.Wrap(active) : (IScriptEnvironment)ScriptEnvironment.Wrap(active);
            }
            set
            {
                Context.Activate(value is FeatureTrackEnvironment featureTrack
                    ? FeatureTrackEnvironment.Unwrap("value", featureTrack)
                    : ScriptEnvironment.Unwrap("value", value as ScriptEnvironment));
            }
        }

        public ScriptEnvironment GetOrCreateScript(bool visible) { return ScriptEnvironment.Wrap(Context.GetOrCreateScriptEnvironment(visible)); }

        public FeatureTrackEnvironment GetOrCreateFeatureTrack(bool visible, bool multiMode)
        {
            return FeatureTrackEnvironment.Wrap(Context.GetOrCreateFeatureTrackEnvironment(visible, multiMode));
        }

        /// <summary>The engine runs nothing on its own: no script is running between calls.</summary>
        public bool IsScriptRunning => false;

        public bool IsFeatureTrackingActive => Context.FeatureTrackEnvironment != null;

        public IList<object> Blocks => (Context.FeatureTrackEnvironment?.FeatureTrackManager.Blocks ?? new List<Scripter>()).Cast<object>().ToArray();

        /// <summary>No script parameters are published.</summary>
        public IList<object> Parameters => new object[0];

        public void SetDeferredMode(ICollection<string> allowedCommands, Func<string> scriptGenerator, bool fromAPI)
        {
            deferredScript = scriptGenerator;
            var featureTrack = Context.FeatureTrackEnvironment;
            if (featureTrack != null) featureTrack.DeferCommand = name =>
            {
                if (allowedCommands != null && !allowedCommands.Contains(name)) return false;
                AppendDeferredCommand(name);
                return true;
            };
        }

        /// <summary>Records the deferred command as a block: the generated script, or the command's name.</summary>
        public void AppendDeferredCommand(string name)
        {
            Context.ScriptRecordManager.BufferScripter = new ManualScripter { Name = name, Script = deferredScript?.Invoke() ?? name };
        }

        public bool RunBlocks(byte[] blocks) { return RunBlocks(blocks, null); }

        /// <summary>Hands each block's script to the engine, between the regenerate events.</summary>
        public bool RunBlocks(byte[] blocks, Dictionary<Moniker<IDocObject>, IDocObject> selectionSwap)
        {
            regenerateStarted.Raise(this, new SubjectEventArgs<EventArgs>(EventArgs.Empty));
            bool succeeded = Context.ScriptFileManager.ReadReplay(blocks).All(b => !Context.Engine.Run(b.Script).HasError);
            regenerateComplete.Raise(this, new SubjectEventArgs<bool>(succeeded));
            return succeeded;
        }

        public void Add_RegenerateComplete(EventHandlerShim<SubjectEventArgs<bool>> shim) { regenerateComplete.Add(shim); }
        public void Remove_RegenerateComplete(EventHandlerShim<SubjectEventArgs<bool>> shim) { regenerateComplete.Remove(shim); }
        public void Add_RegenerateStarted(EventHandlerShim<SubjectEventArgs<EventArgs>> shim) { regenerateStarted.Add(shim); }
        public void Remove_RegenerateStarted(EventHandlerShim<SubjectEventArgs<EventArgs>> shim) { regenerateStarted.Remove(shim); }
    }
}

namespace OblaLio.Api.V242
{
    using System.Runtime.Remoting.Lifetime;
    using OblaLio.Api.V242.Extensibility;

    public abstract partial class Base : IKeepAliveObject
    {
        public ILease LifetimeLease => null;
    }
}
