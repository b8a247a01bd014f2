using System.Collections.Generic;
using System.IO;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Modeler;

namespace Example
{
    /// <summary>The sample that the example opens: an assembly with internal and external components.</summary>
    public static class SampleDocument
    {
        /// <summary>
        /// Saves in the folder the external document S-100 (main part Support: a box; sheet Support-F1)
        /// and the assembly A-001 (main part Assemblage: a cylinder; components of its internal part
        /// Plaque, a plate with a hole, and of Support; sheets Assemblage-F1 and Plaque-F1 with views,
        /// Brouillon without). The assembly's window is active.
        /// </summary>
        public static Document Build(string folder)
        {
            var support = Document.Create();
            support.MainPart.Name = "Support";
            DesignBody.Create(support.MainPart, "Socle", Box(0.1, 0.06, 0.02));
            AddSheet(support, "Support-F1", support.MainPart);
            support.SaveAs(Path.Combine(folder, "S-100.scdoc"));

            var assembly = Document.Create();
            assembly.MainPart.Name = "Assemblage";
            var plate = Part.Create(assembly, "Plaque");
            DesignBody.Create(plate, "Tôle", Plate(0.2, 0.1, 0.002, 0.015));
            DesignBody.Create(assembly.MainPart, "Axe", Cylinder(0.01, 0.05));
            Component.Create(assembly.MainPart, plate);
            Component.Create(assembly.MainPart, support.MainPart);
            AddSheet(assembly, "Assemblage-F1", assembly.MainPart);
            AddSheet(assembly, "Plaque-F1", plate);
            AddSheet(assembly, "Brouillon", null);
            assembly.SaveAs(Path.Combine(folder, "A-001.scdoc"));
            return assembly;
        }

        static void AddSheet(Document document, string name, Part shown)
        {
            var sheet = DrawingSheet.Create(document, 0.297, 0.21);
            sheet.Name = name;
            if (shown != null) DrawingView.Create(sheet, shown);
        }

        static Plane Base => Plane.Create(Frame.World);

        static List<ITrimmedCurve> Rectangle(double width, double length)
        {
            var corners = new[] { Point.Create(0, 0, 0), Point.Create(width, 0, 0), Point.Create(width, length, 0), Point.Create(0, length, 0) };
            var loop = new List<ITrimmedCurve>();
            for (int i = 0; i < 4; i++) loop.Add(CurveSegment.Create(corners[i], corners[(i + 1) % 4]));
            return loop;
        }

        public static Body Box(double width, double length, double height)
        {
            return Body.ExtrudeProfile(Base, Rectangle(width, length), height);
        }

        /// <summary>A plate with a round hole in its middle.</summary>
        public static Body Plate(double width, double length, double thickness, double holeRadius)
        {
            var profile = Rectangle(width, length);
            profile.Add(CurveSegment.Create(Circle.Create(Frame.Create(Point.Create(width / 2, length / 2, 0), Direction.DirX, Direction.DirY), holeRadius)));
            return Body.ExtrudeProfile(Base, profile, thickness);
        }

        public static Body Cylinder(double radius, double height)
        {
            return Body.ExtrudeProfile(Base, new List<ITrimmedCurve> { CurveSegment.Create(Circle.Create(Frame.World, radius)) }, height);
        }
    }
}
