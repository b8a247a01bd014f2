/*
 * Tests the modeler helper classes (BodyMethods, FaceMethods, CurveMethods, FinMethods and others)
 * and the wrappers that turn internal modeler results into API objects. The static helpers build
 * small bodies by extruding closed profiles from the world XY plane, so every expected area,
 * length and point can be worked out by hand. Raw unwraps an API entity to its internal topology,
 * so a test can fill an internal result with it and then check that wrapping maps it back to the
 * same API object. Each test makes its own bodies and documents; the last one also feeds the
 * static NewBodies list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OblaLio;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Modeler;
using OblaLio.Api.V242.Unsupported;
using Xunit;
using CheckMessage = OblaLio.Api.V242.Modeler.CheckMessage;
using InspectOptions = OblaLio.Api.V242.Unsupported.InspectOptions;
using InspectResult = OblaLio.Api.V242.Unsupported.InspectResult;
using ITopology = OblaLio.Modeler.ITopology;
using KnitOptions = OblaLio.Api.V242.Unsupported.KnitOptions;
using Sc = OblaLio.Modeler;

namespace Tests
{
    public class ModelerTests
    {
        /// <summary>
        /// The z argument defaults to 0, so two-argument points lie in the world XY plane.
        /// </summary>
        static Point P(double x, double y, double z = 0) { return Point.Create(x, y, z); }

        /// <summary>
        /// Corners run (0,0) to (x,0) to (x,y) to (0,y) and back to the start, so the four segments
        /// close the loop that ExtrudeProfile needs.
        /// </summary>
        static ITrimmedCurve[] Rectangle(double x, double y)
        {
            return new ITrimmedCurve[] { CurveSegment.Create(P(0, 0), P(x, 0)), CurveSegment.Create(P(x, 0), P(x, y)), CurveSegment.Create(P(x, y), P(0, y)), CurveSegment.Create(P(0, y), P(0, 0)) };
        }

        /// <summary>
        /// Extrudes along the world Z axis, so Box(2, 1, 1) spans x 0..2, y 0..1 and z 0..1.
        /// </summary>
        static Body Box(double x, double y, double z) { return Body.ExtrudeProfile(Plane.Create(Frame.World), Rectangle(x, y), z); }

        static Body Cylinder(double radius, double height)
        {
            // One full circle centred on the origin gives a cylinder with two caps and one side
            // face, and only the two circular edges (3 faces, 2 edges in the save test).
            return Body.ExtrudeProfile(Plane.Create(Frame.World), new ITrimmedCurve[] { CurveSegment.Create(Circle.Create(Frame.World, radius)) }, height);
        }

        static DesignBody DesignBox(Part part) { return DesignBody.Create(part, "Box", Box(2, 1, 1)); }

        /// <summary>
        /// The internal ITopology whose Key the modeler id is compared against; "entity" is the
        /// argument name passed to Unwrap.
        /// </summary>
        static ITopology Raw(Topology entity) { return Topology.Unwrap("entity", entity); }

        [Fact]
        public void CombineSolidBodiesJoinsTheFacesOfTheToolsToTheTarget()
        {
            // The cylinder sits on the box corner at the origin and rises to z = 2, so it overlaps
            // the unit box and also sticks out above it.
            Body box = Box(1, 1, 1), cylinder = Cylinder(0.2, 2);
            var result = BodyMethods.CombineSolidBodies(new List<Body> { box, cylinder });
            // The target comes back alone: the box keeps its identity and gains faces from the
            // cylinder, while the tool body is deleted.
            Assert.Equal(new[] { box }, result);
            Assert.Equal(9, box.Faces.Count);
            Assert.True(cylinder.IsDeleted);
        }

        [Fact]
        public void CreateFromFacetsMakesOneTriangularFaceForEachThreeVertices()
        {
            // Six points give two triangles: (0,0,0),(1,0,0),(0,1,0) with area 1·1/2 = 0.5, and
            // the z = 1 triangle with legs 2 and area 2·2/2 = 2. Single checks that they end up in
            // one body.
            var body = BodyMethods.CreateFromFacets(new[] { P(0, 0), P(1, 0), P(0, 1), P(0, 0, 1), P(2, 0, 1), P(0, 2, 1) }).Single();
            // Rounding to 9 places absorbs floating-point error in the computed areas.
            Assert.Equal(new[] { 0.5, 2.0 }, body.Faces.Select(f => Math.Round(f.Area, 9)));
            // Each triangle keeps its own three edges, so 3 + 3 = 6.
            Assert.Equal(6, body.Edges.Count);
        }

        [Fact]
        public void ModelerIdsAndSavedBodiesNameEachBody()
        {
            Body box = Box(1, 1, 1), cylinder = Cylinder(1, 1);
            int id = BodyMethods.GetModelerId(box);
            Assert.Equal(id, Raw(box).Key.Value);
            Assert.NotEqual(id, BodyMethods.GetModelerId(box.Faces.First()));
            // A fresh GUID name keeps runs from overwriting each other's file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            BodyMethods.SaveBodies(new[] { box, cylinder }, BodySaveFormat.Text, path);
            // The text format writes one line per body: the unit box has 6 faces and 12 edges, and
            // the cylinder has 3 faces and 2 edges.
            Assert.Equal(new[] { "BODY " + id + " FACES 6 EDGES 12", "BODY " + BodyMethods.GetModelerId(cylinder) + " FACES 3 EDGES 2" }, File.ReadAllLines(path));
        }

        [Fact]
        public void KernelOnlyWorkLeavesTheBodyAsItIs()
        {
            // Each operation below is run on a valid unit box and must leave it unchanged.
            var body = Box(1, 1, 1);
            Assert.Equal(new[] { body }, BodyMethods.KnitBodies(new[] { body }, KnitOptions.MakeOptions()));
            Assert.Empty(BodyMethods.FindGaps(body));
            Assert.Empty(BodyMethods.InspectModel(body, new InspectOptions()).Issues);
            // On a plain Body, FindBadFaces gives null, but on a design body's shape it gives an
            // empty collection.
            Assert.Null(BodyMethods.FindBadFaces(body));
            Assert.Empty(BodyMethods.FindBadFaces(DesignBox(Document.Create().MainPart).Shape));
            // A null face set with a 0.1 offset still reports success and NoError, and the body
            // keeps its 6 faces.
            Assert.True(BodyMethods.OffsetBodyFaces(body, null, 0.1, out var error));
            Assert.Equal(OffsetErrorInfo.ErrorType.NoError, error.Error);
            Assert.Equal(6, body.Faces.Count);
            // with no plane given, the projection distance is measured from the curves
            var above = new ITrimmedCurve[] { CurveSegment.Create(P(0.2, 0.2, 2), P(0.8, 0.2, 2)), CurveSegment.Create(P(0.8, 0.2, 2), P(0.8, 0.8, 2)) };
            // The two segments lie at z = 2, above the top face at z = 1, and are projected along
            // -Z onto the box's faces; the expected result is empty.
            Assert.Empty(BodyMethods.ProjectPlanarLines(body.Faces, above, -Direction.DirZ));
        }

        [Fact]
        public void RecognitionFindsNothingOnAPlainPlate()
        {
            // A 4 × 2 × 0.1 plate with a hole of radius 0.5 in the middle at (2,1). None of the
            // recognisers should report it as a sheet hole, bolt hole or logo.
            var plate = Body.ExtrudeProfile(Plane.Create(Frame.World), Rectangle(4, 2).Append(CurveSegment.Create(Circle.Create(Frame.Create(P(2, 1), Direction.DirZ), 0.5))).ToList(), 0.1);
            Assert.Empty(BodyMethods.Recognition.FindSheetHoles(plate, 1e-5));
            Assert.Empty(BodyMethods.Recognition.FindBoltHoles(plate, 0.025, 1e-5));
            Assert.Empty(BodyMethods.Recognition.FindLogos(plate, 0, 1, 0.001, 1e-5));
            Assert.Empty(DesignBodyMethods.Recognition.FindBoltHoles(DesignBody.Create(Document.Create().MainPart, "Plate", plate), 0.025, 1e-5));
        }

        [Fact]
        public void InspectResultGroupsTheIssuesByType()
        {
            var faces = Box(1, 1, 1).Faces.ToList();
            var internalResult = new OblaLio.InspectResult();
            // Three issues: SliverFace on faces 0 and 1, and SelfIntersection on face 1.
            foreach (var (face, id) in new[] { (faces[0], CheckMessageID.SliverFace), (faces[1], CheckMessageID.SliverFace), (faces[1], CheckMessageID.SelfIntersection) })
                internalResult.AddIssue(new OblaLio.CheckMessage(new[] { Raw(face) }, CheckMessageType.Error, id, id.ToString()));

            var result = InspectResult.Wrap(internalResult);
            // IssueTypes lists each type once, in order of first appearance, even though
            // SliverFace occurs twice.
            Assert.Equal(new[] { CheckMessage.CheckMessageID.SliverFace, CheckMessage.CheckMessageID.SelfIntersection }, result.IssueTypes);
            Assert.Equal(2, result.IssuesOfType(CheckMessage.CheckMessageID.SliverFace).Count);
            // IssueEntities lists faces 0 and 1 once each and wraps them back to the original API
            // faces; face 1 carries 2 of the 3 issues.
            Assert.Equal(new Topology[] { faces[0], faces[1] }, result.IssueEntities);
            Assert.Equal(2, result.GetIssuesFor(faces[1]).Count);
            // Unwrapping gives the internal result back with all 3 issues.
            Assert.Equal(3, InspectResult.UnWrap(result).Issues.Count);
        }

        [Fact]
        public void OffsetErrorInfoWrapsTheModelersError()
        {
            var face = Box(1, 1, 1).Faces.First();
            // The internal error is filled directly, with one hint point and one raw face, so that
            // every field's mapping through Wrap can be checked.
            var internalInfo = new Sc.OffsetErrorInfo { Error = Sc.OffsetErrorInfo.ErrorType.CannotOffset, Message = "too far" };
            internalInfo.HintPoints.Add(P(1, 2, 3));
            internalInfo.ProblemEntities.Add(Raw(face));

            var info = OffsetErrorInfo.Wrap(internalInfo);
            Assert.Equal(OffsetErrorInfo.ErrorType.CannotOffset, info.Error);
            Assert.Equal("too far", info.Message);
            Assert.Equal(new[] { P(1, 2, 3) }, info.HintPoints);
            Assert.Equal(new Topology[] { face }, info.ProblemEntities);
        }

        [Fact]
        public void BooleanFailureInfoWrapsTargetsToolsAndFailure()
        {
            Body target = Box(1, 1, 1), tool = Cylinder(1, 1);
            // The target holds one raw edge and the tool holds a whole raw body.
            var internalInfo = new Sc.BooleanFailureInfo { ErrorType = Sc.BooleanFailure.NonManifoldTool, Notes = "touching" };
            internalInfo.TargetEntities.Add(Raw(target.Edges.First()));
            internalInfo.ToolEntities.Add(Raw(tool));
            internalInfo.ProblemPoints.Add(P(0, 0, 1));

            var info = BooleanFailureInfo.Wrap(internalInfo);
            Assert.Equal(BooleanException.BooleanFailureType.NonManifoldTool, info.ErrorType);
            // Entities joins the target entities and the tool entities, targets first, each
            // wrapped back to the API edge or body.
            Assert.Equal(new Topology[] { target.Edges.First(), tool }, info.Entities);
            Assert.Equal(new[] { P(0, 0, 1) }, info.ProblemPoints);
            Assert.Equal("touching", info.Notes);
        }

        [Fact]
        public void SweepOutcomeWrapsTheErrorAndTheSweptBody()
        {
            var body = Box(1, 1, 1);
            var failure = new Sc.SweepFailureInfo { ErrorCode = Sc.SweepError.SelfIntersect, Notes = "fold" };
            // Success depends on the failure info: with a failure set it is false even though a
            // body is present; with null failure it is true; with a null body and a plain
            // FailureInfo it is false.
            var outcome = SweepOutcome.Wrap(new Sc.SweepOutcome(Body.Unwrap("body", body), failure) { HasWarnings = true });
            Assert.False(outcome.Success);
            Assert.Equal(SweepOutcome.ErrorType.SelfIntersect, outcome.ErrorCode);
            // The wrapped result is the very same API body that was unwrapped, not a new wrapper.
            Assert.Same(body, outcome.ResultBody);
            Assert.True(outcome.HasWarnings);
            Assert.Equal("fold", outcome.Notes);
            Assert.True(SweepOutcome.Wrap(new Sc.SweepOutcome(Body.Unwrap("body", body), null)).Success);
            Assert.False(SweepOutcome.Wrap(new Sc.SweepOutcome(null, new Sc.FailureInfo())).Success);
            // A unit square swept up a straight unit line along Z succeeds.
            Assert.True(BodyMethods.SweepChain(Rectangle(1, 1), new[] { CurveSegment.Create(P(0, 0), P(0, 0, 1)) }, SweepOptions.Create()).Success);
        }

        [Fact]
        public void FindCurveLengthMeasuresLinesAndCircleArcs()
        {
            // A 3-4-5 line: parameters 0..5 cover its whole length of 5, so on a line the
            // parameter runs with length.
            var line = CurveSegment.Create(P(0, 0), P(3, 4)).Geometry;
            Assert.Equal(5, CurveMethods.FindCurveLength(line, 0, 5), 9);
            var circle = Circle.Create(Frame.World, 2);
            // On a radius-2 circle the parameter is an angle: 0..π/2 gives 2·π/2 = π.
            Assert.Equal(Math.PI, CurveMethods.FindCurveLength(circle, 0, Math.PI / 2), 9);
            var parameters = CurveMethods.FindCurveParamsAtLengths(circle, 0, new[] { Math.PI });
            // Going the other way, length π from parameter 0 lands at π/2; Second holds the
            // parameter.
            Assert.Equal(Math.PI / 2, parameters.Single().Second, 9);
        }

        [Fact]
        public void FaceMethodsFindTheCylindersRadiusAndKeepTags()
        {
            // The last face of the extruded cylinder is its curved side, which has radius 0.3; a
            // planar box face gives no radius.
            var side = Cylinder(0.3, 1).Faces.Last();
            Assert.Equal(0.3, FaceMethods.FindMinRadius(side).Single().First, 9);
            Assert.Empty(FaceMethods.FindMinRadius(Box(1, 1, 1).Faces.First()));

            Assert.True(FaceMethods.SetTagAttribute(side, "hole"));
            string tag = null;
            Assert.True(FaceMethods.GetTagAttribute(side, ref tag));
            Assert.Equal("hole", tag);
            var designFace = DesignBox(Document.Create().MainPart).Shape.Faces.First();
            // Tags work only on plain Body faces: setting one on a design face throws
            // ArgumentException, and cleaning it returns false.
            Assert.Throws<ArgumentException>(() => FaceMethods.SetTagAttribute(designFace, "x"));
            Assert.False(FaceMethods.CleanTagAttribute(designFace));
            Assert.True(FaceMethods.CleanTagAttribute(side));
            // After CleanTagAttribute, GetTagAttribute reports that there is no tag.
            Assert.False(FaceMethods.GetTagAttribute(side, ref tag));
        }

        [Fact]
        public void FaceSampleGridEvaluatesTheFaceOverItsRange()
        {
            // Face 1 of the 2 × 1 × 1 box is the top at z = 1, as the corner point and +Z normal
            // below confirm.
            var top = Box(2, 1, 1).Faces.ElementAt(1);
            var grid = FaceMethods.FindFaceSampleGrid(top, 2, 1);
            // Counts 2 and 1 give 3 rows of 2 points each, that is count + 1 samples per
            // direction.
            Assert.Equal(new[] { 2, 2, 2 }, grid.Select(row => row.Count));
            // Rows step along x by 2/2 = 1 and columns along y by 1/1 = 1, so grid[2][1] is
            // (2,1,1) and grid[1][0] is (1,0,1).
            var corner = grid[2][1];
            Assert.Same(top, corner.Face);
            Assert.True(corner.HasPoint);
            Assert.Equal(P(2, 1, 1), corner.Point);
            Assert.Equal(Direction.DirZ, corner.Normal);
            Assert.Equal(P(1, 0, 1), grid[1][0].Point);
        }

        [Fact]
        public void InspectOptionsLevelsCheckMoreAndKnitOptionsRoundTrip()
        {
            // Levels 10, 30 and 50 turn on more checks in turn: self-intersections from 30, G1
            // discontinuities only at 50.
            InspectOptions minimum = InspectOptions.MakeOptions(10), medium = InspectOptions.MakeOptions(30), aggressive = InspectOptions.MakeOptions(50);
            Assert.False(minimum.CheckSelfIntersections);
            Assert.True(medium.CheckSelfIntersections && !medium.FindG1Discontinuities);
            Assert.True(aggressive.FindG1Discontinuities);
            // The round trip through the internal options is checked by comparing ToString output.
            Assert.Equal(aggressive.ToString(), InspectOptions.Wrap(InspectOptions.UnWrap(aggressive)).ToString());

            var knit = KnitOptions.MakeOptions();
            // MakeOptions starts from the internal defaults; changed values must survive the round
            // trip.
            Assert.Equal(new Sc.KnitOptions().Tolerance, knit.Tolerance);
            knit.Tolerance = 0.01;
            knit.AllowNonManifold = true;
            Assert.Equal(knit.ToString(), KnitOptions.Wrap(KnitOptions.UnWrap(knit)).ToString());
        }

        [Fact]
        public void GetMirrorMirrorsAPointAcrossThePlane()
        {
            var mirror = MatrixMethods.GetMirror(Plane.Create(Frame.Create(P(0, 0, 1), Direction.DirZ)));
            // Across the plane z = 1, z becomes 2·1 − 3 = −1 and x and y stay the same.
            Assert.Equal(P(1, 2, -1), mirror * P(1, 2, 3));
            var slanted = MatrixMethods.GetMirror(Plane.Create(Frame.Create(P(0, 0, 0), Direction.Create(1, -1, 0))));
            // Normal (1,−1,0) through the origin is the plane x = y, so mirroring swaps x and y:
            // (1,2,5) becomes (2,1,5).
            Assert.Equal(P(2, 1, 5), slanted * P(1, 2, 5));
        }

        [Fact]
        public void PartMethodsSuppressConfigurationsAndSeeGroups()
        {
            var part = Document.Create().MainPart;
            PartMethods.SuppressActiveConfiguration(part, true);
            // The flag is stored on the internal part through IConfigurable.
            Assert.True(((IConfigurable)Part.Unwrap("part", part)).SuppressActiveConfiguration);

            Assert.False(PartMethods.HasGroups(part));
            // An empty selection table does not count as a group; adding one named selection does.
            var table = Part.Unwrap("part", part).Add(new SelectionTableNode());
            Assert.False(PartMethods.HasGroups(part));
            table.Add(new NamedSelectionNode { Name = "Holes" });
            Assert.True(PartMethods.HasGroups(part));
        }

        [Fact]
        public void ToPathThenFromPathGivesTheObjectBack()
        {
            var document = Document.Create();
            var inner = Part.Create(document, "Inner");
            var body = DesignBox(inner);
            var component = Component.Create(document.MainPart, inner);
            // The face is reached through the component, so it is an occurrence
            // (DesignFaceGeneral) rather than the inner part's own face.
            var face = component.Content.Bodies.Single().Faces.First();
            Assert.Equal("DesignFaceGeneral", face.GetType().Name);

            // The path must resolve back to the same instance, both for the occurrence face and
            // for the body in the inner part.
            Assert.Same(face, DocObjectMethods.FromPath(document, DocObjectMethods.ToPath(face)));
            Assert.Same(body, DocObjectMethods.FromPath(document, DocObjectMethods.ToPath(body)));
            Assert.Same(face.GetAncestor<IComponent>(), component);
        }

        [Fact]
        public void LockEntitiesLocksAndUnlocksBodiesAndCurves()
        {
            var part = Document.Create().MainPart;
            var body = DesignBox(part);
            var curve = DesignCurve.Create(part, CurveSegment.Create(P(0, 0), P(1, 0)));
            // Locking sets a Weak modification lock on the body's node and on the internal curve;
            // the single-object overload then unlocks the body to None.
            DocObjectMethods.LockEntities(new DocObject[] { body, curve }, true);
            Assert.Equal(ModificationLockType.Weak, body.Node.ModificationLock);
            Assert.Equal(ModificationLockType.Weak, DesignCurve.Unwrap("curve", curve).ModificationLock);
            DocObjectMethods.LockEntities(body, false);
            Assert.Equal(ModificationLockType.None, body.Node.ModificationLock);
        }

        [Fact]
        public void DesignBodyMethodsMoveBodiesAndFollowTheirChanges()
        {
            var document = Document.Create();
            var body = DesignBodyMethods.CreateNonManifold(document.MainPart, "Box", Box(1, 1, 1));
            Assert.True(DesignBodyMethods.IsVisible(body, Window.ActiveWindow));

            // The change state stays equal while nothing changes and differs after the shape is
            // moved.
            var state = DesignBodyMethods.GetChangeState(body);
            Assert.Equal(state, DesignBodyMethods.GetChangeState(body));
            body.Shape.Transform(Matrix.CreateTranslation(Vector.Create(1, 0, 0)));
            Assert.NotEqual(state, DesignBodyMethods.GetChangeState(body));

            var other = Part.Create(document, "Other");
            // Moving takes the body out of the main part and puts the same object into the other
            // part.
            DesignBodyMethods.MoveToNewPart(other, body);
            Assert.Empty(document.MainPart.Bodies);
            Assert.Equal(new[] { body }, other.Bodies);
        }

        [Fact]
        public void ApproximateChainFollowsTheFinsEdges()
        {
            var edges = Cylinder(0.5, 1).Edges;
            // The first cylinder edge is a circle of radius 0.5, so its length is 2π·0.5 = π. One
            // fin is enough, and the chain of lines closes on itself.
            var circleFins = edges.First().Fins.ToList();
            var arcs = FinMethods.ApproximateChain(1e-4, circleFins.Take(1).ToList(), FitMethod.Lines);
            Assert.Equal(Math.PI, arcs.Sum(c => c.Length), 3);
            Assert.Equal(arcs.First().StartPoint, arcs.Last().EndPoint);

            var line = Box(2, 1, 1).Edges.First();
            // The second fin of a box edge runs against the edge, so the single approximating line
            // is reversed.
            var reversed = FinMethods.ApproximateChain(1e-4, line.Fins.Skip(1).ToList(), FitMethod.Lines).Single();
            Assert.Equal(line.EndPoint, reversed.StartPoint);
            Assert.Equal(line.StartPoint, reversed.EndPoint);
        }

        [Fact]
        public void DeleteUnusedBodiesDisposesTheBodiesNoDesignBodyUses()
        {
            Body used = Box(1, 1, 1), unused = Box(1, 1, 1);
            DesignBody.Create(Document.Create().MainPart, "Used", used);
            // Only "used" belongs to a design body, so DeleteUnusedBodies disposes "unused" and
            // leaves "used" alive.
            NewBodies.AddRange(new[] { Body.Unwrap("used", used), Body.Unwrap("unused", unused) });
            NewBodies.DeleteUnusedBodies();
            Assert.False(used.IsDeleted);
            Assert.True(unused.IsDeleted);
        }
    }
}
