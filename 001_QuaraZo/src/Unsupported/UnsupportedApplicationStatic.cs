/*
 * Implements application-level queries and settings: the active modeler and host, undo rolling
 * state, status messages, new-document creation, script parameter updates, command termination,
 * and import and sound preferences. Most members read or write a global singleton, such as
 * UserSettings.Default, the current session or the application manager, so any change applies
 * application-wide. The session-changed event goes through one lazily created forwarder. That
 * forwarder listens to the current session's CommandCompleted event and passes on only successful
 * commands, as ExtendedSessionChangedEventArgs.
 */
namespace OblaLio.Api.V242.Unsupported
{
    using global::OblaLio.Api.V242;
    using global::OblaLio.Api.V242.Geometry;
    using global::OblaLio.Api.V242.Modeler;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class UnsupportedApplicationStatic : RemoteStatic
    {
        public ModelerType Modeler
        {
            get
            {
                // Maps the internal modeler enumeration to the public ModelerType. Any
                // implementation other than the two handled here throws InvalidOperationException,
                // with the current value in the message.
                switch (ModelerEnvironment.Current)
                {
                    case ModelerImplementation.Parasolid:
                        return ModelerType.Parasolid;
                    case ModelerImplementation.Acis:
                        return ModelerType.Acis;
                    default:
                        throw new InvalidOperationException(String.Format("Unexpected modeler: {0}", ModelerEnvironment.Current));
                }
            }
        }

        public HostApplication HostApplication
        {
            get
            {
                // RuntimeEnvironment.Internal and any environment not listed both fall to the same
                // result; only DesignXmlTranslator selects the other HostApplication member.
                switch (RuntimeHelper.Current)
                {
                    case RuntimeEnvironment.Internal:
                    default:
                        return global::OblaLio.Api.V242.Unsupported.HostApplication.OblaLio;
                    case RuntimeEnvironment.DesignXmlTranslator:
                        return global::OblaLio.Api.V242.Unsupported.HostApplication.Discovery;
                }
            }
        }

        public bool IsRolling
        {
            get { return UndoManagerBase.Instance.IsRolling; }
        }

        public bool SettingsReset
        {
            get { return UserSettings.Default.SettingsReset; }
        }

        public bool ShowDebugMenu
        {
            get { return global::OblaLio.UserInterface.Session.ShowDebugOptions; }
        }

        public bool DebugSuspendIdleProcessing
        {
            get { return UICommands.UICommandManager.Instance.DebugSuspendIdleProcessing; }
            // Writes straight through to the UI command manager singleton, so the setting affects
            // the whole application.
            set { UICommands.UICommandManager.Instance.DebugSuspendIdleProcessing = value; }
        }

        /// <summary>
        /// Bridges the session's CommandCompleted event to the public event shape. AddHandler and
        /// RemoveHandler attach and detach HandleEvent on whichever session is current when they
        /// run.
        /// </summary>
        class SessionChangedForwarder : EventForwarder<object, EventHandlerArgs<ExtendedSessionChangedEventArgs>>
        {
            protected override void AddHandler()
            {
                global::OblaLio.UserInterface.Session.Current.CommandCompleted += HandleEvent;
            }

            protected override void RemoveHandler()
            {
                global::OblaLio.UserInterface.Session.Current.CommandCompleted -= HandleEvent;
            }

            void HandleEvent(object sender, CommandCommittedEventArgs args)
            {
                // Failed commands are dropped, so subscribers see only successful ones. The sender
                // passed on is the Application type, not the session.
                if (args.Succeeded)
                {
                    ForwardEvent(new EventHandlerArgs<ExtendedSessionChangedEventArgs>(
                                     typeof(Application),
                                     new ExtendedSessionChangedEventArgs
                                         {
                                             Name = args.Name,
                                             CommandTypeName = args.CommandTypeName,
                                             UndoStepAdded = args.UndoStepAdded
                                         }
                                     ));
                }
            }
        }

        /// <summary>
        /// One forwarder is shared by all instances and created on first use of SessionChanged, so
        /// Add_SessionChanged and Remove_SessionChanged always act on the same forwarder.
        /// </summary>
        private static SessionChangedForwarder sessionChangedForwarder;

        private static SessionChangedForwarder SessionChanged
        {
            get { return sessionChangedForwarder ?? (sessionChangedForwarder = new SessionChangedForwarder()); }
        }

        public ICollection<StatusItem> StatusItems
        {
            get
            {
                List<StatusItem> statusItems = new List<StatusItem>();
                ICollection<StatusInformationItem> messages = global::OblaLio.UserInterface.ApplicationManager.Application.StatusInformation;
                // When there are no messages, the empty list is returned at once. Otherwise each
                // message is copied into a StatusItem, with its type converted to the public
                // enumeration.
                if (!messages.Any())
                    return statusItems;

                foreach (StatusInformationItem message in messages)
                {
                    statusItems.Add(new StatusItem(message.Message, message.Type.GetExternalType()));
                }

                return statusItems;
            }
        }

        public void ClearStatus()
        {
            global::OblaLio.UserInterface.ApplicationManager.Application.ClearStatus();
        }

        public void CreateNewDocument()
        {
            // Must be called from the main AppDomain and outside any active WriteBlock; breaking
            // either rule throws InvalidOperationException before anything runs.
            if (!Api.IsMainDomain)
            { throw new InvalidOperationException("Method should be called from same AppDomain"); }
            if (WriteBlockStatic.BlockIsActive)
            { throw new InvalidOperationException("Method should be called outside a WriteBlock"); }

            // Wraps the UI "New" command as a task and runs it through the session's
            // ExecuteCommand under the same name.
            global::OblaLio.Task action = () => UICommands.UICommandManager.Instance.ExecuteUICommand("New");
            global::OblaLio.UserInterface.Session.Current.ExecuteCommand("New", action);
        }

        public bool IsScriptGroupParameter(IGroup group)
        {
            // Returns false for any IGroup that is not a Group, or whose unwrapped object is not a
            // named script parameter.
            Group g = group as Group;
            if (g == null) { return false; }

            return (Group.Unwrap("group", g) as global::OblaLio.UserInterface.INamedScriptParameter) != null;
        }

        public bool UpdateScriptParameters(IDictionary<IGroup, double> newValues)
        {
            Dictionary<global::OblaLio.UserInterface.INamedScriptParameter, double> internalValues = new Dictionary<global::OblaLio.UserInterface.INamedScriptParameter, double>();
            // This first loop only validates and collects. If any key is not a Group or not a
            // script parameter, it returns false before any pending value is set. If two keys
            // unwrap to the same parameter, the later value wins.
            foreach (KeyValuePair<IGroup, double> newValue in newValues)
            {
                Group g = newValue.Key as Group;
                if (g == null) { return false; }
                global::OblaLio.UserInterface.INamedScriptParameter p = Group.Unwrap("group", g) as global::OblaLio.UserInterface.INamedScriptParameter;
                if (p == null) { return false; }

                internalValues[p] = newValue.Value;
            }

            HashSet<string> groups = new HashSet<string>();
            foreach (KeyValuePair<global::OblaLio.UserInterface.INamedScriptParameter, double> keyValuePair in internalValues)
            {
                // Each SetPendingValue returns the script groups it affects. Their names are
                // gathered in a set, so a group touched by several parameters runs only once, and
                // a null group is recorded as the empty name.
                global::OblaLio.Collections.CollectionHelper.AddRange(groups, keyValuePair.Key.SetPendingValue(keyValuePair.Value).Select(g => g?.Name ?? string.Empty));
            }

            // Only script groups whose names were collected are run, and the bool returned by
            // RunPublishedScriptsMainThread becomes this method's result.
            IEnumerable<global::OblaLio.UserInterface.IScriptGroup> scriptGroupsToRun = global::OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptGroupManager.GetScriptGroups().Where(g => groups.Contains(g.Name));
            return global::OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptGroupManager.RunPublishedScriptsMainThread(scriptGroupsToRun);
        }

        public bool SoundEnabled
        {
            get { return Sounds.SoundEnabled; }
            set { Sounds.SoundEnabled = value; }
        }

        internal void SetTranslatorOptions(FileType fileType, ImportType importType)
        {
            // Both public enumerations are converted to their internal forms before the translator
            // options singleton records the import type for that file type.
            FileTypes internalFileType = fileType.ToInternal();
            global::OblaLio.Translator.TranslatorOptions.ImportType internalImportType = importType.ToInternal();
            global::OblaLio.Translator.TranslatorOptions.Instance.SetImportTypeForFileType(internalFileType, internalImportType);
        }

        internal void OverrideOpenFileFilter(string filterString, int defaultFilterIndex)
        {
            // Sets both override values on the application; nothing here checks that the index
            // matches the filter string.
            global::OblaLio.UserInterface.ApplicationManager.Application.OverrideOpenFilterString = filterString;
            global::OblaLio.UserInterface.ApplicationManager.Application.OverrideOpenFilterIndex = defaultFilterIndex;
        }

        public void TerminateCommand()
        {
            // Signals the modeler to abort first, then interrupts the session.
            global::OblaLio.Modeler.DefaultModeler.Modeler.SignalAbort();
            global::OblaLio.UserInterface.Session.Current.Interrupt();
        }

        public bool SetSelectionToolOn3D
        {
            // The getter and setter map directly to the NotSetPullToolOn3DMode user setting, with
            // no inversion.
            get { return UserSettings.Default.NotSetPullToolOn3DMode; }
            set { UserSettings.Default.NotSetPullToolOn3DMode = value; }
        }

        public void SetImportFreeCurvesOption(bool value)
        {
            // Each Set...Option method below writes one field of the default user settings
            // directly and has no getter counterpart here.
            UserSettings.Default.FileSettings.ImportProcessing.ImportFreeCurves = value;
        }

        public void SetImportPointsOption(bool value)
        {
            UserSettings.Default.FileSettings.ImportProcessing.ImportPoints = value;
        }

        public void SetImportPlanesOption(bool value)
        {
            UserSettings.Default.FileSettings.ImportProcessing.ImportPlanes = value;
        }

        public void SetImportAxesOption(bool value)
        {
            UserSettings.Default.FileSettings.ImportProcessing.ImportAxes = value;
        }

        public void SetImportCoordinateSystemsOption(bool value)
        {
            UserSettings.Default.FileSettings.ImportProcessing.ImportCoordinateSystems = value;
        }

        public void SetImportObjectNamesOption(bool value)
        {
            UserSettings.Default.FileSettings.ImportProcessing.ImportObjectNames = value;
        }

        public void SetImportHiddenComponentsAndGeometryOption(bool value)
        {
            UserSettings.Default.FileSettings.ComponentSettings.AllowHiddenImport = value;
        }

        public void SetImproveImportedDataOption(bool value)
        {
            UserSettings.Default.FileSettings.ImportProcessing.ImproveImportedBodies = value;
        }

        public void SetHealBodiesOption(bool value)
        {
            // Turning healing on stores level 1 and turning it off stores 0; no other level can be
            // set through this method.
            int healLevel = 0;
            if (value)
            { healLevel = 1; }
            UserSettings.Default.FileSettings.ImportProcessing.BodyHealingLevel = healLevel;
        }

        public void SetCatiaMapGeometricSetsToGroupsOption(bool value)
        {
            UserSettings.Default.FileSettings.Catia.MapCATIAGeometricSetsToOblaLioGroups = value;
        }

        public void SetCatiaTrimControlPointsOutsideFaceBoundaries(bool value)
        {
            UserSettings.Default.FileSettings.Catia.ImportTrimControlPointsOutsideFaceBoundaries = value;
        }
        
        #region Split API

        /// <summary>
        /// Both this method and Remove_SessionChanged act on the single shared forwarder returned
        /// by SessionChanged.
        /// </summary>
        public void Add_SessionChanged(EventHandlerShim<ExtendedSessionChangedEventArgs> handler)
        {
            SessionChanged.AddShim(handler);
        }

        public void Remove_SessionChanged(EventHandlerShim<ExtendedSessionChangedEventArgs> handler)
        {
            SessionChanged.RemoveShim(handler);
        }

        #endregion
    }
}
