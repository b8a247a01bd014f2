// Stand-in for the CAD application (OblaLio): its internal modeler. Bodies hold their faces (planar
// and cylindrical, with their areas) and edges (lines, circles and arcs); copies, transforms and
// unions that join the faces of bodies are done for real. Kernel work (healing, offsets, sweeps,
// tessellation, recognition, booleans beyond joining) gives a neutral result: the input unchanged,
// no issue found, an empty list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using OblaLio.Collections;
using OblaLio.Geometry;
using ApiMatrix = OblaLio.Api.V242.Geometry.Matrix;
using Box = OblaLio.Api.V242.Geometry.Box;
using Frame = OblaLio.Api.V242.Geometry.Frame;
using Interval = OblaLio.Api.V242.Geometry.Interval;
using Point = OblaLio.Api.V242.Geometry.Point;
using PointUV = OblaLio.Api.V242.Geometry.PointUV;
using Vector = OblaLio.Api.V242.Geometry.Vector;

namespace OblaLio.Modeler
{
    /// <summary>The identifier of a modeler entity.</summary>
    public struct ModelerKey
    {
        static int last;

        ModelerKey(int value)
        {
            Value = value;
        }

        public int Value { get; }

        internal static ModelerKey Next() { return new ModelerKey(Interlocked.Increment(ref last)); }
    }

    public interface ITopology
    {
        IBody Body { get; }

        ModelerKey Key { get; }

        bool IsDeleted { get; }
    }

    public interface IBody : ITopology, IDisposable
    {
    }

    public interface IBodyInternal
    {
        bool IsManifold { get; }
    }

    public interface IBodyWithFacesInternal
    {
        ICollection<IFace> Faces { get; }

        bool ReplaceFaceGeometry(ICollection<IFaceGeometry> geometries, object keepFaces, object keepEdges, object hints, RepairOptions options, ITracker tracker, object status);

        ICollection<IFace> BlendFaces(ICollection<IFace> left, ICollection<IFace> right, double radius, EdgeConvexity convexity, Point3D? helpPoint, ITracker tracker);

        void DeleteMergeableEdges(ICollection<IEdge> edges, ITracker tracker);
    }

    public interface IBodyWithEdgesInternal
    {
        ICollection<IEdge> Edges { get; }

        void DeleteMergeableVertices(ICollection<IVertex> vertices, ITracker tracker);
    }

    public interface IBodyWithVerticesInternal
    {
        ICollection<IVertex> Vertices { get; }
    }

    public interface ISolidBodyInternal
    {
        ISolidBody CopyFaces(ICollection<IFace> faces);
    }

    public interface ISolidBody : IBody, IBodyInternal, IBodyWithFacesInternal, IBodyWithEdgesInternal, IBodyWithVerticesInternal, ISolidBodyInternal
    {
    }

    public interface IFace : ITopology
    {
        bool IsReversed { get; }

        SurfaceEvaluation ProjectPoint(Point point);
    }

    public interface IEdge : ITopology, ITrimmedCurve
    {
        ICollection<IFace> Faces { get; }

        IList<Point3D> GetPolyline(PolylineAccuracy accuracy);
    }

    /// <summary>The use of an edge by one of its faces.</summary>
    public interface IFin
    {
        IEdge Edge { get; }

        bool IsReversed { get; }
    }

    public interface IVertex
    {
    }

    public interface IFaceInfo
    {
    }

    public interface ITracker
    {
    }

    public interface IFaceGeometry
    {
    }

    public interface IBodyRendering
    {
        IDictionary<IFace, IFaceRendering> FaceRendering { get; }
    }

    public interface IFaceRendering
    {
    }

    public enum AttributeType
    {
        Tag
    }

    public interface IHasAttributes
    {
        void SetAttribute(AttributeType type, string value);

        string GetAttribute(AttributeType type);
    }

    public enum EdgeConvexity
    {
        Concave,
        Convex
    }

    /// <summary>A body of the modeler: its faces and edges.</summary>
    public class ModelerBody : ISolidBody
    {
        readonly List<ModelerFace> faces = new List<ModelerFace>();
        readonly List<ModelerEdge> edges = new List<ModelerEdge>();

        public ModelerKey Key { get; } = ModelerKey.Next();

