/*
 * Exercises the scripting and import layers against the running session: the script environment
 * and the selection text it writes, feature tracking with its saved blocks and deferred commands,
 * status messages, import options derived from user settings, incubator options, the size function
 * enum mapping and the hexa blocking wrapper. Many checks go through state shared by the whole
 * process, such as Session.Current, UserSettings.Default and static ImportOptions events. Tests
 * that subscribe to such events remove their handlers before asserting, and names built from a new
 * Guid keep commands and options apart from earlier runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Analysis;
using OblaLio.Api.V242.Unsupported;
using OblaLio.BlockModeler;
using OblaLio.Scripting;
using OblaLio.UserInterface;
using Xunit;
using SizeFunctionType = OblaLio.SizeFunctionType;
using StatusInformationType = OblaLio.StatusInformationType;
using UserSettings = OblaLio.UserSettings;

namespace Tests
{
    public class ScriptingTests
    {
        [Fact]
        public void ScriptEnvironmentIsReusedAndHandsScriptsToTheEngine()
        {
            var environment = ScriptEnvironment.GetOrCreate(false);
            Assert.Equal(environment, ScriptEnvironment.GetOrCreate(false));
            Assert.Equal(environment, ScriptEnvironment.ActiveEnvironment);
            // RunCommand returns false when the text went on to the engine as a script, which the
            // last entry of the engine's Scripts then shows.
            Assert.False(environment.RunCommand("print('hello')"));
            Assert.Equal("print('hello')", Session.Current.ScriptingContext.Engine.Scripts.Last());
            // A new Guid in the temp folder names a .py file that does not exist, so RunCommand
            // returns true and the path appears in the last error of the unwrapped environment.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".py");
            Assert.True(environment.RunCommand(missing));
            Assert.Contains(missing, ScriptEnvironment.Unwrap("environment", environment).Errors.Last());
        }

        [Fact]
        public void GenerateSelectionWritesNamesOrIndexPaths()
        {
            var document = Document.Create();
            var component = Component.Create(document.MainPart, Part.Create(document, "Bolt"));
            var environment = ScriptEnvironment.GetOrCreate(false);
            var objects = new IDocObject[] { component };
            // The smart-variable form names the component by its part, Bolt, while the index form
            // walks from the root part; Children[0] because the component is the first child added
            // to the fresh main part.
            Assert.Equal("Selection.Create(Bolt)", environment.GenerateSelection(objects, ScriptSelectionType.SmartVariable));
            Assert.Equal("Selection.Create(GetRootPart().Children[0])", environment.GenerateSelection(objects, ScriptSelectionType.Index));
        }

        [Fact]
        public void FeatureTrackRecordsTheBufferAndSavesAndLoadsItsBlocks()
        {
            var track = FeatureTrackEnvironment.Create(false);
            Assert.True(FeatureTrackEnvironment.IsFeatureTrackingActive);
            track.SetRecordBuffer("Fill.Execute()", "Fill", "fill.png");
            // Creating the track turned feature tracking on, and SaveBlocks(true) both returns the
            // blocks as bytes and turns tracking off.
            byte[] blocks = track.SaveBlocks(true);
            Assert.False(FeatureTrackEnvironment.IsFeatureTrackingActive);

            var again = FeatureTrackEnvironment.Create(false);
            // A second track is a new instance that starts with no blocks, so everything it holds
            // afterwards comes from LoadBlocks and later commands.
            Assert.NotEqual(track, again);
            Assert.Empty(again.Blocks);
            again.LoadBlocks(blocks);
            // The loaded block is a ManualScripter carrying the name, script and image given to
            // SetRecordBuffer.
            var block = Assert.IsType<ManualScripter>(Assert.Single(again.Blocks));
            Assert.Equal(("Fill", "Fill.Execute()", "fill.png"), (block.Name, block.Script, block.FeatureTrackImage));

            var ran = new List<string>();
            var deferred = Command.Create("Deferred" + Guid.NewGuid());
            var other = Command.Create("Other" + Guid.NewGuid());
            deferred.Executing += (sender, e) => ran.Add(deferred.Name);
            other.Executing += (sender, e) => ran.Add(other.Name);
            // While deferred mode lists the Deferred command, executing it does not reach its
            // Executing handler; its block holds the callback's script instead.
            again.SetDeferredMode(new[] { deferred.Name }, () => "Deferred.Execute()");
            deferred.Execute();
            other.Execute();
            again.SetDeferredMode(null, null);
            // Of other's two runs, one reaches its handler and one adds a block holding its name,
            // so ran has one entry and Blocks ends with three: Fill, the deferred script and that
            // name.
            other.Execute();
            Assert.Equal(new[] { other.Name }, ran);
            Assert.Equal(new[] { "Fill.Execute()", "Deferred.Execute()", other.Name }, again.Blocks.Cast<Scripter>().Select(b => b.Script));
            again.Close();
        }

        [Fact]
        public void StatusItemsShowTheApplicationsMessagesUntilCleared()
        {
            var application = new UnsupportedApplicationStatic();
            // Clearing first removes messages left by earlier work, so Assert.Single sees only the
            // warning reported below.
            application.ClearStatus();
            ApplicationManager.Application.ReportStatus("The body is not closed.", StatusInformationType.Warning);
            var item = Assert.Single(application.StatusItems);
            // A warning reported to ApplicationManager.Application shows up as one status item
            // whose type maps to StatusMessageType.Warning.
            Assert.Equal(("The body is not closed.", StatusMessageType.Warning), (item.Message, item.Type));
            application.ClearStatus();
            Assert.Empty(application.StatusItems);
        }

        [Fact]
        public void ImportSettingsReachTheImportOptions()
        {
            var application = new UnsupportedApplicationStatic();
            application.SetImportPointsOption(true);
            application.SetHealBodiesOption(true);
            application.SetImportHiddenComponentsAndGeometryOption(true);
            // Options created after the setters reflect them, and a later Create sees a later
            // change, here HealBodies turned back off.
            var options = ImportOptions.Create();
            Assert.True(options.ImportPoints && options.HealBodies && options.ImportHiddenComponentsAndGeometry);
            application.SetHealBodiesOption(false);
            Assert.False(ImportOptions.Create().HealBodies);
        }

        [Fact]
        public void SessionChangedReachesItsHandlerWhenACommandCompletes()
        {
            var application = new UnsupportedApplicationStatic();
            var names = new List<string>();
            EventHandler<ExtendedSessionChangedEventArgs> handler = (sender, e) => names.Add(e.Name);
            int documents = Session.Current.Documents.Count;
            // Removal uses a new shim around the same handler, and only the first new document may
            // reach it, with the name New, while both calls still add a document.
            application.Add_SessionChanged(new EventHandlerShim<ExtendedSessionChangedEventArgs>(handler));
            application.CreateNewDocument();
            application.Remove_SessionChanged(new EventHandlerShim<ExtendedSessionChangedEventArgs>(handler));
            application.CreateNewDocument();
            Assert.Equal(new[] { "New" }, names);
            Assert.Equal(documents + 2, Session.Current.Documents.Count);
        }

        [Fact]
        public void IncubatorOptionsAreSetKnownAndEnabled()
        {
            string name = "Option" + Guid.NewGuid();
            // An unknown name is not an option; setting it false keeps it known but disabled, so
            // HasOption and IsEnabled answer different questions.
            Assert.False(IncubatorOptions.HasOption(name));
            IncubatorOptions.SetOption(name, true);
            Assert.True(IncubatorOptions.HasOption(name) && IncubatorOptions.IsEnabled(name));
            IncubatorOptions.SetOption(name, false);
            Assert.True(IncubatorOptions.HasOption(name));
            Assert.False(IncubatorOptions.IsEnabled(name));
        }

        [Fact]
        public void ImportOptionsAreReadFromSettingsAndAppliedBack()
        {
            var settings = new UserSettings { FastImport = true };
            settings.FileSettings.LightWeight.ImportLightWeightAssemblies = true;
            settings.FileSettings.LightWeight.ImportSaveHeavyLoadLight = true;
            settings.FileSettings.ImportProcessing.StitchTolerance = 0.001;
            var options = new ImportOptions(settings);
            // With FastImport on, UseMatchingDocuments is true; the two lightweight flags together
            // give StructureAndRenderingWithBackup; the stitch tolerance is copied as is.
            Assert.Equal((true, ImportCompleteness.StructureAndRenderingWithBackup, 0.001), (options.UseMatchingDocuments, options.Completeness, options.StitchTolerance));

            options.Completeness = ImportCompleteness.Structure;
            options.ImportCurves = true;
            var applied = new UserSettings();
            // Apply writes the options into fresh settings, and reading them back yields the
            // changed completeness and curves along with the copied values.
            options.Apply(applied);
            var back = new ImportOptions(applied);
            Assert.Equal((true, ImportCompleteness.Structure, true, 0.001), (back.UseMatchingDocuments, back.Completeness, back.ImportCurves, back.StitchTolerance));

            var changed = new List<string>();
            EventHandler<EventArgs> hidden = (sender, e) => changed.Add("hidden"), improve = (sender, e) => changed.Add("improve"), heal = (sender, e) => changed.Add("heal");
            ImportOptions.ImportHiddenComponentsAndGeometryChanged += hidden;
            ImportOptions.ImproveImportedDataChanged += improve;
            ImportOptions.HealBodiesChanged += heal;
            var application = new UnsupportedApplicationStatic();
            // Each setter is given the negation of the current option so that it is a real change;
            // the three events must fire in the order the options are set.
            application.SetImportHiddenComponentsAndGeometryOption(!ImportOptions.Create().ImportHiddenComponentsAndGeometry);
            application.SetImproveImportedDataOption(!ImportOptions.Create().ImproveImportedData);
            application.SetHealBodiesOption(!ImportOptions.Create().HealBodies);
            ImportOptions.ImportHiddenComponentsAndGeometryChanged -= hidden;
            ImportOptions.ImproveImportedDataChanged -= improve;
            ImportOptions.HealBodiesChanged -= heal;
            Assert.Equal(new[] { "hidden", "improve", "heal" }, changed);
        }

        [Fact]
        public void CompletenessChangedFollowsEachOfItsSettingNames()
        {
            int changes = 0;
            EventHandler<EventArgs> handler = (sender, e) => changes++;
            var files = UserSettings.Default.FileSettings;
            ImportOptions.CompletenessChanged += handler;
            // The ^= true flips a setting; five flips while subscribed must raise four events, and
            // the flip after unsubscribing adds none while restoring ImportFeatherWeight.
            files.LightWeight.ImportLightWeightAssemblies ^= true;
            files.LightWeight.ImportSaveHeavyLoadLight ^= true;
            files.LightWeight.ImportLightWeightAssembliesAndGeometry ^= true;
            files.FeatherWeight.ImportFeatherWeight ^= true;
            UserSettings.Default.FastImport ^= true;
            ImportOptions.CompletenessChanged -= handler;
            files.FeatherWeight.ImportFeatherWeight ^= true;
            Assert.Equal(4, changes);
        }

        [Fact]
        public void SizeFunctionMapsBothWays()
        {
            // Enum.GetValues lists SizeFunction values in ascending order of value, so expected
            // pairs them positionally with the internal types; ToExternal must reverse the mapping
            // and a null stays null.
            var external = Enum.GetValues(typeof(SizeFunction)).Cast<SizeFunction?>().ToList();
            var expected = new SizeFunctionType?[] { SizeFunctionType.Curvature, SizeFunctionType.Proximity, SizeFunctionType.CurveAndProximity, SizeFunctionType.Fixed };
            Assert.Equal(expected, external.Select(f => f.ToInternal()));
            Assert.Equal(external, expected.Select(f => f.ToExternal()));
            Assert.Null(((SizeFunction?)null).ToInternal());
        }

        [Fact]
        public void HexaBlockingProcessesCommandsAndReadsItsCounts()
        {
            var subject = new IHexaBlocking();
            var blocking = HexaBlocking.Wrap(subject);
            // Wrapping the same subject twice yields the same wrapper.
            Assert.Same(blocking, HexaBlocking.Wrap(subject));
            Assert.True(blocking.ProcessCommand("ic_hex_split_grid 25 26 0.5 m PART"));
            // A blank command is rejected with a non-empty message and is not passed to the
            // subject, whose Commands hold only the first one.
            Assert.False(blocking.ProcessCommand(" ", out string message));
            Assert.NotEmpty(message);
            Assert.Equal(new[] { "ic_hex_split_grid 25 26 0.5 m PART" }, subject.IcemHexaBlocking.Commands);
            // After the one accepted command the counts are 8 super nodes, 12 super edges, 6 super
            // faces and 1 mapped block, the corner, edge and face counts of a single hexahedral
            // block, with no elements yet.
            Assert.Equal((8, 12, 6, 1, 0, 0), (blocking.SuperNodeCount, blocking.SuperEdgeCount, blocking.SuperFaceCount,
                blocking.MappedBlockCount, blocking.SweptBlockCount, blocking.FreeBlockCount));
            Assert.Equal(0, blocking.ElementCount);
        }
    }
}
