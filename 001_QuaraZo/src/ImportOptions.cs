using System;
using System.ComponentModel;

namespace OblaLio.Api.V242
{
    /// <summary>
    /// Contains options for importing files
    /// </summary>
    public class ImportOptions : RemoteObject, IOptions
    {
        /// <summary>
        /// Specifies whether models are imported into an external assembly
        /// </summary>
        [DefaultValue(false)]
        public bool CreateExternalAssembly { get; set; }
        /// <summary>
        /// Occurs when <see cref="CreateExternalAssembly"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> CreateExternalAssemblyChanged
        {
            // These events are static and keyed by setting name. A handler hears about changes to
            // the shared user setting, not to the properties of any one ImportOptions instance.
            // Each add and remove wraps the handler in a new EventHandlerShim.
            add { OptionsStatic.Instance.Add_SettingChanged(CreateExternalAssemblySetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(CreateExternalAssemblySetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// When <see cref="UseMatchingDocuments"/> is <see langword="true"/>, all matching documents will share design data as long as they have the same file type and have not been modified. Matching documents are identified based on a byte-by-byte comparison of the source files and the 'import options'. This comparison is done on-demand: detection of a match only occurs during file-opening processes. Matching documents are only freed when no longer in use: opening one copy of the document and then using File / Close on it will not result in the document from coming back no matter how many times it is reopened.
        /// </summary>
        [DefaultValue(false)]
        public bool UseMatchingDocuments { get; set; }
        /// <summary>
        /// Occurs when <see cref="UseMatchingDocuments"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> UseMatchingDocumentsChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(UseMatchingDocumentsSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(UseMatchingDocumentsSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Defines whether the imported file should be imported with just structural data, with rendering data, or completely, including geometry
        /// </summary>
        [DefaultValue(ImportCompleteness.Everything)]
        public ImportCompleteness Completeness { get; set; }
        /// <summary>
        /// Occurs when <see cref="Completeness"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> CompletenessChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(CompletenessSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(CompletenessSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Specifies whether geometry resulting from import that has a complex geometric representation is simplified to a more refined internal description, which can result in better performance when interacting with that geometry in the future
        /// </summary>
        [DefaultValue(false)]
        public bool CleanUpBodies { get; set; }
        /// <summary>
        /// Occurs when <see cref="CleanUpBodies"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> CleanUpBodiesChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(CleanUpBodiesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(CleanUpBodiesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Specifies whether geometry resulting from imports that has lost some topologic connectivity is improved by a modeling operation that makes the connections directly
        /// </summary>
        [DefaultValue(false)]
        public bool StitchSurfaces { get; set; }
        /// <summary>
        /// Occurs when <see cref="StitchSurfaces"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> StitchSurfacesChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(StitchSurfacesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(StitchSurfacesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Defines a geometric distance within which two components are considered connected and could have their surfaces stitched together
        /// </summary>
        [DefaultValue(0)]
        public double StitchTolerance { get; set; }
        /// <summary>
        /// Occurs when <see cref="StitchTolerance"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> StitchToleranceChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(StitchToleranceSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(StitchToleranceSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Specifies whether geometry that is not part of a topologic boundary on a solid should be imported (as a curve rather than a wire)
        /// </summary>
        [DefaultValue(false)]
        public bool ImportCurves { get; set; }
        /// <summary>
        /// Occurs when <see cref="ImportCurves"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> ImportCurvesChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(ImportCurvesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(ImportCurvesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Specifies whether points in geometry should be imported as points rather than a single element of a (possibly linear) curve
        /// </summary>
        [DefaultValue(false)]
        public bool ImportPoints { get; set; }
        /// <summary>
        /// Occurs when <see cref="ImportPoints"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> ImportPointsChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(ImportPointsSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(ImportPointsSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Specifies whether object names in the data being imported should be imported
        /// </summary>
        [DefaultValue(false)]
        public bool ImportNames { get; set; }
        /// <summary>
        /// Occurs when <see cref="ImportNames"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> ImportNamesChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(ImportNamesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(ImportNamesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Specifies whether planes in the data being imported should be represented as planes
        /// </summary>
        [DefaultValue(false)]
        public bool ImportPlanes { get; set; }
        /// <summary>
        /// Occurs when <see cref="ImportPlanes"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> ImportPlanesChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(ImportPlanesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(ImportPlanesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Specifies whether axes in the data being imported should be represented as axes
        /// </summary>
        [DefaultValue(false)]
        public bool ImportAxes { get; set; }
        /// <summary>
        /// Occurs when <see cref="ImportAxes"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> ImportNamesAxes
        {
            add { OptionsStatic.Instance.Add_SettingChanged(ImportAxesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(ImportAxesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Specifies whether coordinate systems in the data being imported should be represented as coordinate systems
        /// </summary>
        [DefaultValue(false)]
        public bool ImportCoordinateSystems { get; set; }
        /// <summary>
        /// Occurs when <see cref="ImportCoordinateSystems"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> ImportCoordinateSystemsChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(ImportCoordinateSystemsSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(ImportCoordinateSystemsSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Specifies whether components and geometry that are programmatically hidden during import to be imported in part documents and assemblies
        /// </summary>
        [DefaultValue(false)]
        public bool ImportHiddenComponentsAndGeometry { get; set; }
        /// <summary>
        /// Occurs when <see cref="ImportHiddenComponentsAndGeometry"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> ImportHiddenComponentsAndGeometryChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(ImportHiddenComponentsAndGeometrySetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(ImportHiddenComponentsAndGeometrySetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Specifies whether geometry resulting from import that has certain problems, specifically too many small faces in a body, is improved by making internal adjustments that preserve its topologic and geometric characteristics
        /// </summary>
        [DefaultValue(true)]
        public bool ImproveImportedData { get; set; }
        /// <summary>
        /// Occurs when <see cref="ImproveImportedData"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> ImproveImportedDataChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(ImproveImportedDataSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(ImproveImportedDataSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// Specifies whether geometry resulting from import that has certain problems, specifically is not considered to be closed but is determined to be close to closed based on a internal tolerance, is modified to be considered closed and solid
        /// </summary>
        [DefaultValue(false)]
        public bool HealBodies { get; set; }
        /// <summary>
        /// Occurs when <see cref="HealBodies"/> changes
        /// </summary>
        public static event EventHandler<EventArgs> HealBodiesChanged
        {
            add { OptionsStatic.Instance.Add_SettingChanged(HealBodiesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
            remove { OptionsStatic.Instance.Remove_SettingChanged(HealBodiesSetting.Name, new EventHandlerShim<EventArgs>(value)); }
        }

        /// <summary>
        /// The ACIS-specific options to use for import. This contains settings that have no purpose when importing geometry in other formats.
        /// </summary>
        public AcisImportOptions Acis { get; private set; }
        /// <summary>
        /// The CATIA-specific options to use for import
        /// </summary>
        public CatiaImportOptions Catia { get; private set; }
        /// <summary>
        /// The STL-specific options to use for import
        /// </summary>
        public StlImportOptions Stl { get; private set; }
        /// <summary>
        /// The OBJ-specific options to use for import
        /// </summary>
        public ObjImportOptions Obj { get; private set; }
        /// <summary>
        /// Specifies how to import Workbench documents
        /// </summary>
        public WorkbenchImportOptions Workbench { get; set; }
        /// <summary>
        /// Returns the current defaults for import options
        /// </summary>
        public static ImportOptions Create()
        {
            // This goes through the application instance rather than a constructor, which is
            // internal.
            return ApplicationStatic.Instance.CreateImportOptions();
        }

        /// <summary>
        /// Attribute defaults are applied first, then each nested options object is built with its
        /// own parameterless constructor. Nothing is read from user settings.
        /// </summary>
        internal ImportOptions()
        {
            OptionsHelper.SetDefaults(this);
            this.Acis = new AcisImportOptions();
            this.Catia = new CatiaImportOptions();
            this.Stl = new StlImportOptions();
            this.Obj = new ObjImportOptions();
            this.Workbench = new WorkbenchImportOptions();
        }

        /// <summary>
        /// Captures a snapshot from user settings. Each value goes through the same accessor class
        /// that Apply uses, so an Apply followed by a capture round-trips, apart from the shared
        /// flags, the zero tolerance and healing levels above 1. SetDefaults is not called, so
        /// every property has to be read here.
        /// </summary>
        internal ImportOptions(UserSettings settings)
        {
            this.CreateExternalAssembly = CreateExternalAssemblySetting.GetValue(settings);
            this.UseMatchingDocuments = UseMatchingDocumentsSetting.GetValue(settings);
            this.Completeness = CompletenessSetting.GetValue(settings);
            this.CleanUpBodies = CleanUpBodiesSetting.GetValue(settings);
            this.StitchSurfaces = StitchSurfacesSetting.GetValue(settings);
            this.StitchTolerance = StitchToleranceSetting.GetValue(settings);
            this.ImportCurves = ImportCurvesSetting.GetValue(settings);
            this.ImportPoints = ImportPointsSetting.GetValue(settings);
            this.ImportNames = ImportNamesSetting.GetValue(settings);
            this.ImportPlanes = ImportPlanesSetting.GetValue(settings);
            this.ImportAxes = ImportAxesSetting.GetValue(settings);
            this.ImportCoordinateSystems = ImportCoordinateSystemsSetting.GetValue(settings);
            this.ImportHiddenComponentsAndGeometry = ImportHiddenComponentsAndGeometrySetting.GetValue(settings);
            this.ImproveImportedData = ImproveImportedDataSetting.GetValue(settings);
            this.HealBodies = HealBodiesSetting.GetValue(settings);
            this.Acis = new AcisImportOptions(settings);
            this.Catia = new CatiaImportOptions(settings);
            this.Stl = new StlImportOptions(settings);
            this.Obj = new ObjImportOptions(settings);
            this.Workbench = new WorkbenchImportOptions(settings);
        }

        /// <summary>
        /// Writes every property back into the given settings, including the nested format-specific
        /// options. Several properties share underlying flags, so the write order affects the
        /// stored result. All five nested option objects must be non-null when this runs.
        /// </summary>
        internal void Apply(UserSettings settings)
        {
            CreateExternalAssemblySetting.SetValue(settings, this.CreateExternalAssembly);
            UseMatchingDocumentsSetting.SetValue(settings, this.UseMatchingDocuments);
            CompletenessSetting.SetValue(settings, this.Completeness);
            CleanUpBodiesSetting.SetValue(settings, this.CleanUpBodies);
            StitchSurfacesSetting.SetValue(settings, this.StitchSurfaces);
            StitchToleranceSetting.SetValue(settings, this.StitchTolerance);
            ImportCurvesSetting.SetValue(settings, this.ImportCurves);
            ImportPointsSetting.SetValue(settings, this.ImportPoints);
            ImportNamesSetting.SetValue(settings, this.ImportNames);
            ImportPlanesSetting.SetValue(settings, this.ImportPlanes);
            ImportAxesSetting.SetValue(settings, this.ImportAxes);
            ImportCoordinateSystemsSetting.SetValue(settings, this.ImportCoordinateSystems);
            ImportHiddenComponentsAndGeometrySetting.SetValue(settings, this.ImportHiddenComponentsAndGeometry);
            // This runs after CleanUpBodies and StitchSurfaces, so its value decides the shared
            // ImproveImportedBodies flag. For example, CleanUpBodies true with ImproveImportedData
            // false stores the flag as false, and CleanUpBodies then reads back false. Keep this
            // line after those two if the order is rearranged.
            ImproveImportedDataSetting.SetValue(settings, this.ImproveImportedData);
            HealBodiesSetting.SetValue(settings, this.HealBodies);
            this.Acis.Apply(settings);
            this.Catia.Apply(settings);
            this.Stl.Apply(settings);
            this.Obj.Apply(settings);
            // Workbench has a public setter, so it can be null here. A null value throws when this
            // line runs.
            this.Workbench.Apply(settings);
        }
        /// <summary>
        /// Returns a new instance rather than refreshing this one, so existing snapshots stay as
        /// they were.
        /// </summary>
        IOptions IOptions.Capture(UserSettings settings)
        {
            return new ImportOptions(settings);
        }
        void IOptions.Apply(UserSettings settings)
        {
            this.Apply(settings);
        }

        private static class CreateExternalAssemblySetting
        {
            public const string Name = "ImportCreatesExternalAssembly";

            public static bool GetValue(UserSettings settings)
            {
                // The value is stored in the ImportCreatesExternalAssembly user setting, whose
                // name is also the change-notification key.
                return settings.ImportCreatesExternalAssembly;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.ImportCreatesExternalAssembly = value;
            }
        }

        private static class UseMatchingDocumentsSetting
        {
            public const string Name = "FastImport";

            public static bool GetValue(UserSettings settings)
            {
                // The property is stored in the FastImport user setting, which is also the key
                // under which UseMatchingDocumentsChanged subscribers register.
                return settings.FastImport;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FastImport = value;
            }
        }

        private static class CompletenessSetting
        {
            private static string[] names = new string[] {
            "FileSettings.LightWeight.ImportLightWeightAssemblies",
            "FileSettings.LightWeight.ImportSaveHeavyLoadLight",
            "FileSettings.LightWeight.ImportLightWeightAssembliesAndGeometry",
            "FileSettings.FeatherWeight.ImportFeatherWeight"
        };
            /// <summary>
            /// The key joins every underlying setting path with a bar. For example, two names "A"
            /// and "B" give "A|B". Subscribers to CompletenessChanged register under this combined
            /// key. If a path is added to the array, it becomes part of the key.
            /// </summary>
            public static readonly string Name = string.Join("|", names);

            /// <summary>
            /// Completeness is not stored as one value. It is derived from four flags in two
            /// settings groups, and ImportLightWeightAssemblies acts as the master switch. If that
            /// switch is off, the result is Everything whatever the other flags hold.
            /// </summary>
            public static ImportCompleteness GetValue(UserSettings settings)
            {
                FileSettings fileOptions = settings.FileSettings;
                LightWeightFileSettings lightweightSettings = fileOptions.LightWeight;
                
                if(lightweightSettings.ImportLightWeightAssemblies)
                {
                    // The checks run in a fixed order, so when several flags are set the first one
                    // wins. For example, ImportSaveHeavyLoadLight and
                    // ImportLightWeightAssembliesAndGeometry both true gives
                    // StructureAndRenderingWithBackup.
                    if(lightweightSettings.ImportSaveHeavyLoadLight)
                        return ImportCompleteness.StructureAndRenderingWithBackup;
                    else if(lightweightSettings.ImportLightWeightAssembliesAndGeometry)
                        return ImportCompleteness.StructureAndRendering;
                    else if(fileOptions.FeatherWeight.ImportFeatherWeight)
                        return ImportCompleteness.Structure;
                }

                // This is also reached when the master flag is on but none of the three detail
                // flags is set, so that combination reads as Everything.
                return ImportCompleteness.Everything;
            }

            /// <summary>
            /// Setting Everything only clears ImportLightWeightAssemblies and leaves the three
            /// detail flags as they were. GetValue ignores them while the master flag is off, so
            /// reading back still gives Everything. Any other value sets the master flag and makes
            /// exactly one detail flag true.
            /// </summary>
            public static void SetValue(UserSettings settings, ImportCompleteness value)
            {
                FileSettings fileOptions = settings.FileSettings;
                LightWeightFileSettings lightweightSettings = fileOptions.LightWeight;
                
                // Any value other than Everything means a lightweight import, which requires the
                // master flag.
                bool isAny = (value != ImportCompleteness.Everything);

                lightweightSettings.ImportLightWeightAssemblies = isAny;

                if(isAny)
                {
                    lightweightSettings.ImportSaveHeavyLoadLight = (value == ImportCompleteness.StructureAndRenderingWithBackup);
                    lightweightSettings.ImportLightWeightAssembliesAndGeometry = (value == ImportCompleteness.StructureAndRendering);

                    // This flag lives under FeatherWeight, not LightWeight. It is only written
                    // when isAny is true, so choosing Everything leaves it unchanged.
                    fileOptions.FeatherWeight.ImportFeatherWeight = (value == ImportCompleteness.Structure);
                }
            }
        }

        private static class CleanUpBodiesSetting
        {
            private static string[] names = new string[] {
            "FileSettings.ImportProcessing.CleanAndSimplifyGeometry",
            "FileSettings.ImportProcessing.ImproveImportedBodies",
        };
            public static readonly string Name = string.Join("|", names);

            /// <summary>
            /// True only when both flags are set. Turning off ImproveImportedBodies, for example
            /// through ImproveImportedData, also makes this read false, even though
            /// CleanAndSimplifyGeometry stays on.
            /// </summary>
            public static bool GetValue(UserSettings settings)
            {
                return 
                    settings.FileSettings.ImportProcessing.CleanAndSimplifyGeometry &&
                    settings.FileSettings.ImportProcessing.ImproveImportedBodies;
            }

            /// <summary>
            /// Setting true also forces the shared ImproveImportedBodies flag on. Setting false
            /// clears only CleanAndSimplifyGeometry and leaves the shared flag alone, so
            /// ImproveImportedData and StitchSurfaces keep their values.
            /// </summary>
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.CleanAndSimplifyGeometry = value;
                // Only a true value touches the shared flag.
                if(value)
                    settings.FileSettings.ImportProcessing.ImproveImportedBodies = true;
            }
        }

        private static class StitchSurfacesSetting
        {
            private static string[] names = new string[] {
            "FileSettings.ImportProcessing.StitchNearbySurfacesTogether",
            "FileSettings.ImportProcessing.ImproveImportedBodies",
        };
            public static readonly string Name = string.Join("|", names);

            /// <summary>
            /// True only when this flag and the shared ImproveImportedBodies flag are both set, the
            /// same rule CleanUpBodies follows.
            /// </summary>
            public static bool GetValue(UserSettings settings)
            {
                return
                    settings.FileSettings.ImportProcessing.StitchNearbySurfacesTogether &&
                    settings.FileSettings.ImportProcessing.ImproveImportedBodies;
            }

            /// <summary>
            /// Setting true also forces ImproveImportedBodies on. Setting false leaves it
            /// untouched, so CleanUpBodies and ImproveImportedData are not disturbed.
            /// </summary>
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.StitchNearbySurfacesTogether = value;
                // Only a true value touches the shared flag.
                if (value)
                    settings.FileSettings.ImportProcessing.ImproveImportedBodies = true;
            }
        }

        private static class StitchToleranceSetting
        {
            public const string Name = "FileSettings.ImportProcessing.StitchTolerance";

            public static double GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.StitchTolerance;
            }
            public static void SetValue(UserSettings settings, double value)
            {
                // Zero is replaced by the geometry length accuracy, so zero is never stored. A
                // property left at its default of 0 reads back as LengthAccuracy after Apply and a
                // fresh capture. Other values, including negative ones, are stored unchanged.
                settings.FileSettings.ImportProcessing.StitchTolerance = (value == 0) ? OblaLio.Geometry.Accuracy.LengthAccuracy : value;
            }
        }

        private static class ImportCurvesSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportFreeCurves";

            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportFreeCurves;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportFreeCurves = value;
            }
        }

        private static class ImportPointsSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportPoints";

            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportPoints;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportPoints = value;
            }
        }

        private static class ImportNamesSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportObjectNames";

            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportObjectNames;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportObjectNames = value;
            }
        }

        private static class ImportPlanesSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportPlanes";

            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportPlanes;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportPlanes = value;
            }
        }

