// Stand-in for the CAD application (OblaLio): the application around the session (user settings as
// named values, incubator options, status messages, UI commands, translator options, script groups)
// and the API's side of them (import options, event forwarding, the enums of the Unsupported API).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using OblaLio.UserInterface;

namespace OblaLio
{
    /// <summary>A group of settings: its members are named values of the user settings, "Group.Member".</summary>
    public abstract class SettingsGroup
    {
        readonly UserSettings store;
        readonly string prefix;

        internal SettingsGroup(UserSettings store, string prefix)
        {
            this.store = store ?? (UserSettings)this;
            this.prefix = prefix;
        }

        protected T Get<T>(T defaultValue = default(T), [CallerMemberName] string name = null) { return store.GetValue(prefix + name, defaultValue); }

        protected void Set<T>(T value, [CallerMemberName] string name = null) { store.SetValue(prefix + name, value); }
    }

    public class SettingChangedEventArgs : EventArgs
    {
        public SettingChangedEventArgs(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>The user's settings: named values; a change of a value raises SettingChanged with its name.</summary>
    public class UserSettings : SettingsGroup
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public UserSettings() : base(null, "")
        {
            FileSettings = new FileSettings(this, "FileSettings.");
        }

        public static UserSettings Default { get; } = new UserSettings();

        public event EventHandler<SettingChangedEventArgs> SettingChanged;

        public T GetValue<T>(string name, T defaultValue) { return values.TryGetValue(name, out var value) ? (T)value : defaultValue; }

        public void SetValue<T>(string name, T value)
        {
            if (values.TryGetValue(name, out var old) && Equals(old, value)) return;
            values[name] = value;
            SettingChanged?.Invoke(this, new SettingChangedEventArgs(name));
        }

        public FileSettings FileSettings { get; }

        public bool SettingsReset { get => Get<bool>(); set => Set(value); }

        public bool NotSetPullToolOn3DMode { get => Get<bool>(); set => Set(value); }

        public bool ImportCreatesExternalAssembly { get => Get<bool>(); set => Set(value); }

        public bool FastImport { get => Get<bool>(); set => Set(value); }
    }

    public class FileSettings : SettingsGroup
    {
        internal FileSettings(UserSettings store, string prefix) : base(store, prefix)
        {
            LightWeight = new LightWeightFileSettings(store, prefix + "LightWeight.");
            FeatherWeight = new FeatherWeightFileSettings(store, prefix + "FeatherWeight.");
            ImportProcessing = new ImportProcessingFileSettings(store, prefix + "ImportProcessing.");
            // The component settings' one value, the hidden import, is named as an import processing setting.
            ComponentSettings = new ComponentFileSettings(store, prefix + "ImportProcessing.");
            Catia = new CatiaFileSettings(store, prefix + "Catia.");
        }

        public LightWeightFileSettings LightWeight { get; }

        public FeatherWeightFileSettings FeatherWeight { get; }

        public ImportProcessingFileSettings ImportProcessing { get; }

        public ComponentFileSettings ComponentSettings { get; }

        public CatiaFileSettings Catia { get; }
    }

    public class LightWeightFileSettings : SettingsGroup
    {
        internal LightWeightFileSettings(UserSettings store, string prefix) : base(store, prefix)
        {
        }

        public bool ImportLightWeightAssemblies { get => Get<bool>(); set => Set(value); }

        public bool ImportSaveHeavyLoadLight { get => Get<bool>(); set => Set(value); }

        public bool ImportLightWeightAssembliesAndGeometry { get => Get<bool>(); set => Set(value); }
    }

    public class FeatherWeightFileSettings : SettingsGroup
    {
        internal FeatherWeightFileSettings(UserSettings store, string prefix) : base(store, prefix)
        {
        }

        public bool ImportFeatherWeight { get => Get<bool>(); set => Set(value); }
    }

    public class ImportProcessingFileSettings : SettingsGroup
    {
        internal ImportProcessingFileSettings(UserSettings store, string prefix) : base(store, prefix)
        {
        }

        public bool CleanAndSimplifyGeometry { get => Get<bool>(); set => Set(value); }

        /// <summary>Changes under both names that the API listens for.</summary>
        public bool ImproveImportedBodies { get => Get(true); set { Set(value); Set(value, "ImproveImportedData"); } }

        public bool StitchNearbySurfacesTogether { get => Get<bool>(); set => Set(value); }

        public double StitchTolerance { get => Get(Geometry.Accuracy.LengthAccuracy); set => Set(value); }

        public bool ImportFreeCurves { get => Get<bool>(); set => Set(value); }

        public bool ImportPoints { get => Get<bool>(); set => Set(value); }

        public bool ImportObjectNames { get => Get<bool>(); set => Set(value); }

        public bool ImportPlanes { get => Get<bool>(); set => Set(value); }

