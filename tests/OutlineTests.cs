/*
 * Tests the commands that write flat outlines to DXF (NormalDrawCurves, NormalDrawCurvesSheet,
 * SaveAsDXF) by reading the written file back. ReadDxf turns the file into sorted, rounded entity
 * strings, so the comparison ignores entity order and float noise. SaveAs answers the save dialog
 * and reports which file type it offered; data recorded in an ExecutionContext skips that dialog.
 * Besides the geometry, the tests check that the commands rebuild the bodies with the same name,
 * colour and face count, leave no new curves behind, restore the view projection and keep the
 * bodies when the export fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Example;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Examples;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Modeler;
using Xunit;
using Point = OblaLio.Api.V242.Geometry.Point;

namespace Tests
{
    /// <summary>The flat outlines (NormalDrawCurves, NormalDrawCurvesSheet) and SaveAsDXF, read back from their DXF.</summary>
    public class OutlineTests
    {
        const string DxfFilter = "AutoCAD DXF files (*.dxf)";

        /// <summary>The 0.2 x 0.1 plate's face in the world frame: its four sides and its hole.</summary>
        static readonly string[] PlateOutline =
        {
            "CIRCLE 0.1,0.05,0 r0.015", "LINE 0,0,0 0.2,0,0", "LINE 0,0.1,0 0,0,0", "LINE 0.2,0,0 0.2,0.1,0", "LINE 0.2,0.1,0 0,0.1,0"
        };

        /// <summary>The DXF's entities, one string each: "LINE start end" or "CIRCLE centre rRadius".</summary>
        static string[] ReadDxf(string path)
        {
            // DXF alternates a group-code line with a value line, so i steps by two. Code 0 starts
            // an entity, and codes 10 and above hold numbers; codes below 10 are skipped.
            var lines = File.ReadAllLines(path);
            var entities = new List<(string Type, Dictionary<int, double> Values)>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                int code = int.Parse(lines[i]);
                if (code == 0) entities.Add((lines[i + 1], new Dictionary<int, double>()));
                else if (code >= 10) entities.Last().Values[code] = double.Parse(lines[i + 1], CultureInfo.InvariantCulture);
            }
            // Rounds to 6 places; adding 0.0 turns −0 into 0, so mirrored points print the same.
            string N(double value) => (Math.Round(value, 6) + 0.0).ToString(CultureInfo.InvariantCulture);
            // A point's x, y and z sit at code, code + 10 and code + 20: 10/20/30 for a start or
            // centre, 11/21/31 for an end.
            string P(Dictionary<int, double> v, int code) => N(v[code]) + "," + N(v[code + 10]) + "," + N(v[code + 20]);
            // Only LINE and CIRCLE are kept; the ordinal sort makes the result independent of the
            // order the entities were written.
            return entities.Where(e => e.Type == "LINE" || e.Type == "CIRCLE")
                .Select(e => e.Type == "LINE" ? "LINE " + P(e.Values, 10) + " " + P(e.Values, 11) : "CIRCLE " + P(e.Values, 10) + " r" + N(e.Values[40]))
                .OrderBy(s => s, StringComparer.Ordinal).ToArray();
        }

        /// <summary>Answers the save dialog with the file name; gives back the file type it offered.</summary>
        static string SaveAs(string fileName, Action action)
        {
            string offered = null;
            AddInHost.Answering(form =>
            {
                // The first combo box shows the offered file type and the second takes the file
                // name.
                var combos = AddInHost.AllControls(form).OfType<ComboBox>().ToArray();
                offered = combos[0].Text;
                combos[1].Text = fileName;
                return "Save";
            }, action);
            return offered;
        }

        static void Select(IDocObject face) { Window.ActiveWindow.ActiveContext.Selection = new[] { face }; }

        [Fact]
        public void NormalDrawCurvesWritesTheFaceOutlineAndRebuildsTheBodyInItsComponent()
        {
            var command = AddInHost.Command("NormalDrawCurves");
            string folder = AddInHost.NewFolder();
            var document = SampleDocument.Build(folder);
            var plate = document.MainPart.Components.Single(c => c.Template.Name == "Plaque").Content.Bodies.Single();
            plate.Master.SetColor(null, Color.SteelBlue);
            // The only face with 5 edges is the big face: four sides plus the hole.
            Select(plate.Faces.First(f => f.Edges.Count == 5));
            Window.ActiveWindow.SetProjection(ViewProjection.Front, false, false);
            // Kept so the test can check that the command restores the front view afterwards.
            var front = Window.ActiveWindow.Projection;
            var context = new ExecutionContext();

            // "plaque" gets a .dxf extension when saved.
            Assert.Equal(DxfFilter, SaveAs(Path.Combine(folder, "plaque"), () => command.Execute(context)));

            // the longest edge is a side, so the outline stays in the world frame
            Assert.Equal(PlateOutline, ReadDxf(Path.Combine(folder, "plaque.dxf")));
            Assert.Empty(document.MainPart.Curves);
            var rebuilt = document.Parts.Single(p => p.Name == "Plaque").Bodies.Single();
            // The body is rebuilt in the Plaque part with its name, its colour and all 7 faces (6
            // box faces plus the hole's wall).
            Assert.Equal(("Tôle", (Color?)Color.SteelBlue, 7), (rebuilt.Name, rebuilt.GetColor(null), rebuilt.Faces.Count));
            Assert.Equal(new[] { "Axe" }, document.MainPart.Bodies.Select(b => b.Name));
            Assert.Equal(front, Window.ActiveWindow.Projection);
            // The chosen file name is recorded in the context's data, so a later run can replay
            // it.
            Assert.Equal(Path.Combine(folder, "plaque.dxf"), CommandData<ExportData>.FromString(context.Data).FileName);
        }

        [Fact]
        public void RecordedDataSkipsTheDialogAndACircularFaceIsLaidFlatOnItsCentreInTheMainPart()
        {
            var command = AddInHost.Command("NormalDrawCurves");
            var document = Document.Create();
            var cylinder = SampleDocument.Cylinder(0.02, 0.05);
            // Moved to (0.3,0.2,0.1), so the cylinder's top cap is at 0.1 + 0.05 = 0.15, the only
            // circular edge above 0.12.
            cylinder.Transform(Matrix.CreateTranslation(Vector.Create(0.3, 0.2, 0.1)));
            var body = DesignBody.Create(document.MainPart, "Axe", cylinder);
            body.SetColor(null, Color.Orange);
            var sketch = DesignCurve.Create(document.MainPart, CurveSegment.Create(Point.Create(0, 0, 0), Point.Create(0.01, 0, 0)));
            Select(body.Faces.First(f => f.Edges.Count == 1 && f.Edges.Single().Shape.StartPoint.Z > 0.12));
            string path = Path.Combine(AddInHost.NewFolder(), "axe.dxf");

            // The recorded path means no dialog is shown, so the "Cancel" answer is never used.
            var seen = AddInHost.Answering("Cancel", () => command.Execute(new ExecutionContext(new ExportData(WindowExportFormat.Dxf, path).ToString())));

            Assert.Empty(seen);
            // the part's own curve is exported where it is, and stays there
            Assert.Equal(new[] { "CIRCLE 0,0,0 r0.02", "LINE 0,0,0 0.01,0,0" }, ReadDxf(path));
            var rebuilt = document.MainPart.Bodies.Single();
            Assert.Equal(("Axe", (Color?)Color.Orange, 3), (rebuilt.Name, rebuilt.GetColor(null), rebuilt.Faces.Count));
            Assert.Equal(new[] { sketch }, document.MainPart.Curves);
            Assert.Equal(Point.Create(0.01, 0, 0), sketch.Shape.EndPoint);

            // an export that fails still rebuilds the body
            Select(rebuilt.Faces.First());
            string missing = Path.Combine(AddInHost.NewFolder(), "missing", "axe.dxf");
            // The folder "missing" does not exist, so writing fails with an IOException.
            Assert.ThrowsAny<IOException>(() => command.Execute(new ExecutionContext(new ExportData(WindowExportFormat.Dxf, missing).ToString())));
            Assert.Equal(("Axe", (Color?)Color.Orange), (document.MainPart.Bodies.Single().Name, document.MainPart.Bodies.Single().GetColor(null)));
            Assert.Equal(new[] { sketch }, document.MainPart.Curves);
        }

        /// <summary>
        /// Builds an unfolded main part with its own "Patte" body and a component whose "Flan" part
        /// holds the given bodies.
        /// </summary>
        static Document Unfolded(params (string Name, Body Shape)[] componentBodies)
        {
            var document = Document.Create();
            document.MainPart.Type = PartType.Unfolded;
            DesignBody.Create(document.MainPart, "Patte", SampleDocument.Box(0.05, 0.02, 0.002));
            var inner = Part.Create(document, "Flan");
            foreach (var (name, shape) in componentBodies) DesignBody.Create(inner, name, shape);
            Component.Create(document.MainPart, inner);
            return document;
        }

        [Fact]
        public void NormalDrawCurvesSheetWritesTheLargestFaceOfAllBodiesAndRebuildsThemInTheirParts()
        {
            var command = AddInHost.Command("NormalDrawCurvesSheet");
            // The 0.2 × 0.1 × 0.002 plate with a hole of radius 0.015 gives the same outline as
            // the sample plate.
            var document = Unfolded(("Tôle", SampleDocument.Plate(0.2, 0.1, 0.002, 0.015)));
            var flange = document.Parts.Single(p => p.Name == "Flan");
            flange.Bodies.Single().SetColor(null, Color.SteelBlue);
            // the part's own circle is longer than the outline's sides, but does not set the outline's frame
            var sketch = DesignCurve.Create(document.MainPart, CurveSegment.Create(Circle.Create(Frame.Create(Point.Create(0.5, 0.5, 0), Direction.DirZ), 0.05)));
            string path = Path.Combine(AddInHost.NewFolder(), "deplie.dxf");

            command.Execute(new ExecutionContext(new ExportData(WindowExportFormat.Dxf, path).ToString()));

            Assert.Equal(PlateOutline.Append("CIRCLE 0.5,0.5,0 r0.05").OrderBy(s => s, StringComparer.Ordinal), ReadDxf(path));
            // Both bodies come back in their own parts: Patte still without colour, Tôle still
            // SteelBlue.
            Assert.Equal(("Patte", (Color?)null), (document.MainPart.Bodies.Single().Name, document.MainPart.Bodies.Single().GetColor(null)));
            Assert.Equal(("Tôle", (Color?)Color.SteelBlue), (flange.Bodies.Single().Name, flange.Bodies.Single().GetColor(null)));
            Assert.Equal(new[] { sketch }, document.MainPart.Curves);
        }

        [Fact]
        public void ACancelledOrFailedSheetOutlineKeepsTheBodiesAndLeavesNoCurves()
        {
            var command = AddInHost.Command("NormalDrawCurvesSheet");
            var document = Unfolded();

            // Without recorded data, a Save As dialog is shown; cancelling it leaves the body and
            // adds no curves.
            var seen = AddInHost.Answering("Cancel", () => command.Execute());

            Assert.Equal(new[] { "Save As: " }, seen);
            Assert.Equal("Patte", document.MainPart.Bodies.Single().Name);
            Assert.Empty(document.MainPart.Curves);

            string missing = Path.Combine(AddInHost.NewFolder(), "missing", "deplie.dxf");
            // A failed write throws but still leaves the Patte body and no curves.
            Assert.ThrowsAny<IOException>(() => command.Execute(new ExecutionContext(new ExportData(WindowExportFormat.Dxf, missing).ToString())));
            Assert.Equal("Patte", document.MainPart.Bodies.Single().Name);
            Assert.Empty(document.MainPart.Curves);
        }

        [Fact]
        public void SaveAsDxfWritesTheActiveWindowsCurvesToTheChosenFile()
        {
            var command = AddInHost.Command("SaveAsDXF");
            var document = Document.Create();
            DesignCurve.Create(document.MainPart, CurveSegment.Create(Point.Create(0.01, 0, 0), Point.Create(0.31, 0.4, 0)));
            string path = Path.Combine(AddInHost.NewFolder(), "croquis");

            Assert.Equal(DxfFilter, SaveAs(path, () => command.Execute()));

            // The chosen name gets the .dxf extension, and the one line is written exactly where
            // it lies.
            Assert.Equal(new[] { "LINE 0.01,0,0 0.31,0.4,0" }, ReadDxf(path + ".dxf"));
        }
    }
}