        private static class ImportAxesSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportAxes";

            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportAxes;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportAxes = value;
            }
        }

        private static class ImportCoordinateSystemsSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportCoordinateSystems";

            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImportCoordinateSystems;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImportCoordinateSystems = value;
            }
        }

        private static class ImportHiddenComponentsAndGeometrySetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImportHiddenComponentsAndGeometry";

            public static bool GetValue(UserSettings settings)
            {
                // The value is kept in ComponentSettings.AllowHiddenImport. Name is only the key
                // used for change notifications.
                return settings.FileSettings.ComponentSettings.AllowHiddenImport;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ComponentSettings.AllowHiddenImport = value;
            }
        }

        private static class ImproveImportedDataSetting
        {
            public const string Name = "FileSettings.ImportProcessing.ImproveImportedData";

            /// <summary>
            /// This reads the same ImproveImportedBodies flag that CleanUpBodies and StitchSurfaces
            /// depend on. Changing it changes what those two properties read back.
            /// </summary>
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.ImproveImportedBodies;
            }
            public static void SetValue(UserSettings settings, bool value)
            {
                settings.FileSettings.ImportProcessing.ImproveImportedBodies = value;
            }
        }

        private static class HealBodiesSetting
        {
            public const string Name = "FileSettings.ImportProcessing.BodyHealing";

            /// <summary>
            /// Any level above zero counts as healing on.
            /// </summary>
            public static bool GetValue(UserSettings settings)
            {
                return settings.FileSettings.ImportProcessing.BodyHealingLevel > 0;
            }
            /// <summary>
            /// The bool maps to level 0 or 1 only. Applying true over a stored level above 1 lowers
            /// it to 1.
            /// </summary>
            public static void SetValue(UserSettings settings, bool value)
            {
                var level = 0;
                // Only 0 and 1 are ever written.
                if (value)
                    level = 1;
                settings.FileSettings.ImportProcessing.BodyHealingLevel = level;
            }
        }
    }
}
