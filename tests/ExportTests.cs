/*
 * Runs each export command of the add-in against the sample document built in a fresh temporary
 * folder. It checks the files written, their contents, the boxes shown, and what is left
 * afterwards: part marks, the active window and the window count. Run resets the settings, applies
 * the "Name=Value" overrides, sets the selection and executes the command while answering every
 * box with OK. Files then lists the exported files in ordinal order, so each expected list is
 * written in that order or passed through Sorted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Examples.Properties;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Modeler;
using Xunit;

namespace Tests
{
    /// <summary>The export jobs run behind the licence check on the example's sample (SampleDocument).</summary>
    public class ExportTests
    {
        /// <summary>
        /// Expected entry for the box shown when the selection holds no component. Its caption is
        /// empty, so the entry starts with ": ".
        /// </summary>
        const string NotAComponent = ": La sélection n'est pas un composant";

        /// <summary>
        /// Each call gets its own folder, so one test's files never show up in another test's
        /// Files.
        /// </summary>
        static Document Sample(out string folder)
        {
            folder = AddInHost.NewFolder();
            return Example.SampleDocument.Build(folder);
        }

        /// <summary>
        /// First throws when no component of the main part has the name.
        /// </summary>
        static Component Comp(Document doc, string name) { return doc.MainPart.Components.First(c => c.Name == name); }

        /// <summary>Runs the command with the settings ("Name=Value ...") and the selection; returns the boxes it showed.</summary>
        static List<string> Run(string command, string settings, params IDocObject[] selection)
        {
            // Command resets every setting to its default before the overrides below, so only the
            // named settings differ.
            var cmd = AddInHost.Command(command);
            // A bool setting takes bool.Parse of the value and any other setting takes the text.
            // For example "checkBoxSubFolder=True" stores true and "TextBoxPathFolder=/tmp/x"
            // stores the path. An empty settings string applies nothing.
            foreach (var pair in settings.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')))
                Settings.Default[pair[0]] = Settings.Default[pair[0]] is bool ? (object)bool.Parse(pair[1]) : pair[1];
            // With no selection arguments the selection is set to an empty array.
            Window.ActiveWindow.ActiveContext.Selection = selection;
            // Every modal box is answered with OK, and the list holds one "caption: text" entry
            // per box.
            return AddInHost.Answering("OK", () => cmd.Execute());
        }

        /// <summary>The exported files of a folder (the documents left out), sorted.</summary>
        static string Files(string folder)
        {
            // Only files directly in the folder are listed, so files written to a subfolder never
            // appear here.
            return Sorted(string.Join(" ", Directory.GetFiles(folder).Select(Path.GetFileName).Where(n => !n.EndsWith(".scdoc"))));
        }

        /// <summary>
        /// Ordinal order compares character codes. For example "Plaque-F1-Feuille2.dxf" sorts
        /// before "Plaque-F1.dxf" because '-' comes before '.'. Empty names from doubled spaces are
        /// dropped.
        /// </summary>
        static string Sorted(string names) { return string.Join(" ", names.Split(' ').Where(n => n != "").OrderBy(n => n, StringComparer.Ordinal)); }

        /// <summary>Files that the add-in named folder + "\" + name: on Linux they lie beside the folder.</summary>
        static string Beside(string folder, string name) { return folder + "\\" + name; }

        /// <summary>
        /// Builds the text of the final box. Summary(4, 3, 3) gives lines ending in 4, 3, 3 and an
        /// invalid count of 0, each followed by "\n". Every invalid name adds one more line.
        /// </summary>
        static string Summary(int sheets, int exported, int inFolder, params string[] invalid)
        {
            return "Export terminé: Nombre de mises en plan : " + sheets + "\nNombre de fichiers exportés : " + exported
                + "\nNombre de fichiers dans le dossier : " + inFolder
                + "\nMises en plan non exportées (caractères interdits dans le nom) : " + invalid.Length + "\n"
                + string.Concat(invalid.Select(n => n + "\n"));
        }

        static void AddSheet(Document doc, string name, Part shown)
        {
            var sheet = DrawingSheet.Create(doc, 0.297, 0.21);
            sheet.Name = name;
            // With a null part the sheet gets no view.
            if (shown != null) DrawingView.Create(sheet, shown);
        }

        static bool Marked(Document doc, string mark)
        {
            // True when any part reached from the main part still carries the mark on its master's
            // custom properties.
            return doc.MainPart.GetDescendants<IPart>().Any(p => p.Master.CustomProperties.ContainsKey(mark));
        }

        [Fact]
        public void PdfExportsEachSheetWithViewsOfTheDocumentAndOfItsExternalComponents()
        {
            var doc = Sample(out string folder);
            var window = Window.ActiveWindow;
            int windows = Window.AllWindows.Count;
            // Empty settings: the defaults only.
            var boxes = Run("export_pdf", "");
            // Four sheets are counted and three exported. Support.pdf takes the component's name
            // while its NAME line shows the sheet Support-F1.
            Assert.Equal(new[] { Summary(4, 3, 3) }, boxes);
            Assert.Equal("Assemblage-F1.pdf Plaque-F1.pdf Support.pdf", Files(folder));
            Assert.Equal(new[] { "PDF", "NAME Support-F1", "BODY Socle" }, File.ReadAllLines(Path.Combine(folder, "Support.pdf")));
            Assert.Equal(new[] { "PDF", "NAME Assemblage-F1", "BODY Axe", "BODY Tôle", "BODY Socle" }, File.ReadAllLines(Path.Combine(folder, "Assemblage-F1.pdf")));
            // The export must leave the same window active and the same number of windows open.
            Assert.Equal(window, Window.ActiveWindow);
            Assert.Equal(windows, Window.AllWindows.Count);
        }

        [Fact]
        public void DxfWritesTheSheetsCurvesIntoTheChosenFolderAndItsDxfSubFolder()
        {
            var doc = Sample(out string folder);
            var plate = doc.Parts.First(p => p.Name == "Plaque");
            // A line added to Plaque gives its sheet a LINE entity. The assembly sheet contains
            // one too, while Support-F1 has none.
            DesignCurve.Create(plate, CurveSegment.Create(Point.Create(0, 0, 0), Point.Create(0.2, 0, 0)));
            string chosen = AddInHost.NewFolder(), dxf = chosen + "\\DXF";
            // Chosen folder plus subfolder: the files must land in dxf, and the sample folder must
            // stay free of exports.
            var boxes = Run("export_dxf", "radioButtonFilePath=False radioButtonChooseFolder=True checkBoxSubFolder=True TextBoxPathFolder=" + chosen);
            Assert.Equal(new[] { Summary(4, 3, 3) }, boxes);
            Assert.Equal("Assemblage-F1.dxf Plaque-F1.dxf Support-F1.dxf", Files(dxf));
            var lines = File.ReadAllLines(Path.Combine(dxf, "Plaque-F1.dxf"));
            // The file begins with an ENTITIES section whose first entity is the LINE, and it ends
            // with ENDSEC and EOF.
            Assert.Equal(new[] { "0", "SECTION", "2", "ENTITIES", "0", "LINE" }, lines.Take(6));
            Assert.Equal(new[] { "0", "ENDSEC", "0", "EOF" }, lines.Skip(lines.Length - 4));
            Assert.Contains("LINE", File.ReadAllLines(Path.Combine(dxf, "Assemblage-F1.dxf")));
            Assert.DoesNotContain("LINE", File.ReadAllLines(Path.Combine(dxf, "Support-F1.dxf")));
            Assert.Equal("", Files(folder));
        }

        [Fact]
        public void StepExportsEachPartWithBodiesOnceAndRemovesItsMarks()
        {
            var doc = Sample(out string folder);
            // STEP export shows no box, so Run returns an empty list.
            Assert.Empty(Run("export_stp", ""));
            Assert.Equal("Assemblage.stp Plaque.stp Support.stp", Files(folder));
            Assert.Equal(new[] { "STEP", "NAME Plaque", "BODY Tôle" }, File.ReadAllLines(Path.Combine(folder, "Plaque.stp")));
            Assert.Equal(new[] { "STEP", "NAME Assemblage", "BODY Axe", "BODY Tôle", "BODY Socle" }, File.ReadAllLines(Path.Combine(folder, "Assemblage.stp")));
            // After a successful run no part may still carry the expSTEP property.
            Assert.False(Marked(doc, "expSTEP"));
            // an export that fails partway leaves no mark behind
            Assert.ThrowsAny<IOException>(() => Run("export_stp", "radioButtonFilePath=False radioButtonChooseFolder=True TextBoxPathFolder=" + Path.Combine(folder, "missing")));
            Assert.False(Marked(doc, "expSTEP"));
        }

        [Fact]
        public void IgesExportsTheSelectedComponents()
        {
            var doc = Sample(out string folder);
            // Only the two selected components are exported; no assembly file is written.
            Assert.Empty(Run("export_iges", "", Comp(doc, "Plaque"), Comp(doc, "Support")));
            Assert.Equal("Plaque.igs Support.igs", Files(folder));
            Assert.Equal(new[] { "IGES", "NAME Support", "BODY Socle" }, File.ReadAllLines(Path.Combine(folder, "Support.igs")));
        }

        [Fact]
        public void StlComponentExportsEachSelectedComponentNamedAfterIt()
        {
            var doc = Sample(out string folder);
            var sub = Part.Create(doc, "Sous-ensemble");
            Component.Create(sub, Comp(doc, "Support").Template);
            var subComp = Component.Create(doc.MainPart, sub);
            // The Support occurrence nested in the sub-assembly is selected, yet its file is still
            // named Support.stl after the component.
            Assert.Empty(Run("ExportSTLcomponent", "", Comp(doc, "Plaque"), subComp.Content.Components.First()));
            Assert.Equal("Plaque.stl Support.stl", Files(folder));
            Assert.Equal(new[] { "STL", "NAME Plaque", "BODY Tôle" }, File.ReadAllLines(Path.Combine(folder, "Plaque.stl")));
        }

        [Fact]
        public void StlSelectionExportsTheSelectedComponentAndTheSelectedBodyCopiedIntoANewDocument()
        {
            var doc = Sample(out string folder);
            var window = Window.ActiveWindow;
            var plate = Comp(doc, "Plaque");
            var boxes = Run("ExportSTLselection", "", plate.Content.Bodies.First(), Comp(doc, "Support"));
            Assert.Empty(boxes);
            // These files are read at folder + "\" + name, and the body copy's file joins the
            // component and body names: Plaque_Tôle.
            Assert.Equal(new[] { "STL", "NAME Support", "BODY Socle" }, File.ReadAllLines(Beside(folder, "Support.stl")));
            var lines = File.ReadAllLines(Beside(folder, "Plaque_Tôle.stl"));
            // The copied body appears as Temp. The second line is not checked.
            Assert.Equal(new[] { "STL", "BODY Temp" }, new[] { lines[0], lines[2] });
            // The extra document must not leave its window active.
            Assert.Equal(window, Window.ActiveWindow);
        }

        [Fact]
        public void StlComponentWithNothingSelectedExportsTheActivePart()
        {
            var doc = Sample(out string folder);
            // Opening a window on Plaque makes it the active part. The window is closed at the end
            // so the sample's window is active again.
            Window.Create(doc.Parts.First(p => p.Name == "Plaque"), true);
            Assert.Empty(Run("ExportSTLcomponent", ""));
            Assert.Equal(new[] { "STL", "NAME Plaque", "BODY Tôle" }, File.ReadAllLines(Beside(folder, "Plaque.stl")));
            Window.ActiveWindow.Close();
        }

        /// <summary>
        /// Two more sheets named Plaque-F1 create duplicates. With radioButtonDoublons only the
        /// repeats get "-FeuilleN", N being the sheet's position (2 and 3). With radioButtonTous
        /// every sheet is numbered, 1 to 5.
        /// </summary>
        [Theory]
        [InlineData("export_pdf", "checkBoxDispalyName=True checkBoxAddAssemblyName=True checkBoxReplaceFeuilleNameByComp=True",
            "A-001-Assemblage-F1.pdf A-001-Plaque-F1.pdf A-001-S-100-Support-F1.pdf")]
        [InlineData("export_pdf", "checkBoxAddAssemblyName=True checkBoxAddFeuilleFileNumber=True radioButtonTous=True",
            "Assemblage-Assemblage-F1-Feuille1.pdf Assemblage-Plaque-F1-Feuille2.pdf Assemblage-Plaque-F1-Feuille3.pdf Assemblage-Plaque-F1-Feuille4.pdf Assemblage-Support-Feuille5.pdf")]
        [InlineData("export_dxf", "checkBoxDispalyName=True checkBoxAddAssemblyName=True checkBoxReplaceFeuilleNameByComp=True",
            "A-001-Assemblage-F1.dxf A-001-Plaque-F1.dxf S-100-Support-F1.dxf")]
        [InlineData("export_dxf", "checkBoxAddFeuilleFileNumber=True radioButtonDoublons=True",
            "Assemblage-F1.dxf Plaque-F1.dxf Plaque-F1-Feuille2.dxf Plaque-F1-Feuille3.dxf Support-F1.dxf")]
        [InlineData("export_pdf", "checkBoxAddFeuilleFileNumber=True radioButtonDoublons=True",
            "Assemblage-F1.pdf Plaque-F1.pdf Plaque-F1-Feuille2.pdf Plaque-F1-Feuille3.pdf Support.pdf")]
        public void SheetFilesAreNamedAfterTheOptions(string command, string settings, string expected)
        {
            var doc = Sample(out string folder);
            AddSheet(doc, "Plaque-F1", doc.Parts.First(p => p.Name == "Plaque"));
            AddSheet(doc, "Plaque-F1", doc.Parts.First(p => p.Name == "Plaque"));
            Run(command, settings);
            Assert.Equal(Sorted(expected), Files(folder));
        }

        [Theory]
        [InlineData("export_pdf", "InternalPDF=False", "Support.pdf")]
        [InlineData("export_dxf", "ExternalDXF=False", "Assemblage-F1.dxf Plaque-F1.dxf")]
        public void InternalAndExternalSheetsAreExportedOnRequest(string command, string settings, string expected)
        {
            // InternalPDF=False leaves only the external Support sheet, while ExternalDXF=False
            // leaves only the other two sheets.
            Sample(out string folder);
            Run(command, settings);
            Assert.Equal(expected, Files(folder));
        }

        [Fact]
        public void SheetsWithForbiddenCharactersAreListedAndNotExported()
        {
            var doc = Sample(out string folder);
            var plate = doc.Parts.First(p => p.Name == "Plaque");
            // Three bad names: two sheets with a view and "Vue|1" without. All are counted, giving
            // 7 = 4 + 3, but only the two with a view are listed as invalid.
            AddSheet(doc, "Coupe A/B", plate);
            AddSheet(doc, "Détail?", plate);
            AddSheet(doc, "Vue|1", null);
            var boxes = Run("export_pdf", "");
            Assert.Equal(new[] { Summary(7, 3, 3, "Coupe A/B", "Détail?") }, boxes);
            Assert.Equal("Assemblage-F1.pdf Plaque-F1.pdf Support.pdf", Files(folder));
        }

        [Fact]
        public void AnsweringNoToTheSheetCountWarningExportsNothing()
        {
            Sample(out string folder);
            var cmd = AddInHost.Command("export_dxf");
            // A threshold of 4 equals the sample's four sheets, so the warning box appears, and
            // answering No must export nothing.
            Settings.Default.textBoxWarningNumberSheet = "4";
            var boxes = AddInHost.Answering("No", () => cmd.Execute());
            Assert.Equal(new[] { "Avertissement - mises en plan : 4: Le nombre de mises en plan atteint le seuil d'avertissement. Continuer l'export ?" }, boxes);
            Assert.Equal("", Files(folder));
        }

        [Theory]
        [InlineData("export_pdf", ": Enregistrez le document avant de l'exporter.")]
        [InlineData("ExportSTLselection", ": Le fichier doit être sauvegardé afin de continuer.")]
        public void AnUnsavedDocumentGivesTheSaveMessageAndNoFile(string command, string message)
        {
            // A new document that is never saved, holding one small body to select.
            var doc = Document.Create();
            DesignBody.Create(doc.MainPart, "Bloc", Example.SampleDocument.Box(0.01, 0.01, 0.01));
            var culture = Thread.CurrentThread.CurrentCulture;
            // The culture is switched to fr-FR for the run. The finally block restores it and
            // closes the new document's window.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                Assert.Equal(new[] { message }, Run(command, "", doc.MainPart.Bodies.First()));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Window.ActiveWindow.Close();
            }
            // The command must not have saved the document.
            Assert.Equal("", doc.Path);
        }

        [Theory]
        [InlineData("export_pdf")]
        [InlineData("export_dxf")]
        [InlineData("export_stp")]
        [InlineData("export_iges")]
        [InlineData("ExportSTLcomponent")]
        [InlineData("test_script")]
        public void ALicensedCommandRunWithNoDocumentOpenDoesNothing(string command)
        {
            // With every window closed there is no document, and the command must show no box.
            foreach (var window in Window.AllWindows) window.Close();
            Assert.Empty(AddInHost.Answering("OK", () => AddInHost.Command(command).Execute()));
        }

        [Theory]
        [InlineData("export_iges")]
        [InlineData("ExportSTLcomponent")]
        public void ASelectionThatIsNotAComponentGivesItsMessage(string command)
        {
            var doc = Sample(out string folder);
            // Selecting a face instead of a component gives the message and writes no file.
            var boxes = Run(command, "", Comp(doc, "Plaque").Content.Bodies.First().Faces.First());
            Assert.Equal(new[] { NotAComponent }, boxes);
            Assert.Equal("", Files(folder));
        }

        [Fact]
        public void SelectedComponentsLimitTheSheetsToTheExternalOnesDocuments()
        {
            var doc = Sample(out string folder);
            // With both components selected only the Support sheet is counted and exported, and
            // checkBoxReplaceFeuilleNameByComp prefixes its file with the component name.
            var boxes = Run("export_pdf", "checkBoxReplaceFeuilleNameByComp=True", Comp(doc, "Plaque"), Comp(doc, "Support"));
            Assert.Equal(new[] { Summary(1, 1, 1) }, boxes);
            Assert.Equal("Support-Support-F1.pdf", Files(folder));
        }

        [Fact]
        public void ASelectedComponentGeneralExportsTheSheetsOfItsPartsComponents()
        {
            var doc = Sample(out string folder);
            var sub = Part.Create(doc, "Sous-ensemble");
            var bloc = Part.Create(doc, "Bloc");
            Component.Create(bloc, Comp(doc, "Support").Template);
            Component.Create(sub, bloc);
            var subComp = Component.Create(doc.MainPart, sub);
            var blocOccurrence = subComp.Content.Components.First();
            // The nested Bloc occurrence is a ComponentGeneral. Selecting it exports the sheet of
            // the Support component inside Bloc.
            Assert.Equal("ComponentGeneral", blocOccurrence.GetType().Name);
            Run("export_dxf", "", blocOccurrence);
            Assert.Equal("Support-F1.dxf", Files(folder));
        }

        /// <summary>
        /// Each case changes Plaque's name or type. InternalSTEP=False drops Plaque. A Sheet part
        /// is exported only with Export_STEPsheet. checkBoxDispalyName renames the assembly and
        /// Support files. An Unfolded part is skipped by IGES and STEP alike, whether named Déplié
        /// or Unfolded.
        /// </summary>
        [Theory]
        [InlineData("export_stp", "InternalSTEP=False", "Plaque", PartType.Rigid, "Assemblage.stp Support.stp")]
        [InlineData("export_stp", "Export_STEPsheet=True", "Plaque", PartType.Sheet, "Plaque.stp")]
        [InlineData("export_stp", "checkBoxDispalyName=True", "Plaque", PartType.Rigid, "A-001.stp Plaque.stp S-100.stp")]
        [InlineData("export_iges", "", "Déplié", PartType.Unfolded, "Assemblage.igs Support.igs")]
        [InlineData("export_stp", "", "Unfolded", PartType.Unfolded, "Assemblage.stp Support.stp")]
        public void StepAndIgesExportThePartsThatTheOptionsAndNamesLetThrough(string command, string settings, string plateName, PartType plateType, string expected)
        {
            var doc = Sample(out string folder);
            var plate = doc.Parts.First(p => p.Name == "Plaque");
            plate.Name = plateName;
            plate.Type = plateType;
            Run(command, settings);
            Assert.Equal(Sorted(expected), Files(folder));
        }

        [Fact]
        public void IgesSkipsAPartAlreadyMarkedAndRemovesEveryMark()
        {
            var doc = Sample(out string folder);
            // Support is marked beforehand, so it is skipped, and its mark must still be gone
            // after the run.
            CustomPartProperty.Create(Comp(doc, "Support").Template, "expIGES", "Oui");
            Assert.Empty(Run("export_iges", ""));
            Assert.Equal("Assemblage.igs Plaque.igs", Files(folder));
            Assert.False(Marked(doc, "expIGES"));
            // an export that fails partway leaves no mark behind
            Assert.ThrowsAny<IOException>(() => Run("export_iges", "radioButtonFilePath=False radioButtonChooseFolder=True TextBoxPathFolder=" + Path.Combine(folder, "missing")));
            Assert.False(Marked(doc, "expIGES"));
        }

        [Fact]
        public void StepExportsTheAssemblyAndTheComponentsOfTheSelectedFaces()
        {
            var doc = Sample(out string folder);
            var face = Comp(doc, "Support").Content.Bodies.First().Faces.First();
            var mainPartFace = doc.MainPart.Bodies.First().Faces.First();
            // With Export_AsmSTEP, a Support face and a face of the main part's own body give the
            // assembly and Support files but no Plaque file.
            Assert.Empty(Run("export_stp", "Export_AsmSTEP=True", face, mainPartFace));
            Assert.Equal("Assemblage.stp Support.stp", Files(folder));
        }
    }
}