        public IBody Body => this;

        public bool IsDeleted { get; private set; }

        /// <summary>The design body whose shape this is, if any.</summary>
        public DesignBodyNode Nominal { get; set; }

        /// <summary>Counts the changes of the body.</summary>
        public int Version { get; private set; }

        public ICollection<IFace> Faces => faces.ToArray();

        public ICollection<IEdge> Edges => edges.ToArray();

        public ICollection<IVertex> Vertices => new IVertex[0];

        public bool IsManifold => edges.All(e => e.Faces.Count <= 2);

        public void Dispose() { IsDeleted = true; }

        ModelerFace AddFace(ISurface surface, double area, bool isReversed = false)
        {
            var face = new ModelerFace(this, surface, area, isReversed);
            faces.Add(face);
            return face;
        }

        void AddEdge(ITrimmedCurve curve, params ModelerFace[] bounded)
        {
            var edge = new ModelerEdge(this, TrimmedCurve.Create(curve, ApiMatrix.Identity));
            edges.Add(edge);
            foreach (var face in bounded)
            {
                face.edges.Add(edge);
                edge.faces.Add(face);
            }
        }

        /// <summary>Extrudes closed loops of head-to-tail curves (an outer loop and holes) lying in the frame's XY plane.</summary>
        public static ModelerBody Extrude(Frame frame, ICollection<ITrimmedCurve> profile, double distance)
        {
            var body = new ModelerBody();
            var lift = ApiMatrix.CreateTranslation(frame.DirZ * distance);
            var loops = Loops(profile);
            var areas = loops.Select(LoopArea).ToList();
            double area = 2 * areas.Max() - areas.Sum();
            var bottom = body.AddFace(new Plane(frame), area, true);
            var top = body.AddFace(new Plane(lift * frame), area);
            foreach (var loop in loops)
            {
                var sides = loop.Select(c => body.AddFace(SideSurface(c, frame), c.Length * Math.Abs(distance))).ToList();
                for (int i = 0; i < loop.Count; i++)
                {
                    body.AddEdge(loop[i], bottom, sides[i]);
                    body.AddEdge(TrimmedCurve.Create(loop[i], lift), top, sides[i]);
                    if (loop.Count > 1)
                        body.AddEdge(TrimmedCurve.Create(new Line(loop[i].StartPoint, frame.DirZ), Interval.Create(0, distance)), sides[(i + loop.Count - 1) % loop.Count], sides[i]);
                }
            }
            return body;
        }

        static List<List<ITrimmedCurve>> Loops(ICollection<ITrimmedCurve> profile)
        {
            var loops = new List<List<ITrimmedCurve>>();
            var open = profile.ToList();
            while (open.Count > 0)
            {
                var loop = new List<ITrimmedCurve> { open[0] };
                open.RemoveAt(0);
                ITrimmedCurve next;
                while (loop[loop.Count - 1].EndPoint != loop[0].StartPoint
                    && (next = open.FirstOrDefault(c => c.StartPoint == loop[loop.Count - 1].EndPoint)) != null)
                {
                    loop.Add(next);
                    open.Remove(next);
                }
                loops.Add(loop);
            }
            return loops;
        }

        static double LoopArea(List<ITrimmedCurve> loop)
        {
            if (loop.Count == 1 && loop[0].Geometry is Circle circle) return Math.PI * circle.Radius * circle.Radius;
            return PolygonArea(loop.SelectMany(c => c.Sample().Skip(1)).ToList());
        }

        static double PolygonArea(IList<Point> points)
        {
            var sum = Vector.Zero;
            for (int i = 0; i < points.Count; i++) sum += Vector.Cross(points[i].Vector, points[(i + 1) % points.Count].Vector);
            return sum.Magnitude / 2;
        }

        static ISurface SideSurface(ITrimmedCurve curve, Frame frame)
        {
            if (curve.Geometry is Circle circle) return new Cylinder(circle.Frame, circle.Radius);
            return new Plane(Frame.Create(curve.StartPoint, (curve.EndPoint - curve.StartPoint).Direction, frame.DirZ));
        }

