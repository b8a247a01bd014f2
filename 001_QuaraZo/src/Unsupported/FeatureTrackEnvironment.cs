using System;
using System.Collections.Generic;
using System.Linq;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Modeler;
using OblaLio.Collections;
using OblaLio.Commands;
using OblaLio.Geometry;
using OblaLio.Api.V242.Extensibility;
using OblaLio.Modeler;
using OblaLio.Scripting;
using OblaLio.UserInterface;
using OblaLio.Utility;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting;

namespace OblaLio.Api.V242.Unsupported
{
    /// <summary>
    /// Manages RPL recording to bring API procedural scripting to the OblaLio UI.
    /// Direct recording enables macros constructed though the API to be replayed using
    /// the OblaLio undo and redo commands in the UI.
    /// </summary>
#pragma warning disable 618
    [Serializable]
    public class FeatureTrackEnvironment : IEquatable<FeatureTrackEnvironment>, IScriptEnvironment
    {
        /// <summary>
        /// All instance state lives in this inner wrapper; equality, hashing and most members
        /// delegate to it.
        /// </summary>
        private readonly InnerScriptEnvironment innerWrapper;

        private FeatureTrackEnvironment(InnerScriptEnvironment innerWrapper)
        {
            this.innerWrapper = innerWrapper;
        }

        private InnerScriptEnvironment InnerWrapper { get { return innerWrapper; } }

        /// <summary>
        /// A subject the inner wrapper cannot wrap yields null instead of an object with a null
        /// inner wrapper.
        /// </summary>
        internal static FeatureTrackEnvironment Wrap(IScriptEnvironmentBase subject)
        {
            var innerWrapper = InnerScriptEnvironment.Wrap(subject);
            if (innerWrapper == null) return null;
            return new FeatureTrackEnvironment(innerWrapper);
        }
        internal static ICollection<FeatureTrackEnvironment> Wrap(ICollection<IScriptEnvironmentBase> subjects)
        {
            // Each element goes through Wrap, so unwrappable elements become null entries and the
            // count is unchanged.
            return subjects.ToArray(Wrap);
        }
        internal static IList<FeatureTrackEnvironment> Wrap(IList<IScriptEnvironmentBase> subjects)
        {
            return subjects.ToArray(Wrap);
        }

        internal static IScriptEnvironmentBase Unwrap(string argName, FeatureTrackEnvironment wrapper)
        {
            // A null wrapper maps to null without throwing, so optional arguments can pass
            // through.
            if (wrapper == null) return null;
            return InnerScriptEnvironment.Unwrap(argName, wrapper.InnerWrapper);
        }

        internal static ICollection<IScriptEnvironmentBase> Unwrap(string argName, ICollection<FeatureTrackEnvironment> wrappers)
        {
            return wrappers.ToArray(wrapper => Unwrap(argName, wrapper));
        }

        internal static IList<IScriptEnvironmentBase> Unwrap(string argName, IList<FeatureTrackEnvironment> wrappers)
        {
            return wrappers.ToArray(wrapper => Unwrap(argName, wrapper));
        }

        /// <summary>
        /// Compares two FeatureTrackEnvironment objects for equality.
        /// </summary>
        public static bool operator ==(FeatureTrackEnvironment a, FeatureTrackEnvironment b)
        {
            // The object casts below avoid calling this operator recursively. Past the null
            // checks, two instances are equal when their inner wrappers compare equal.
            if (ReferenceEquals(a, b)) return true;
            bool aIsNull = (object)a == null;
            bool bIsNull = (object)b == null;
            if (aIsNull && bIsNull) return true;
            if (aIsNull || bIsNull) return false;
            return a.InnerWrapper == b.InnerWrapper;
        }

        /// <summary>
        /// Compares two FeatureTrackEnvironment objects for inequality.
        /// </summary>
        public static bool operator !=(FeatureTrackEnvironment a, FeatureTrackEnvironment b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Determines whether two FeatureTrackEnvironment objects are equal.
        /// </summary>
        /// <param name="other">
        /// The object to compare with the current object. 
        /// </param>
        /// <returns>
        /// true if the object is equal to the current object; otherwise, false.
        /// </returns>
        public bool Equals(FeatureTrackEnvironment other)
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
            // Any object that is not a FeatureTrackEnvironment becomes null and so compares
            // unequal, since this is never null.
            return this == other as FeatureTrackEnvironment;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current FeatureTrackEnvironment.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes on the inner wrapper, the same value that == compares.
            return InnerWrapper.GetHashCode();
        }

        /// <summary>
        /// One shared static helper serves all instances; it is created on first use.
        /// </summary>
        static ScriptEnvironmentStatic Static { get { return factory ?? (factory = SingleCall.Create<ScriptEnvironmentStatic>()); } }

        static ScriptEnvironmentStatic factory;

        public static event EventHandler<SubjectEventArgs<bool>> RegenerateComplete
        {
            // A new shim wraps the handler on every add and every remove call.
            add { Static.Add_RegenerateComplete(new EventHandlerShim<SubjectEventArgs<bool>>(value)); }
            remove { Static.Remove_RegenerateComplete(new EventHandlerShim<SubjectEventArgs<bool>>(value)); }
        }