        public bool ImportAxes { get => Get<bool>(); set => Set(value); }

        public bool ImportCoordinateSystems { get => Get<bool>(); set => Set(value); }

        public int BodyHealingLevel { get => Get<int>(name: "BodyHealing"); set => Set(value, "BodyHealing"); }
    }

    public class ComponentFileSettings : SettingsGroup
    {
        internal ComponentFileSettings(UserSettings store, string prefix) : base(store, prefix)
        {
        }

        public bool AllowHiddenImport { get => Get<bool>(name: "ImportHiddenComponentsAndGeometry"); set => Set(value, "ImportHiddenComponentsAndGeometry"); }
    }

    public class CatiaFileSettings : SettingsGroup
    {
        internal CatiaFileSettings(UserSettings store, string prefix) : base(store, prefix)
        {
        }

        public bool MapCATIAGeometricSetsToOblaLioGroups { get => Get<bool>(); set => Set(value); }

        public bool ImportTrimControlPointsOutsideFaceBoundaries { get => Get<bool>(); set => Set(value); }
    }

    /// <summary>Named options of features in incubation, each on or off.</summary>
    public partial class IncubatorOptions
    {
        readonly Dictionary<string, bool> options = new Dictionary<string, bool>();

        public static IncubatorOptions Default { get; } = new IncubatorOptions();

        public static bool Checked(string name) { return Default.options.TryGetValue(name, out var value) && value; }

        public static bool HasOption(string name) { return Default.options.ContainsKey(name); }

        public void SetOption(string name, bool value) { options[name] = value; }
    }

    public enum ModelerImplementation { Parasolid, Acis }

    public static class ModelerEnvironment
    {
        public static ModelerImplementation Current { get; set; } = ModelerImplementation.Parasolid;
    }

    public enum RuntimeEnvironment { Internal, DesignXmlTranslator }

    public static class RuntimeHelper
    {
        public static RuntimeEnvironment Current { get; set; } = RuntimeEnvironment.Internal;
    }

    public class UndoManagerBase
    {
        public static UndoManagerBase Instance { get; } = new UndoManagerBase();

        /// <summary>True while an undo or redo runs; the stand-in runs none.</summary>
        public bool IsRolling => false;
    }

    public static class Sounds
    {
        public static bool SoundEnabled { get; set; } = true;
    }

    public enum FileTypes { Acis, Catia, Iges, Step, Stl, Obj }

    public enum StatusInformationType { Information, Warning, Error }

    /// <summary>A message of the application's status bar.</summary>
    public class StatusInformationItem
    {
        public StatusInformationItem(string message, StatusInformationType type)
        {
            Message = message;
            Type = type;
        }

        public string Message { get; }

        public StatusInformationType Type { get; }
    }

    /// <summary>A command's end, as the session reports it.</summary>
    public class CommandCommittedEventArgs : EventArgs
    {
        public CommandCommittedEventArgs(string name, bool succeeded)
        {
            Name = name;
            CommandTypeName = name;
            Succeeded = succeeded;
            UndoStepAdded = succeeded;
        }

        public string Name { get; }

        public string CommandTypeName { get; }

        public bool Succeeded { get; }

        public bool UndoStepAdded { get; }
    }
}

namespace OblaLio.Modeler
{
    public partial class ModelerKernel
    {
        /// <summary>Asks a running modeler operation to stop; the stand-in runs none in the background.</summary>
        public void SignalAbort() { }
    }
}

namespace OblaLio.Translator
{
    /// <summary>How files of each type are imported.</summary>
    public class TranslatorOptions
    {
        readonly Dictionary<FileTypes, ImportType> importTypes = new Dictionary<FileTypes, ImportType>();

        public enum ImportType { Native, Translator }

        public static TranslatorOptions Instance { get; } = new TranslatorOptions();

        public void SetImportTypeForFileType(FileTypes fileType, ImportType importType) { importTypes[fileType] = importType; }
    }
}

namespace OblaLio.UICommands
{
    /// <summary>Runs the application's UI commands by name.</summary>
    public class UICommandManager
    {
        public static UICommandManager Instance { get; } = new UICommandManager();

        public bool DebugSuspendIdleProcessing { get; set; }

        /// <summary>"New" creates a document; another name runs the command registered with it.</summary>
        public void ExecuteUICommand(string name)
        {
            if (name == "New") Api.V242.Document.Create();
            else Api.V242.Command.GetCommand(name)?.Execute();
        }
    }
}

namespace OblaLio.UserInterface
{
    /// <summary>The application's main window, as the session's model sees it.</summary>
    public class ApplicationInstance
    {
        readonly List<StatusInformationItem> status = new List<StatusInformationItem>();

        public ICollection<StatusInformationItem> StatusInformation => status.ToArray();