        /// <summary>A sheet body of triangles, three vertices each.</summary>
        public static ModelerBody FromFacets(IList<Point> vertices)
        {
            var body = new ModelerBody();
            for (int i = 0; i + 2 < vertices.Count; i += 3)
            {
                var corners = new[] { vertices[i], vertices[i + 1], vertices[i + 2] };
                var normal = Vector.Cross(corners[1] - corners[0], corners[2] - corners[0]);
                if (normal.Magnitude < Geometry.Accuracy.LengthAccuracy) continue;
                var face = body.AddFace(new Plane(Frame.Create(corners[0], normal.Direction)), normal.Magnitude / 2);
                for (int k = 0; k < 3; k++)
                {
                    var side = corners[(k + 1) % 3] - corners[k];
                    body.AddEdge(TrimmedCurve.Create(new Line(corners[k], side.Direction), Interval.Create(0, side.Magnitude)), face);
                }
            }
            return body;
        }

        /// <summary>A new body of copies of the given faces and of their edges.</summary>
        public ISolidBody CopyFaces(ICollection<IFace> copied)
        {
            var copy = new ModelerBody();
            var map = copied.Cast<ModelerFace>().ToDictionary(f => f, f => copy.AddFace(f.Surface, f.Area, f.IsReversed));
            foreach (var edge in edges.Where(e => e.faces.Any(map.ContainsKey)))
                copy.AddEdge(edge, edge.faces.Where(map.ContainsKey).Select(f => map[f]).ToArray());
            return copy;
        }

        public ModelerBody Copy() { return (ModelerBody)CopyFaces(Faces); }

        public void Transform(ApiMatrix trans)
        {
            foreach (var face in faces)
            {
                face.Surface = face.Surface.CreateTransformedCopy(trans);
                face.Area *= trans.Scale * trans.Scale;
            }
            foreach (var edge in edges) edge.Curve = TrimmedCurve.Create(edge.Curve, trans);
            Version++;
        }

        /// <summary>Joins the faces and edges of the tools to this body; the tools are used up.</summary>
        public void Unite(IEnumerable<ModelerBody> tools)
        {
            foreach (var tool in tools.Where(t => t != this))
            {
                foreach (var face in tool.faces) face.Owner = this;
                foreach (var edge in tool.edges) edge.Owner = this;
                faces.AddRange(tool.faces);
                edges.AddRange(tool.edges);
                tool.faces.Clear();
                tool.edges.Clear();
                tool.Dispose();
            }
            Version++;
        }

        /// <summary>Replacing the surfaces of faces is kernel work: the body stays as it is.</summary>
        public bool ReplaceFaceGeometry(ICollection<IFaceGeometry> geometries, object keepFaces, object keepEdges, object hints, RepairOptions options, ITracker tracker, object status)
        {
            return true;
        }

        /// <summary>Blending is kernel work: no blend face is made.</summary>
        public ICollection<IFace> BlendFaces(ICollection<IFace> left, ICollection<IFace> right, double radius, EdgeConvexity convexity, Point3D? helpPoint, ITracker tracker)
        {
            return new IFace[0];
        }

        public void DeleteMergeableEdges(ICollection<IEdge> edges, ITracker tracker)
        {
        }

        public void DeleteMergeableVertices(ICollection<IVertex> vertices, ITracker tracker)
        {
        }
    }

    public class ModelerFace : IFace, IHasAttributes
    {
        internal readonly List<ModelerEdge> edges = new List<ModelerEdge>();
        readonly Dictionary<AttributeType, string> attributes = new Dictionary<AttributeType, string>();

        internal ModelerFace(ModelerBody owner, ISurface surface, double area, bool isReversed)
        {
            Owner = owner;
            Surface = surface;
            Area = area;
            IsReversed = isReversed;
        }

        internal ModelerBody Owner { get; set; }

        public IBody Body => Owner;

        public ModelerKey Key { get; } = ModelerKey.Next();

        public bool IsDeleted => Owner.IsDeleted;

        public ISurface Surface { get; internal set; }

        public double Area { get; internal set; }

        public bool IsReversed { get; }

        public ICollection<IEdge> Edges => edges.ToArray();

        /// <summary>The point of the surface at the parameter, with the face's outward normal.</summary>
        public SurfaceEvaluation Evaluate(PointUV param) { return Outward(Surface.Evaluate(param)); }

        public SurfaceEvaluation ProjectPoint(Point point) { return Outward(Surface.ProjectPoint(point)); }

