/*
 * Checks two analysis controls placed on one face of an extruded square. FaceSizeControl is
 * created straight from the face. MeshFaceStyleControl is wrapped around an
 * AnalysisMeshFaceStyleControl subject. Each test then reads the control's occurrence through a
 * component of the main part and checks that it leads back to the master face.
 */
using System.Linq;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Analysis;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Modeler;
using OblaLio.Commands;
using Xunit;

namespace Tests
{
    public class AnalysisTests
    {
        /// <summary>
        /// Extrudes a 1 by 1 square in the world XY plane by a height of 1 and returns the first
        /// face of the resulting body.
        /// </summary>
        static DesignFace BoxFace(Part part)
        {
            Point a = Point.Create(0, 0, 0), b = Point.Create(1, 0, 0), c = Point.Create(1, 1, 0), d = Point.Create(0, 1, 0);
            var square = new ITrimmedCurve[] { CurveSegment.Create(a, b), CurveSegment.Create(b, c), CurveSegment.Create(c, d), CurveSegment.Create(d, a) };
            return DesignBody.Create(part, "Box", Body.ExtrudeProfile(Plane.Create(Frame.World), square, 1)).Faces.First();
        }

        [Fact]
        public void FaceSizeControlIsCreatedOnAFaceAndKeepsItsElementSize()
        {
            var document = Document.Create();
            var part = Part.Create(document, "Plate");
            var face = BoxFace(part);
            var control = FaceSizeControl.Create(face);
            Assert.Equal(part, control.Parent);
            Assert.Equal(new IDesignFace[] { face }, ((IFaceSizeControl)control).Faces);
            // ElementSize starts null until a value is set.
            Assert.Null(control.ElementSize);
            control.ElementSize = 0.002;
            Assert.Equal(0.002, control.ElementSize);

            // The occurrence must report the same element size and map its single face back to the
            // master face.
            var occurrence = Assert.IsType<FaceSizeControlGeneral>(control.GetOccurrence(Component.Create(document.MainPart, part)));
            Assert.Equal(0.002, occurrence.ElementSize);
            Assert.Equal(face, occurrence.Faces.Single().Master);
        }

        [Fact]
        public void MeshFaceStyleControlShowsItsFacesInItsPartAndThroughComponents()
        {
            var document = Document.Create();
            var part = Part.Create(document, "Plate");
            var face = BoxFace(part);
            // The subject is built from the unwrapped part and face, and Wrap then exposes it as
            // the API control whose Parent and Faces are checked.
            var subject = AnalysisMeshFaceStyleControl.Create(Part.Unwrap("part", part), new[] { DesignFaceGeneral.Unwrap("face", face) });
            var control = MeshFaceStyleControl.Wrap(subject);
            Assert.Equal(part, control.Parent);
            Assert.Equal(new IDesignFace[] { face }, ((IMeshFaceStyleControl)control).Faces);

            var occurrence = Assert.IsType<MeshFaceStyleControlGeneral>(control.GetOccurrence(Component.Create(document.MainPart, part)));
            Assert.Equal(face, occurrence.Faces.Single().Master);
            // The occurrence's Master must compare equal to the wrapper it came from.
            Assert.Equal(control, occurrence.Master);
        }
    }
}