        public void ReportStatus(string message, StatusInformationType type) { status.Add(new StatusInformationItem(message, type)); }

        public void ClearStatus() { status.Clear(); }

        public string OverrideOpenFilterString { get; set; }

        public int OverrideOpenFilterIndex { get; set; }
    }

    public static class ApplicationManager
    {
        public static ApplicationInstance Application { get; } = new ApplicationInstance();
    }

    public interface IScriptGroup
    {
        string Name { get; }

        string Script { get; }
    }

    /// <summary>A named parameter of published scripts.</summary>
    public interface INamedScriptParameter
    {
        /// <summary>Sets the value that the next run uses; returns the groups whose scripts use it.</summary>
        ICollection<IScriptGroup> SetPendingValue(double value);
    }

    /// <summary>The published script groups of the session.</summary>
    public class ScriptGroupManager
    {
        readonly List<IScriptGroup> groups = new List<IScriptGroup>();

        public ICollection<IScriptGroup> GetScriptGroups() { return groups.ToArray(); }

        /// <summary>Hands each group's script to the engine; true when none fails.</summary>
        public bool RunPublishedScriptsMainThread(IEnumerable<IScriptGroup> scriptGroups)
        {
            return scriptGroups.ToList().All(g => !Session.Current.ScriptingContext.Engine.Run(g.Script).HasError);
        }
    }

    public partial class Session
    {
        public static bool ShowDebugOptions { get; set; }

        public event EventHandler<CommandCommittedEventArgs> CommandCompleted;

        /// <summary>Runs a command's action; CommandCompleted reports its end.</summary>
        public void ExecuteCommand(string name, Task action)
        {
            bool succeeded = false;
            try
            {
                action();
                succeeded = true;
            }
            finally
            {
                CommandCompleted?.Invoke(this, new CommandCommittedEventArgs(name, succeeded));
            }
        }

        /// <summary>Stops the running command; the stand-in runs none in the background.</summary>
        public void Interrupt() { }
    }
}

namespace OblaLio.Collections
{
    public static partial class CollectionHelper
    {
        public static void AddRange<T>(ICollection<T> items, IEnumerable<T> added)
        {
            foreach (var item in added) items.Add(item);
        }
    }
}

namespace OblaLio.Api.V242
{
    internal static class Api
    {
        /// <summary>The stand-in runs the API in the application's own domain.</summary>
        public static bool IsMainDomain => true;
    }

    internal static class WriteBlockStatic
    {
        /// <summary>The stand-in runs each call on its own: no write block is ever open.</summary>
        public static bool BlockIsActive => false;
    }

    /// <summary>A group of objects that scripts may drive.</summary>
    public interface IGroup
    {
    }

    public partial class Group : IGroup
    {
        /// <summary>What the group stands for in the application (a script parameter, ...), or null.</summary>
        internal object Subject { get; set; }

        internal static object Unwrap(string argName, Group wrapper) { return wrapper?.Subject; }
    }

    /// <summary>Options that are read from the user settings and written back to them.</summary>
    internal interface IOptions
    {
        IOptions Capture(UserSettings settings);

        void Apply(UserSettings settings);
    }

    internal static class OptionsHelper
    {
        /// <summary>Sets each property with a DefaultValue attribute to its default.</summary>
        public static void SetDefaults(object options)
        {
            foreach (var property in options.GetType().GetProperties().Where(p => p.CanWrite))
                foreach (DefaultValueAttribute attribute in property.GetCustomAttributes(typeof(DefaultValueAttribute), true))
                    property.SetValue(options, property.PropertyType.IsEnum ? attribute.Value : Convert.ChangeType(attribute.Value, property.PropertyType));
        }
    }

    /// <summary>The static side of the API's options: their change events, by setting name.</summary>
    internal class OptionsStatic : RemoteStatic
    {
        static OptionsStatic instance;
        readonly Dictionary<string, EventSource<EventArgs>> settingChanged = new Dictionary<string, EventSource<EventArgs>>();

        OptionsStatic()
        {
            UserSettings.Default.SettingChanged += (sender, e) =>
            {
                if (settingChanged.TryGetValue(e.Name, out var source)) source.Raise(null, EventArgs.Empty);
            };
        }

        public static OptionsStatic Instance => instance ?? (instance = SingleCall.Create<OptionsStatic>());

        /// <summary>Adds a handler of the settings named (several names are separated by '|').</summary>
        public void Add_SettingChanged(string names, EventHandlerShim<EventArgs> shim)
        {
            foreach (string name in names.Split('|'))
            {
                if (!settingChanged.TryGetValue(name, out var source)) settingChanged[name] = source = new EventSource<EventArgs>();
                source.Add(shim);
            }
        }

        public void Remove_SettingChanged(string names, EventHandlerShim<EventArgs> shim)
        {
            foreach (string name in names.Split('|'))
                if (settingChanged.TryGetValue(name, out var source)) source.Remove(shim);
        }
    }