        SurfaceEvaluation Outward(SurfaceEvaluation evaluation)
        {
            return IsReversed ? new SurfaceEvaluation(evaluation.Param, evaluation.Point, -evaluation.Normal) : evaluation;
        }

        /// <summary>The face's parameter range, from its edges.</summary>
        public IList<PointUV> ParameterCorners
        {
            get
            {
                var uvs = edges.SelectMany(e => e.Sample()).Select(p => Surface.ProjectPoint(p).Param).ToList();
                return new[] { PointUV.Create(uvs.Min(p => p.U), uvs.Min(p => p.V)), PointUV.Create(uvs.Max(p => p.U), uvs.Max(p => p.V)) };
            }
        }

        public Box GetBoundingBox(ApiMatrix trans) { return Box.Create(edges.SelectMany(e => e.Sample()).Select(p => trans * p)); }

        public void SetAttribute(AttributeType type, string value)
        {
            if (value == null) attributes.Remove(type);
            else attributes[type] = value;
        }

        public string GetAttribute(AttributeType type)
        {
            attributes.TryGetValue(type, out var value);
            return value;
        }
    }

    public class ModelerEdge : IEdge
    {
        internal readonly List<ModelerFace> faces = new List<ModelerFace>();

        internal ModelerEdge(ModelerBody owner, ITrimmedCurve curve)
        {
            Owner = owner;
            Curve = curve;
        }

        internal ModelerBody Owner { get; set; }

        public IBody Body => Owner;

        public ModelerKey Key { get; } = ModelerKey.Next();

        public bool IsDeleted => Owner.IsDeleted;

        public ITrimmedCurve Curve { get; internal set; }

        public ICurve Geometry => Curve.Geometry;

        public Interval Bounds => Curve.Bounds;

        public double Length => Curve.Length;

        public Point StartPoint => Curve.StartPoint;

        public Point MidPoint => Curve.MidPoint;

        public Point EndPoint => Curve.EndPoint;

        public ICollection<IFace> Faces => faces.ToArray();

        /// <summary>One fin for each face; the second face uses the edge reversed.</summary>
        public ICollection<IFin> Fins => faces.Select((f, i) => (IFin)new ModelerFin(this, i > 0)).ToArray();

        public IList<Point3D> GetPolyline(PolylineAccuracy accuracy) { return this.Sample(accuracy).Select(p => (Point3D)p).ToArray(); }
    }

    public class ModelerFin : IFin
    {
        internal ModelerFin(IEdge edge, bool isReversed)
        {
            Edge = edge;
            IsReversed = isReversed;
        }

        public IEdge Edge { get; }

        public bool IsReversed { get; }
    }

    public class FaceEvaluation
    {
        public FaceEvaluation(IFace face, PointUV pointUV, Point3D? point, Direction normal, ITopology secondaryTopology)
        {
            Face = face;
            PointUV = pointUV;
            Point = point;
            Normal = normal;
            SecondaryTopology = secondaryTopology;
        }

        public IFace Face { get; }

        public PointUV PointUV { get; }

        public Point3D? Point { get; }

        public Direction Normal { get; }

        public ITopology SecondaryTopology { get; }
    }

    public class FaceGeometry : IFaceGeometry
    {
        public FaceGeometry(IFace face, ISurface surface, bool isReversed)
        {
            Face = face;
            Surface = surface;
            IsReversed = isReversed;
        }

        public IFace Face { get; }

        public ISurface Surface { get; }

        public bool IsReversed { get; }
    }

    public class RepairOptions
    {
        public double Tolerance { get; set; }
        public bool AllowNonManifold { get; set; }
        public bool AllowTopologyChanges { get; set; }
        public bool CheckRemoteFaceFaceIntersections { get; set; }
        public bool RepairSelfIntersections { get; set; }
        public bool AllowLoopChanges { get; set; }
        public bool ProjectModifiedSheetBoundaryEdges { get; set; }
        public bool MergeWithAdjacentFaces { get; set; }
        public bool ModifyAdjacentFaces { get; set; }
    }

    public class OffsetBodyFacesOptions
    {
        public double Tolerance { get; set; }
    }

    public class MergeBodiesOptions
    {
        public double Tolerance { get; set; }
    }

