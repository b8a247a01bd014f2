/*
 * Exposes scripting environments to API callers through thin public wrappers. ScriptEnvironment
 * holds an InnerScriptEnvironment and forwards each instance member to it, while its static
 * members go through one lazily created ScriptEnvironmentStatic. InnerScriptEnvironment keeps only
 * the environment's Id and looks the live environment up in the current session's scripting
 * context on each access. It also reaches the session's record and file managers directly for
 * selection, code generation, record buffers and replay blocks. The nested Creator, registered as
 * an extension for IScriptEnvironmentBase, constructs the inner wrappers that Wrap casts from
 * CreateWrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Threading.Tasks;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Modeler;
using OblaLio.Api.V242.Unsupported;
using OblaLio.Commands;
using OblaLio.Geometry;
using OblaLio.Api.V242.Extensibility;
using OblaLio.Modeler;
using OblaLio.Scripting;
using OblaLio.UserInterface;
using OblaLio.Utility;
using OblaLio.Collections;

namespace OblaLio.Api.V242.Unsupported
{
    /// <summary>
    /// Manages RPL recording to bring API procedural scripting to the OblaLio UI.
    /// Direct recording enables macros constructed though the API to be replayed using
    /// the OblaLio undo and redo commands in the UI.
    /// </summary>
#pragma warning disable 618
    [Serializable]
    public class ScriptEnvironment : IEquatable<ScriptEnvironment>, IScriptEnvironment
    {
        /// <summary>
        /// The only instance state; equality, hashing and every instance member go through it.
        /// </summary>
        private readonly InnerScriptEnvironment innerWrapper;

        private ScriptEnvironment(InnerScriptEnvironment innerWrapper)
        {
            this.innerWrapper = innerWrapper;
        }

        private InnerScriptEnvironment InnerWrapper { get { return innerWrapper; } }

        /// <summary>
        /// Returns null when no inner wrapper can be made, so callers get null rather than an outer
        /// wrapper around nothing.
        /// </summary>
        internal static ScriptEnvironment Wrap(IScriptEnvironmentBase subject)
        {
            var innerWrapper = InnerScriptEnvironment.Wrap(subject);
            if (innerWrapper == null) return null;
            return new ScriptEnvironment(innerWrapper);
        }

        /// <summary>
        /// Wraps each element with the single-subject overload, keeping its order in the returned
        /// array.
        /// </summary>
        internal static ICollection<ScriptEnvironment> Wrap(ICollection<IScriptEnvironmentBase> subjects)
        {
            return subjects.ToArray(Wrap);
        }

        internal static IList<ScriptEnvironment> Wrap(IList<IScriptEnvironmentBase> subjects)
        {
            return subjects.ToArray(Wrap);
        }

        internal static IScriptEnvironmentBase Unwrap(string argName, ScriptEnvironment wrapper)
        {
            // A null wrapper unwraps to null instead of throwing.
            if (wrapper == null) return null;
            return InnerScriptEnvironment.Unwrap(argName, wrapper.InnerWrapper);
        }

        internal static ICollection<IScriptEnvironmentBase> Unwrap(string argName, ICollection<ScriptEnvironment> wrappers)
        {
            return wrappers.ToArray(wrapper => Unwrap(argName, wrapper));
        }

        internal static IList<IScriptEnvironmentBase> Unwrap(string argName, IList<ScriptEnvironment> wrappers)
        {
            return wrappers.ToArray(wrapper => Unwrap(argName, wrapper));
        }

        /// <summary>
        /// Compares two ScriptEnvironment objects for equality.
        /// </summary>
        public static bool operator ==(ScriptEnvironment a, ScriptEnvironment b)
        {
            if (ReferenceEquals(a, b)) return true;
            // Casting to object compares references directly, so the null checks do not re-enter
            // this operator.
            bool aIsNull = (object)a == null;
            bool bIsNull = (object)b == null;
            if (aIsNull && bIsNull) return true;
            if (aIsNull || bIsNull) return false;
            // Two distinct outer wrappers are equal when their inner wrappers compare equal.
            return a.InnerWrapper == b.InnerWrapper;
        }

        /// <summary>
        /// Compares two ScriptEnvironment objects for inequality.
        /// </summary>
        public static bool operator !=(ScriptEnvironment a, ScriptEnvironment b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Determines whether two ScriptEnvironment objects are equal.
        /// </summary>
        /// <param name="other">
        /// The object to compare with the current object. 
        /// </param>
        /// <returns>
        /// true if the object is equal to the current object; otherwise, false.
        /// </returns>
        public bool Equals(ScriptEnvironment other)
        {
            return this == other;
        }

        /// <summary>
        /// Determines whether two object instances are equal.
        /// </summary>
        /// <param name="other">
        /// The object to compare with the current object. 
        /// </param>
        /// <returns>
        /// true if the specified Object is equal to the current Object; otherwise, false.
        /// </returns>
        public override bool Equals(object other)
        {
            // The as cast yields null for any other type, and since this is non-null the operator
            // then returns false.
            return this == other as ScriptEnvironment;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current ScriptEnvironment.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashing delegates to the inner wrapper just as equality does, so both rest on the
            // same object.
            return InnerWrapper.GetHashCode();
        }

        /// <summary>
        /// Created on first access and then reused by every ScriptEnvironment instance and static
        /// member through the static field below.
        /// </summary>
        internal static ScriptEnvironmentStatic Static { get { return factory ?? (factory = SingleCall.Create<ScriptEnvironmentStatic>()); } }

        static ScriptEnvironmentStatic factory;

        #region IScriptEnvironment Members

        public static IScriptEnvironment ActiveEnvironment
        {
            get { return Static.ActiveEnvironment; }
            set { Static.ActiveEnvironment = value; }
        }

        /// <summary>
        /// Returns whatever the static factory produces; visible is passed through unchanged.
        /// </summary>
        public static ScriptEnvironment GetOrCreate(bool visible)
        {
            return Static.GetOrCreateScript(visible);
        }

        public static bool IsScriptRunning
        {
            get { return Static.IsScriptRunning; }
        }

        /// <summary>
        /// Explicit interface member that exposes the inner wrapper as the object to keep alive.
        /// </summary>
        IKeepAliveObject IKeepAliveWrapper.Subject
        {
            get { return InnerWrapper; }
        }

        /// <summary>
        /// Gets a lease object representing the state of the lease of current ScriptEnvironment.
        /// </summary>
        /// <returns>
        /// An ILease object representing the state of the lease of current ScriptEnvironment.
        /// </returns>
        public ILease LifetimeLease
        {
            get { return InnerWrapper.LifetimeLease; }
        }

        /// <summary>
        /// Paused/resumes recording.
        /// </summary>
        public bool RecordEnabled
        {
            get { return InnerWrapper.RecordEnabled; }
            set { InnerWrapper.RecordEnabled = value; }
        }

        /// <summary>
        /// Reads and writes the session's record manager selection mode rather than anything stored
        /// per environment.
        /// </summary>
        public ScriptSelectionType CurrentSelectionType
        {
            get { return InnerWrapper.CurrentSelectionType; }
            set { InnerWrapper.CurrentSelectionType = value; }
        }

        public int ApiVersion
        {
            get { return InnerWrapper.ApiVersion; }
            set { InnerWrapper.ApiVersion = value; }
        }

        public string GenerateSelection(ICollection<IDocObject> docObjects, ScriptSelectionType type)
        {
            return InnerWrapper.GenerateSelection(docObjects, type);
        }

        public string GenerateCodeForParameter(object parameter, ScriptValueType? type)
        {
            return InnerWrapper.GenerateCodeForParameter(parameter, type);
        }

        public void SetRecordBuffer(string script)
        {
            InnerWrapper.SetRecordBuffer(script);
        }

        public void SetRecordBuffer(string script, string featureTrackText, string featureTrackImage)
        {
            InnerWrapper.SetRecordBuffer(script, featureTrackText, featureTrackImage);
        }

        #endregion

        #region IScriptExecute Members


        public bool RunCommand(string script)
        {
            return InnerWrapper.RunCommand(script);
        }

        #endregion
    }

    /// <summary>
    /// Holds the environment Id and resolves the live environment through the session on every
    /// call, so it follows whatever the scripting context currently registers under that Id.
    /// </summary>
    internal class InnerScriptEnvironment : Base
    {
        internal InnerScriptEnvironment(IScriptEnvironmentBase subject) : base(subject) { _id = subject.Id; }
        private Guid _id;
        IScriptEnvironmentBase RawSubject
        {
            get
            {
                // Depends on Session.Current being set at the time of each access, not at
                // construction.
                return Session.Current.ScriptingContext.GetEnvironment(_id);
            }
        }
        IScriptEnvironmentBase Subject
        {
            get
            {
                // Unwrap returns RawSubject for a non-null wrapper, so every Subject access
                // repeats the session lookup.
                return Unwrap("this", this);
            } 
        }

        public static new InnerScriptEnvironment Wrap(IScriptEnvironmentBase subject)
        {
            // The cast expects CreateWrapper to return an InnerScriptEnvironment, which the nested
            // Creator constructs.
            return (InnerScriptEnvironment) CreateWrapper(subject);
        }

        internal static ICollection<InnerScriptEnvironment> Wrap(ICollection<IScriptEnvironmentBase> subjects)
        {
            return subjects.ToArray(Wrap);
        }

        internal static IList<InnerScriptEnvironment> Wrap(IList<IScriptEnvironmentBase> subjects)
        {
            return subjects.ToArray(Wrap);
        }

        public static new IScriptEnvironmentBase Unwrap(string argName, InnerScriptEnvironment wrapper)
        {
            if (wrapper == null) return null;
            return wrapper.RawSubject;
        }

        public static ICollection<IScriptEnvironmentBase> Unwrap(string argName, ICollection<InnerScriptEnvironment> wrappers)
        {
            return wrappers.ToArray(wrapper => Unwrap(argName, wrapper));
        }

        public static IList<IScriptEnvironmentBase> Unwrap(string argName, IList<InnerScriptEnvironment> wrappers)
        {
            return wrappers.ToArray(wrapper => Unwrap(argName, wrapper));
        }

        #region IScriptEnvironment Members
       
        public int ApiVersion
        {
            get { return Subject.ApiVersion; }
            // Writing goes through SetApi on the subject rather than through a property setter.
            set { Subject.SetApi(value); }
        }

        public ScriptSelectionType CurrentSelectionType
        {
            get
            {
                // Any missing link in the session chain yields SmartVariable as the default
                // instead of throwing.
                if (Session.Current == null ||
                    Session.Current.ScriptingContext == null ||
                    Session.Current.ScriptingContext.ScriptRecordManager == null ||
                    Session.Current.ScriptingContext.ScriptRecordManager.SelectionMode == null)
                    return ScriptSelectionType.SmartVariable;
                return Session.Current.ScriptingContext.ScriptRecordManager.SelectionMode.ToExternal();
            }
            set
            {
                // Unlike the getter, this assumes the session, scripting context and record
                // manager all exist.
                Session.Current.ScriptingContext.ScriptRecordManager.SelectionMode = value.ToInternal();
            }
        }
        public bool RecordEnabled
        {
            get { return Subject.RecordEnabled; }
            set { Subject.RecordEnabled = value; }
        }
        #endregion

        public string GenerateSelection(ICollection<IDocObject> docObjects, ScriptSelectionType type)
        {
            // Converts the API objects to their internal counterparts once, for whichever branch
            // runs.
            var internalDocs = DocObjectGeneral.Unwrap("objects", docObjects).ToList();
            switch (type)
            {
                case ScriptSelectionType.SmartVariable:
                    // SmartVariable asks the generator manager for a selection built against the
                    // subject's API version and turns that into script text.
                    return Session.Current.ScriptingContext.ScriptRecordManager.GeneratorManger.GenerateSelection(internalDocs, Subject.ApiVersion, false)
                        .GenerateSelection(false);
                case ScriptSelectionType.Index:
                    // Index and Id build an InsertSelectionScripter, let the record manager
                    // generate its script, then read the text back from the scripter.
                    var index = new InsertSelectionScripter(ScriptSelectionMode.Index, internalDocs);
                    Session.Current.ScriptingContext.ScriptRecordManager.GenerateScript(index);
                    return index.Script;
                case ScriptSelectionType.Id:
                    var id = new InsertSelectionScripter(ScriptSelectionMode.Id, internalDocs);
                    Session.Current.ScriptingContext.ScriptRecordManager.GenerateScript(id);
                    return id.Script;
                default:
                    // Any enum value outside the three handled ones raises
                    // ArgumentOutOfRangeException naming type.
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }

        /// <summary>
        /// Generates the current selection
        /// </summary>
        public string GenerateSelectionFromActiveSelection(ScriptSelectionType type)
        {
            // Same three modes as GenerateSelection, but taken from the record manager's active
            // selection instead of given objects.
            switch (type)
            {
                case ScriptSelectionType.SmartVariable:
                    return Session.Current.ScriptingContext.ScriptRecordManager.GetSelectionObject();
                case ScriptSelectionType.Index:
                    return Session.Current.ScriptingContext.ScriptRecordManager.GetSelectionIndex();
                case ScriptSelectionType.Id:
                    return Session.Current.ScriptingContext.ScriptRecordManager.GetSelectionId();
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }

        public string GenerateCodeForParameter(object parameter, ScriptValueType? type)
        {
            var generatorManager = Session.Current.ScriptingContext.ScriptRecordManager.GeneratorManger;

            // A null type stays null; otherwise the public enum value is mapped to the internal
            // ScriptValueType.
            var internalType = type.HasValue ? ScriptValueTypeConverter.GetInternal(type.Value) : (OblaLio.ScriptValueType?)null;
            // ApiVersion here reads the subject's version, so generated code matches the
            // environment's API level.
            return generatorManager.GenerateCodeForParameter(parameter, internalType, ApiVersion);
        }

        public void SetRecordBuffer(string script)
        {
            var manualScripter = new ManualScripter() { Script = script };
            // Replaces the record manager's buffered scripter; this overload sets only the script
            // text.
            Session.Current.ScriptingContext.ScriptRecordManager.BufferScripter = manualScripter;
        }

        public void SetRecordBuffer(string script, string featureTrackText, string featureTrackImage)
        {
            var manualScripter = new ManualScripter() { Script = script };
            manualScripter.FeatureTrackImage = featureTrackImage;
            manualScripter.Name = featureTrackText;
            // Name carries featureTrackText, and OverwriteName is set with it, which the
            // one-argument overload leaves untouched.
            manualScripter.OverwriteName = true;
            Session.Current.ScriptingContext.ScriptRecordManager.BufferScripter = manualScripter;
        }

        public void LoadBlocks(byte[] blocks)
        {
            // Passes null for the substitution map, the only difference from the overload below.
            Session.Current.ScriptingContext.ScriptFileManager.LoadReplay(blocks, null);
        }

        public void LoadBlocks(byte[] blocks, Dictionary<Moniker<IDocObject>, IDocObject> selectionSwap)
        {
            Dictionary<string, IEvaluation> dictionary = new Dictionary<string, IEvaluation>();
            // A null selectionSwap makes this foreach throw NullReferenceException.
            foreach (KeyValuePair<Moniker<IDocObject>, IDocObject> item in selectionSwap)
            {
                // Keys become the string form of the unwrapped moniker; if two monikers give the
                // same string, the later entry overwrites the earlier one.
                dictionary[Moniker<IDocObject>.Unwrap("moniker", item.Key).ToString()] = DocObjectGeneral.Unwrap("value", item.Value);
            }
            Session.Current.ScriptingContext.ScriptFileManager.LoadReplay(blocks, dictionary);
        }


        public bool RunCommand(string script)
        {
            // The result is the command result's HasError flag, so true means an error, and a null
            // result also yields true.
            return Subject.RunCommand(script)?.HasError ?? true;
        }

        #region IScriptExport
        public void Close()
        {
            // Closes the environment the scripting context currently exposes as its feature track,
            // without consulting this wrapper's Id.
            Session.Current.ScriptingContext.CloseEnvironment(Session.Current.ScriptingContext.FeatureTrackEnvironment);
        }

        public byte[] SaveBlocks(bool close)
        {
            var ft = Subject as IFeatureTrackEnvironment;
            // A subject that is not a feature-track environment has no blocks to save, so the
            // result is null.
            if (ft == null) return null;
            var manager = ft.FeatureTrackManager;
            using (var stream = new System.IO.MemoryStream())
            {
                // Writes the feature track manager's replay into the in-memory stream.
                Session.Current.ScriptingContext.ScriptFileManager.SaveReplay(stream, manager, false);
                // Closing happens only after the replay is written, so the returned bytes are
                // complete either way.
                if (close)
                    Session.Current.ScriptingContext.CloseEnvironment(Session.Current.ScriptingContext.FeatureTrackEnvironment);
                return stream.ToArray();
            }
        }
        #endregion

        /// <summary>
        /// Registers this creator for IScriptEnvironmentBase subjects.
        /// </summary>
        [Extension(typeof(IScriptEnvironmentBase))]
        internal class Creator : WrapperCreator<object, Base>
        {
            public override Base CreateWrapper(object subject)
            {
                // The cast throws InvalidCastException for any subject that is not an
                // IScriptEnvironmentBase.
                return new InnerScriptEnvironment((IScriptEnvironmentBase)subject);
            }
        }
    }
#pragma warning restore 618
}