        public static event EventHandler<SubjectEventArgs<EventArgs>> RegenerateStarted
        {
            add { Static.Add_RegenerateStarted(new EventHandlerShim<SubjectEventArgs<EventArgs>>(value)); }
            remove { Static.Remove_RegenerateStarted(new EventHandlerShim<SubjectEventArgs<EventArgs>>(value)); }
        }

        #region IScriptEnvironment Members

        public static IScriptEnvironment ActiveEnvironment
        {
            // Returns null when the active environment is some other IScriptEnvironment. The
            // setter passes any value through unchanged.
            get { return Static.ActiveEnvironment as FeatureTrackEnvironment; }
            set { Static.ActiveEnvironment = value; }
        }

        public static FeatureTrackEnvironment GetOrCreate(bool visible, bool multiMode = false)
        {
            return Static.GetOrCreateFeatureTrack(visible, multiMode);
        }
        public static bool IsFeatureTrackingActive
        {
            get { return Static.IsFeatureTrackingActive; }
        }

        public static FeatureTrackEnvironment Create(bool visible, bool multiMode = false)
        {
            // Unlike GetOrCreate, this first closes the active environment when it is a
            // FeatureTrackEnvironment, then asks for a feature track.
            if (ActiveEnvironment is FeatureTrackEnvironment prevEnvironment) prevEnvironment.Close();
            return Static.GetOrCreateFeatureTrack(visible, multiMode);
        }
        /// <summary>
        /// The keep-alive subject is the inner wrapper, not this outer object.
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
        /// Forces all future command executions to be deferred.
        /// </summary>
        /// <param name="allowedCommands">If specified, only the listed commands will be
        /// deferred. All other commands take normal effect. May be null.</param>
        /// <param name="scriptGenerator">Specifies how to replay the deferred command.
        /// If null, the script is replayed using the command's Name property.</param>
        /// <param name="fromAPI">Specifies whether the command is from API globally
        /// registered or specific to this type of FeatureTrackEnvironment.</param>
        public void SetDeferredMode(ICollection<string> allowedCommands,
            Func<string> scriptGenerator, bool fromAPI = true)
        {
            // This goes to the shared static helper, not InnerWrapper, so calling it on any
            // instance changes the same deferred-mode state.
            Static.SetDeferredMode(allowedCommands, scriptGenerator, fromAPI);
        }

        void AppendDeferredCommand(string name)
        {
            // Also goes to the shared static helper rather than this instance's inner wrapper.
            Static.AppendDeferredCommand(name);
        }

        /// <summary>
        /// Paused/resumes recording.
        /// </summary>
        public bool RecordEnabled
        {
            get { return InnerWrapper.RecordEnabled; }
            set { InnerWrapper.RecordEnabled = value; }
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
        #region IScriptExport Members

        /// <summary>
        /// The close flag is passed to the inner wrapper as is.
        /// </summary>
        public byte[] SaveBlocks(bool close)
        {
            return InnerWrapper.SaveBlocks(close);
        }

        #endregion
        #region LoadSave Members

        /// <summary>
        /// Replays the featuretrack from a previous session on the current document
        /// </summary>
        public static bool RunBlocks(byte[] blocks)
        {
            // Runs through the shared static helper and needs no environment instance, unlike
            // LoadBlocks, which loads into this one.
            return Static.RunBlocks(blocks);
        }

        /// <summary>
        /// Replays the featuretrack from a previous session on the specified document
        /// </summary>
        /// <param name="selectionSwap">Dictionary of monikers from the original saved document to restore the selection targets</param>
        public static bool RunBlocks(byte[] blocks, Dictionary<Moniker<IDocObject>, IDocObject> selectionSwap)
        {
            return Static.RunBlocks(blocks, selectionSwap);
        }

        /// <summary>
        /// Replays the featuretrack from a previous session on the current document (loaded into a feature track environment)
        /// </summary>
        public void LoadBlocks(byte[] blocks)
        {
            InnerWrapper.LoadBlocks(blocks);
        }

        /// <summary>
        /// Replays the featuretrack from a previous session on the specified document (loaded into a feature track environment)
        /// </summary>
        /// <param name="selectionSwap">Dictionary of monikers from the original saved document to restore the selection targets</param>
        public void LoadBlocks(byte[] blocks, Dictionary<Moniker<IDocObject>, IDocObject> selectionSwap)
        {
            InnerWrapper.LoadBlocks(blocks, selectionSwap);
        }
        public void Close()
        {
            InnerWrapper.Close();
        }
        #endregion
        #region Blocks/Parameter Access
        public IList<object> Blocks
        {
            get
            {
                // Blocks and Parameters come from the shared static helper, so every instance
                // returns the same lists.
                return Static.Blocks;
            }
        }
        public IList<object> Parameters
        {
            get
            {
                return Static.Parameters;
            }
        }
        #endregion
    }
#pragma warning restore 618
}