    public class KnitOptions
    {
        public double Tolerance { get; set; } = 1e-5;
        public bool AllowEdgeSplit { get; set; }
        public bool AllowNonManifold { get; set; }
    }

    public class SweepOptions
    {
        public bool Merge { get; set; }
        public double PathTolerance { get; set; }
        public double FitTolerance { get; set; }
        public bool SolidResult { get; set; }
        public bool RepairSelfIntersections { get; set; }
        public bool SweepNormalTrajectory { get; set; }
    }

    public class OffsetErrorInfo
    {
        public enum ErrorType
        {
            NoError,
            CannotOffset,
            GeneralError
        }

        public ErrorType Error { get; set; }
        public string Message { get; set; }
        public ICollection<Point3D> HintPoints { get; } = new List<Point3D>();
        public ICollection<ITopology> ProblemEntities { get; } = new List<ITopology>();
    }

    public enum BooleanFailure
    {
        None,
        Unspecified,
        OpposeSheets,
        SolidHasVoid,
        ToolAndTargetPartiallyCoincident,
        NonFaceBody,
        NonManifold,
        NonManifoldTarget,
        NonManifoldTool,
        NonManifoldInput,
        NonManifoldResult,
        ImprintingFailed,
        IntersectFailed,
        InvalidFace,
        SolidsAreInsideOut,
        ToolSameAsTarget,
        MissingGeom,
        DuplicateTools,
        InvalidTarget,
        InvalidTool,
        ResultNotSolid,
        TargetConsumed,
        InconsistentBodies
    }

    public class BooleanFailureInfo
    {
        public BooleanFailure ErrorType { get; set; }
        public ICollection<ITopology> TargetEntities { get; } = new List<ITopology>();
        public ICollection<ITopology> ToolEntities { get; } = new List<ITopology>();
        public ICollection<Point3D> ProblemPoints { get; } = new List<Point3D>();
        public string Notes { get; set; }
    }

    public class ModelerStatus
    {
        public ModelerStatus(bool reportErrors)
        {
        }
    }

    public class FailureInfo
    {
        public ICollection<ITopology> Entities { get; } = new List<ITopology>();
        public ICollection<Point3D> ProblemPoints { get; } = new List<Point3D>();
        public string Notes { get; set; }
    }

    public enum SweepError
    {
        NoFailure,
        Failure,
        SelfIntersect,
        ProfileNotPlanar
    }

    public class SweepFailureInfo : FailureInfo
    {
        public SweepError ErrorCode { get; set; }
    }

    public class SweepOutcome
    {
        public SweepOutcome(ISolidBody sweptBody, FailureInfo failInfo)
        {
            SweptBody = sweptBody;
            FailInfo = failInfo;
        }

        public ISolidBody SweptBody { get; }
        public FailureInfo FailInfo { get; }
        public bool HasWarnings { get; set; }
    }

    /// <summary>Collects the changes of a tracker and hands them on when committed.</summary>
    public class BufferedTrackerBlock : IDisposable
    {
        public BufferedTrackerBlock(ITracker tracker)
        {
            Tracker = tracker;
        }

        public ITracker Tracker { get; }

        public void Commit()
        {
        }

        public void Cancel()
        {
        }

        public void Dispose()
        {
        }
    }

    public class ModelerFileSaveOptions
    {
        public ModelerFileSaveOptions(bool binary)
        {
        }
    }

    public interface IModel
    {
        bool SaveBody(string path, ICollection<ISolidBody> bodies, ModelerFileSaveOptions options);

        SweepOutcome ExtrudeSketch(ICollection<ITrimmedCurve> path, ICollection<ITrimmedCurve> profile, object guides, SweepOptions options, ITracker tracker);
    }

    public static class CombineMultipleBodies
    {
        /// <summary>Joins the faces of the tools to the target.</summary>
        public static bool ManifoldCombine(ISolidBody target, ICollection<ISolidBody> tools, MergeBodiesOptions options, ITracker tracker, ModelerStatus status, ref BooleanFailureInfo failureInfo)
        {
            ((ModelerBody)target).Unite(tools.Cast<ModelerBody>());
            return true;
        }
    }