    /// <summary>The static side of the API's application.</summary>
    internal class ApplicationStatic : RemoteStatic
    {
        static ApplicationStatic instance;

        public static ApplicationStatic Instance => instance ?? (instance = SingleCall.Create<ApplicationStatic>());

        public ImportOptions CreateImportOptions() { return new ImportOptions(UserSettings.Default); }
    }

    public enum ImportCompleteness
    {
        Everything,
        StructureAndRendering,
        StructureAndRenderingWithBackup,
        Structure
    }

    /// <summary>ACIS import options (no settings of their own in the stand-in).</summary>
    public class AcisImportOptions
    {
        internal AcisImportOptions() { }

        internal AcisImportOptions(UserSettings settings) { }

        internal void Apply(UserSettings settings) { }
    }

    /// <summary>CATIA import options (no settings of their own in the stand-in).</summary>
    public class CatiaImportOptions
    {
        internal CatiaImportOptions() { }

        internal CatiaImportOptions(UserSettings settings) { }

        internal void Apply(UserSettings settings) { }
    }

    /// <summary>STL import options (no settings of their own in the stand-in).</summary>
    public class StlImportOptions
    {
        internal StlImportOptions() { }

        internal StlImportOptions(UserSettings settings) { }

        internal void Apply(UserSettings settings) { }
    }

    /// <summary>OBJ import options (no settings of their own in the stand-in).</summary>
    public class ObjImportOptions
    {
        internal ObjImportOptions() { }

        internal ObjImportOptions(UserSettings settings) { }

        internal void Apply(UserSettings settings) { }
    }

    /// <summary>Workbench import options (no settings of their own in the stand-in).</summary>
    public class WorkbenchImportOptions
    {
        internal WorkbenchImportOptions() { }

        internal WorkbenchImportOptions(UserSettings settings) { }

        internal void Apply(UserSettings settings) { }
    }

    /// <summary>An event's sender and arguments, to forward to the API's handlers.</summary>
    public abstract class EventHandlerArgs
    {
        internal abstract void Send(object shim);
    }

    public class EventHandlerArgs<TEventArgs> : EventHandlerArgs where TEventArgs : EventArgs
    {
        public EventHandlerArgs(object sender, TEventArgs args)
        {
            Sender = sender;
            Args = args;
        }

        public object Sender { get; }

        public TEventArgs Args { get; }

        internal override void Send(object shim) { (shim as EventHandlerShim<TEventArgs>)?.Invoke(Sender, Args); }
    }

    /// <summary>Forwards an event of the application to the API's handlers; it listens while it has handlers.</summary>
    public abstract class EventForwarder<TSender, TArgs> where TArgs : EventHandlerArgs
    {
        readonly List<object> shims = new List<object>();

        protected abstract void AddHandler();

        protected abstract void RemoveHandler();

        public void AddShim<TEventArgs>(EventHandlerShim<TEventArgs> shim) where TEventArgs : EventArgs
        {
            lock (shims)
            {
                if (shims.Count == 0) AddHandler();
                shims.Add(shim);
            }
        }

        public void RemoveShim<TEventArgs>(EventHandlerShim<TEventArgs> shim) where TEventArgs : EventArgs
        {
            lock (shims)
            {
                if (shims.Remove(shim) && shims.Count == 0) RemoveHandler();
            }
        }

        protected void ForwardEvent(TArgs args)
        {
            object[] current;
            lock (shims) current = shims.ToArray();
            foreach (var shim in current) args.Send(shim);
        }
    }
}

namespace OblaLio.Api.V242.Unsupported
{
    public enum ModelerType { Parasolid, Acis }

    public enum HostApplication { OblaLio, Discovery }

    public enum StatusMessageType { Information, Warning, Error }

    /// <summary>A message of the application's status bar.</summary>
    public class StatusItem
    {
        public StatusItem(string message, StatusMessageType type)
        {
            Message = message;
            Type = type;
        }

        public string Message { get; }

        public StatusMessageType Type { get; }
    }

    public enum FileType { Acis, Catia, Iges, Step, Stl, Obj }

    public enum ImportType { Native, Translator }

    internal static class ApplicationConverters
    {
        public static StatusMessageType GetExternalType(this StatusInformationType type) { return (StatusMessageType)Enum.Parse(typeof(StatusMessageType), type.ToString()); }

        public static FileTypes ToInternal(this FileType type) { return (FileTypes)Enum.Parse(typeof(FileTypes), type.ToString()); }

        public static Translator.TranslatorOptions.ImportType ToInternal(this ImportType type)
        {
            return (Translator.TranslatorOptions.ImportType)Enum.Parse(typeof(Translator.TranslatorOptions.ImportType), type.ToString());
        }
    }
}