    public static class FindHelper
    {
        public static IEnumerable<ICollection<IEdge>> FindGaps(ISolidBody body, double angle, double distance, ITracker tracker)
        {
            return new ICollection<IEdge>[0];
        }

        public static IEnumerable<ICollection<IEdge>> FindMissingFaces(ISolidBody body, double angle, double distance, ITracker tracker)
        {
            return new ICollection<IEdge>[0];
        }
    }

    public static class FillHelper
    {
        public static void ZipEdges(ISolidBody body, ICollection<IEdge> gap, double angle, double distance, ITracker tracker)
        {
        }
    }

    public static class FitCurveHelper
    {
        /// <summary>Fits a polyline with its own segments, which are within any tolerance.</summary>
        public static IEnumerable<ITrimmedCurve> FitPolyline(IEnumerable<Point3D> points, double tolerance, FitMethod method)
        {
            var list = points.Select(p => (Point)p).ToList();
            for (int i = 0; i + 1 < list.Count; i++)
            {
                var side = list[i + 1] - list[i];
                if (side.Magnitude > Geometry.Accuracy.LengthAccuracy)
                    yield return TrimmedCurve.Create(new Line(list[i], side.Direction), Interval.Create(0, side.Magnitude));
            }
        }
    }

    public static class DefaultModeler
    {
        public static ModelerKernel Modeler { get; } = new ModelerKernel();
    }

    /// <summary>The modeler's operations.</summary>
    public partial class ModelerKernel : IModel
    {
        /// <summary>Lines and circles run at a constant speed, so a length gives its parameter at once.</summary>
        public void FindCurveParamsAtLengths(ICurve curve, double start, ICollection<double> lengths, out ICollection<Pair<bool, double>> result)
        {
            double speed = curve.GetLength(Interval.Create(0, 1));
            result = lengths.Select(length => new Pair<bool, double>(true, start + length / speed)).ToList();
        }

        public IEnumerable<ITrimmedCurve> ProjectTrimmedCurveToSurface(ITrimmedCurve curve, IPlane plane) { return new ITrimmedCurve[0]; }

        public ICollection<Pair<IEdge, IFace>> ProjectLinesOnBody(ICollection<ITrimmedCurve> curves, Direction direction, double distance, ISolidBody body)
        {
            return new Pair<IEdge, IFace>[0];
        }

        public ICollection<ISolidBody> CreateSolidFromFacets(Point3D[] vertices, double tolerance, bool sheet, object options, out IBodyRendering[] renderings)
        {
            renderings = new IBodyRendering[0];
            return new List<ISolidBody> { ModelerBody.FromFacets(vertices.Select(v => (Point)v).ToList()) };
        }

        public void Inspect(ICollection<ITopology> entities, InspectOptions options, out InspectResult result) { result = new InspectResult(); }

        public void RepairBody(ICollection<CheckMessage> defects, RepairOptions options, ITracker tracker)
        {
        }

        public void KnitBodies(ICollection<ISolidBody> bodies, KnitOptions options, ref ICollection<ISolidBody> knitted, ITracker tracker) { knitted = bodies; }

        public void StitchBodies(ICollection<ISolidBody> bodies, out ICollection<ISolidBody> stitched, double tolerance, ITracker tracker) { stitched = bodies; }

        public void GetIntersectionCurves(ISolidBody target, ISolidBody blank, out ICollection<ITrimmedCurve> curves) { curves = new ITrimmedCurve[0]; }

        public void GetBodiesTessellation(ICollection<Tuple<ISolidBody, TessellationInfo, ICollection<KeyValuePair<IFace, TessellationInfo>>>> requests, out ICollection<IBodyRendering> renderings)
        {
            renderings = new IBodyRendering[0];
        }

        public void FindSheetHoles(ISolidBody body, double fitError, ICollection<ICollection<IEdge>> holes)
        {
        }

        public void FindBoltHoles(ISolidBody body, double maxRadius, double fitError, ICollection<ICollection<IFace>> bolts)
        {
        }

        public void FindLogos(ISolidBody body, double minHeight, double maxHeight, double maxSharpRadius, double fitError, ICollection<ICollection<IFace>> logos)
        {
        }

        public void FindLogos(ICollection<IFace> faces, double minHeight, double maxHeight, double maxSharpRadius, double fitError, ICollection<ICollection<IFace>> logos)
        {
        }

        public void FindLogos(IDictionary<IFace, IFaceInfo> knownTess, double minHeight, double maxHeight, double maxSharpRadius, double fitError, ICollection<ICollection<IFace>> logos)
        {
        }

        public void FindHelixes(ICollection<IEdge> edges, double minRadius, double maxRadius, double fitError, ICollection<Pair<IModelerHelixCurve, ICollection<IEdge>>> helixes)
        {
        }

        public bool ImprintPlaneOnBody(ISolidBody body, IPlane plane, ref IList<IEdge> imprinted, ITracker tracker) { return false; }

        public bool SplitOpenBody(ISolidBody sheet, ICollection<ISolidBody> tools, ref IList<ISolidBody> results, ref BooleanFailureInfo failureInfo, ITracker tracker)
        {
            return false;
        }

        public bool OptimizeEdgesPrecision(ISolidBody body, ITracker tracker) { return true; }

        public bool OffsetBodyFaces(ISolidBody body, ICollection<KeyValuePair<IFace, double>> offsets, OffsetBodyFacesOptions options, out OffsetErrorInfo errorInfo, ITracker tracker)
        {
            errorInfo = new OffsetErrorInfo();
            return true;
        }

        public ISolidBody RevolveProfileCurves(ICollection<ITrimmedCurve> profile, Point3D origin, Direction axis, double angle) { return null; }

        /// <summary>Curvature lies in cylinders only: their radius.</summary>
        public void FindMiniumRadiusOfCurvature(IFace face, ICollection<Pair<double, SurfaceEvaluation>> result, bool searchInAllSurfaceDomain)
        {
            if (((ModelerFace)face).Surface is Cylinder cylinder)
                result.Add(new Pair<double, SurfaceEvaluation>(cylinder.Radius, ((ModelerFace)face).Evaluate(PointUV.Create(0, 0))));
        }

        /// <summary>The face evaluated at (divisions + 1) x (divisions + 1) parameters spread over its range.</summary>
        public IEnumerable<IEnumerable<FaceEvaluation>> FindFaceSampleGrid(IFace face, int uDivisions, int vDivisions, double snapTolerance)
        {
            var modelerFace = (ModelerFace)face;
            var corners = modelerFace.ParameterCorners;
            int nu = Math.Max(1, uDivisions), nv = Math.Max(1, vDivisions);
            return Enumerable.Range(0, nu + 1).Select(i => Enumerable.Range(0, nv + 1).Select(j =>
            {
                var evaluation = modelerFace.Evaluate(PointUV.Create(
                    corners[0].U + (corners[1].U - corners[0].U) * i / nu, corners[0].V + (corners[1].V - corners[0].V) * j / nv));
                return new FaceEvaluation(face, evaluation.Param, evaluation.Point, evaluation.Normal, null);
            }).ToArray()).ToArray();
        }

        public IModel CreateModel() { return this; }

        /// <summary>Writes the bodies as text: one line for each body with its faces and edges.</summary>
        public bool SaveBody(string path, ICollection<ISolidBody> bodies, ModelerFileSaveOptions options)
        {
            File.WriteAllLines(path, bodies.Select(b => $"BODY {b.Key.Value} FACES {b.Faces.Count} EDGES {b.Edges.Count}"));
            return true;
        }

        /// <summary>Sweeping is kernel work: no body, no failure.</summary>
        public SweepOutcome ExtrudeSketch(ICollection<ITrimmedCurve> path, ICollection<ITrimmedCurve> profile, object guides, SweepOptions options, ITracker tracker)
        {
            return new SweepOutcome(null, new SweepFailureInfo());
        }
    }
}

namespace OblaLio.Commands
{
    public static class FindFixHelper
    {
        /// <summary>Finding faulty faces is kernel work: none is found.</summary>
        public static void FindBadFaces(INominalBody body, out ICollection<INominalFace> faces, out ICollection<INominalEdge> edges, object options)
        {
            faces = new INominalFace[0];
            edges = new INominalEdge[0];
        }
    }

    public static class ProjectToSolidHelper
    {
        public static ICollection<ITrimmedCurve> SeparatePolygonSubCurves(ICollection<ITrimmedCurve> curves) { return curves; }
    }
}
