// Stand-in for the CAD application (OblaLio): design bodies (with their faces and edges) and design
// curves of a part, in the application's model and as the API's document objects: masters wrap to
// DesignBody, DesignFace, DesignEdge, DesignCurve; occurrences to the ...General classes. A design
// curve is written to DXF as a LINE, CIRCLE or ARC entity.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Modeler;
using OblaLio.Collections;
using OblaLio.Modeler;
using Circle = OblaLio.Geometry.Circle;
using ITrimmedCurve = OblaLio.Geometry.ITrimmedCurve;
using Point = OblaLio.Api.V242.Geometry.Point;

namespace OblaLio
{
    /// <summary>A design body: a named modeler body of a part, with a colour.</summary>
    public class DesignBodyNode : DocNode, INominalBody, IHasModificationLock
    {
        ModelerBody shape;

        public ModelerBody Shape
        {
            get => shape;
            set
            {
                if (shape?.Nominal == this) shape.Nominal = null;
                shape = value;
                shape.Nominal = this;
                Sync();
            }
        }

        public Color? Color { get; set; }

        public ModificationLockType ModificationLock { get; set; }

        /// <summary>Brings the face and edge nodes in line with the faces and edges of the shape.</summary>
        public void Sync()
        {
            var faces = shape.Faces;
            var edges = shape.Edges;
            foreach (var node in GetChildren<DesignFaceNode>().Where(n => !faces.Contains(n.ModelerFace))) node.Delete();
            foreach (var node in GetChildren<DesignEdgeNode>().Where(n => !edges.Contains(n.Edge))) node.Delete();
            foreach (var face in faces.Except(GetChildren<DesignFaceNode>().Select(n => n.ModelerFace))) Add(new DesignFaceNode(face));
            foreach (var edge in edges.Except(GetChildren<DesignEdgeNode>().Select(n => n.Edge))) Add(new DesignEdgeNode(edge));
        }

        /// <summary>A deleted design body no longer uses its shape.</summary>
        public override void Delete()
        {
            if (shape?.Nominal == this) shape.Nominal = null;
            base.Delete();
        }

        public override Occurrence CreateOccurrence(IList<ComponentNode> path) { return new DesignBodyOccurrence(this, path); }
    }

    public class DesignFaceNode : DocNode, IDesignFace
    {
        public DesignFaceNode(IFace face)
        {
            ModelerFace = face;
        }

        public IFace ModelerFace { get; }

        /// <summary>The design edges of the body that bound this face.</summary>
        public IList<DesignEdgeNode> Edges
        {
            get
            {
                var body = (DesignBodyNode)Parent;
                body.Sync();
                var edges = ((ModelerFace)ModelerFace).Edges;
                return body.GetChildren<DesignEdgeNode>().Where(n => edges.Contains(n.Edge)).ToArray();
            }
        }

        public override Occurrence CreateOccurrence(IList<ComponentNode> path) { return new DesignFaceOccurrence(this, path); }
    }

    public class DesignEdgeNode : DocNode, INominalEdge
    {
        public DesignEdgeNode(IEdge edge)
        {
            Edge = edge;
        }

        public IEdge Edge { get; }

        public override Occurrence CreateOccurrence(IList<ComponentNode> path) { return new DesignEdgeOccurrence(this, path); }
    }

    /// <summary>A design curve: a trimmed curve of a part.</summary>
    public class DesignCurveNode : DocNode, IDxfEntity, IHasModificationLock
    {
        public ITrimmedCurve Shape { get; set; }

        public ModificationLockType ModificationLock { get; set; }

        /// <summary>A LINE, a CIRCLE, or an ARC (angles in degrees from the circle frame's X direction).</summary>
        public IEnumerable<string> DxfEntity
        {
            get
            {
                string Number(double value) => value.ToString("R", CultureInfo.InvariantCulture);
                IEnumerable<string> Coordinates(int code, Point p) => new[] { code.ToString(), Number(p.X), (code + 10).ToString(), Number(p.Y), (code + 20).ToString(), Number(p.Z) };
                if (!(Shape.Geometry is Circle circle))
                    return new[] { "0", "LINE", "8", "0" }.Concat(Coordinates(10, Shape.StartPoint)).Concat(Coordinates(11, Shape.EndPoint));
                double start = Shape.Bounds.Start, end = Shape.Bounds.End;
                bool full = Math.Abs(end - start) >= 2 * Math.PI - 1e-9;
                var entity = new[] { "0", full ? "CIRCLE" : "ARC", "8", "0" }.Concat(Coordinates(10, circle.Frame.Origin)).Concat(new[] { "40", Number(circle.Radius) });
                return full ? entity : entity.Concat(new[] { "50", Number(Math.Min(start, end) * 180 / Math.PI), "51", Number(Math.Max(start, end) * 180 / Math.PI) });
            }
        }

        public override Occurrence CreateOccurrence(IList<ComponentNode> path) { return new DesignCurveOccurrence(this, path); }
    }

    public class DesignBodyOccurrence : Occurrence, INominalBody
    {
        public DesignBodyOccurrence(DesignBodyNode master, IList<ComponentNode> path) : base(master, path)
        {
        }
    }

    public class DesignFaceOccurrence : Occurrence, INominalFace
    {
        public DesignFaceOccurrence(DesignFaceNode master, IList<ComponentNode> path) : base(master, path)
        {
        }
    }

    public class DesignEdgeOccurrence : Occurrence, INominalEdge
    {
        public DesignEdgeOccurrence(DesignEdgeNode master, IList<ComponentNode> path) : base(master, path)
        {
        }
    }

    public class DesignCurveOccurrence : Occurrence
    {
        public DesignCurveOccurrence(DesignCurveNode master, IList<ComponentNode> path) : base(master, path)
        {
        }
    }
}

namespace OblaLio.Api.V242
{
    public static partial class Argument
    {
        public static void CollectionIsNotEmpty<T>(string argName, ICollection<T> values)
        {
            if (values == null) throw new ArgumentNullException(argName);
            if (values.Count == 0) throw new ArgumentException("The collection must not be empty.", argName);
        }

        public static void DirectionIsNotZero(string argName, Direction direction)
        {
            if (direction.UnitVector == Vector.Zero) throw new ArgumentException("The direction must not be zero.", argName);
        }
    }

    internal static class Error
    {
        public static Exception OperationFailed => new InvalidOperationException("The operation failed.");
    }

    /// <summary>Where an appearance is seen; null means everywhere.</summary>
    public interface IAppearanceContext
    {
    }

    public partial interface IPart
    {
        ICollection<IDesignBody> Bodies { get; }

        /// <summary>A snapshot of the part's design curves.</summary>
        ICollection<IDesignCurve> Curves { get; }
    }

    public partial class Part
    {
        public ICollection<DesignBody> Bodies => Node.GetChildren<DesignBodyNode>().Select(b => (DesignBody)Wrap(b)).ToArray();

        public ICollection<DesignCurve> Curves => Node.GetChildren<DesignCurveNode>().Select(c => (DesignCurve)Wrap(c)).ToArray();

        ICollection<IDesignBody> IPart.Bodies => Bodies.ToArray<DesignBody, IDesignBody>(b => b);

        ICollection<IDesignCurve> IPart.Curves => Curves.ToArray<DesignCurve, IDesignCurve>(c => c);
    }

    public partial class PartGeneral
    {
        public ICollection<IDesignBody> Bodies => GetChildren<IDesignBody>();

        public ICollection<IDesignCurve> Curves => GetChildren<IDesignCurve>();
    }

    public interface IDesignBody : IDocObject
    {
        new DesignBody Master { get; }

        string Name { get; }

        ICollection<IDesignFace> Faces { get; }
    }

    public class DesignBody : DocObject, IDesignBody
    {
        DesignBody(DesignBodyNode subject) : base(subject)
        {
        }

        internal new DesignBodyNode Node => (DesignBodyNode)base.Node;

        /// <summary>A design body in the part that takes the modeler body as its shape.</summary>
        public static DesignBody Create(Part parent, string name, Body body)
        {
            Argument.ObjectIsNotNull("parent", parent);
            Argument.ObjectIsNotNull("body", body);
            return (DesignBody)Wrap(Part.Unwrap("parent", parent).Add(new DesignBodyNode { Name = name, Shape = (ModelerBody)Body.Unwrap("body", body) }));
        }

        internal static DesignBody CreateNonManifold(Part parent, string name, Body body) { return Create(parent, name, body); }

        public new DesignBody Master => this;

        public string Name => Node.Name;

        public Body Shape => Body.Wrap(Node.Shape);

        public ICollection<DesignFace> Faces
        {
            get
            {
                Node.Sync();
                return Node.GetChildren<DesignFaceNode>().Select(f => (DesignFace)Wrap(f)).ToArray();
            }
        }

        ICollection<IDesignFace> IDesignBody.Faces => Faces.ToArray<DesignFace, IDesignFace>(f => f);

        public Color? GetColor(IAppearanceContext context) { return Node.Color; }

        public void SetColor(IAppearanceContext context, Color? color) { Node.Color = color; }

        [Extension(typeof(DesignBodyNode))]
        internal class Creator : WrapperCreator<IEvaluation, DocObject>
        {
            public override DocObject CreateWrapper(IEvaluation subject) { return new DesignBody((DesignBodyNode)subject); }
        }
    }

    public class DesignBodyGeneral : DocObjectGeneral, IDesignBody
    {
        DesignBodyGeneral(DesignBodyOccurrence subject) : base(subject)
        {
        }

        public new DesignBody Master => (DesignBody)base.Master;

        public string Name => Master.Name;

        public ICollection<IDesignFace> Faces
        {
            get
            {
                Master.Node.Sync();
                return GetChildren<IDesignFace>();
            }
        }

        [Extension(typeof(DesignBodyOccurrence))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject) { return new DesignBodyGeneral((DesignBodyOccurrence)subject); }
        }
    }

    public interface IDesignFace : IDocObject
    {
        ICollection<IDesignEdge> Edges { get; }
    }

    public class DesignFace : DocObject, IDesignFace
    {
        DesignFace(DesignFaceNode subject) : base(subject)
        {
        }

        internal new DesignFaceNode Node => (DesignFaceNode)base.Node;

        public ICollection<DesignEdge> Edges => Node.Edges.Select(e => (DesignEdge)Wrap(e)).ToArray();

        ICollection<IDesignEdge> IDesignFace.Edges => Edges.ToArray<DesignEdge, IDesignEdge>(e => e);

        [Extension(typeof(DesignFaceNode))]
        internal class Creator : WrapperCreator<IEvaluation, DocObject>
        {
            public override DocObject CreateWrapper(IEvaluation subject) { return new DesignFace((DesignFaceNode)subject); }
        }
    }

    public partial class DesignFaceGeneral : DocObjectGeneral, IDesignFace
    {
        DesignFaceGeneral(DesignFaceOccurrence subject) : base(subject)
        {
        }

        public new DesignFace Master => (DesignFace)base.Master;

        /// <summary>The edges seen through the same components as the face.</summary>
        public ICollection<IDesignEdge> Edges => Master.Node.Edges.Select(e => (IDesignEdge)Wrap(e.CreateOccurrence(Subject.Path))).ToArray();

        [Extension(typeof(DesignFaceOccurrence))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject) { return new DesignFaceGeneral((DesignFaceOccurrence)subject); }
        }
    }

    public interface IDesignEdge : IDocObject
    {
        /// <summary>The modeler edge; components are placed at identity, so an occurrence's edge is its master's.</summary>
        Edge Shape { get; }
    }

    public class DesignEdge : DocObject, IDesignEdge
    {
        DesignEdge(DesignEdgeNode subject) : base(subject)
        {
        }

        public Edge Shape => Edge.Wrap(((DesignEdgeNode)Node).Edge);

        [Extension(typeof(DesignEdgeNode))]
        internal class Creator : WrapperCreator<IEvaluation, DocObject>
        {
            public override DocObject CreateWrapper(IEvaluation subject) { return new DesignEdge((DesignEdgeNode)subject); }
        }
    }

    public class DesignEdgeGeneral : DocObjectGeneral, IDesignEdge
    {
        DesignEdgeGeneral(DesignEdgeOccurrence subject) : base(subject)
        {
        }

        public new DesignEdge Master => (DesignEdge)base.Master;

        public Edge Shape => Master.Shape;

        [Extension(typeof(DesignEdgeOccurrence))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject) { return new DesignEdgeGeneral((DesignEdgeOccurrence)subject); }
        }
    }

    public interface IDesignCurve : IDocObject
    {
        Geometry.ITrimmedCurve Shape { get; }

        void Transform(Matrix trans);
    }

    public class DesignCurve : DocObject, IDesignCurve
    {
        DesignCurve(DesignCurveNode subject) : base(subject)
        {
        }

        internal new DesignCurveNode Node => (DesignCurveNode)base.Node;

        internal static DesignCurveNode Unwrap(string argName, DesignCurve curve) { return curve?.Node; }

        /// <summary>A design curve in the part (in its master when an occurrence is given) with a copy of the shape.</summary>
        public static DesignCurve Create(IPart parent, Geometry.ITrimmedCurve shape)
        {
            Argument.ObjectIsNotNull("parent", parent);
            Argument.ObjectIsNotNull("shape", shape);
            var copy = OblaLio.Geometry.TrimmedCurve.Create(Geometry.TrimmedCurve.Unwrap("shape", shape), Matrix.Identity);
            return (DesignCurve)Wrap(Part.Unwrap("parent", parent.Master).Add(new DesignCurveNode { Name = "Curve", Shape = copy }));
        }

        public Geometry.ITrimmedCurve Shape => Geometry.TrimmedCurve.Wrap(Node.Shape);

        public void Transform(Matrix trans) { Node.Shape = OblaLio.Geometry.TrimmedCurve.Create(Node.Shape, trans); }

        [Extension(typeof(DesignCurveNode))]
        internal class Creator : WrapperCreator<IEvaluation, DocObject>
        {
            public override DocObject CreateWrapper(IEvaluation subject) { return new DesignCurve((DesignCurveNode)subject); }
        }
    }

    public class DesignCurveGeneral : DocObjectGeneral, IDesignCurve
    {
        DesignCurveGeneral(DesignCurveOccurrence subject) : base(subject)
        {
        }

        public new DesignCurve Master => (DesignCurve)base.Master;

        public Geometry.ITrimmedCurve Shape => Master.Shape;

        public void Transform(Matrix trans) { Master.Transform(trans); }

        [Extension(typeof(DesignCurveOccurrence))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject) { return new DesignCurveGeneral((DesignCurveOccurrence)subject); }
        }
    }

    /// <summary>The state of a design body's shape: two tokens are equal while the shape is unchanged.</summary>
    public class ChangeStateToken
    {
        readonly ModelerBody shape;
        readonly int version;

        internal ChangeStateToken(ModelerBody shape)
        {
            this.shape = shape;
            version = shape.Version;
        }

        public override bool Equals(object obj) { return obj is ChangeStateToken other && other.shape == shape && other.version == version; }

        public override int GetHashCode() { return shape.GetHashCode() ^ version; }
    }

    /// <summary>A datum plane; the stand-in's documents hold none.</summary>
    public abstract class DatumPlane : DocObject
    {
        DatumPlane() : base(null)
        {
        }

        internal static IHasModificationLock Unwrap(string argName, DatumPlane datum) { return datum?.RawSubject as IHasModificationLock; }
    }

    /// <summary>A datum point; the stand-in's documents hold none.</summary>
    public abstract class DatumPoint : DocObject
    {
        DatumPoint() : base(null)
        {
        }
    }

    /// <summary>A datum line; the stand-in's documents hold none.</summary>
    public abstract class DatumLine : DocObject
    {
        DatumLine() : base(null)
        {
        }
    }

    /// <summary>A coordinate system; the stand-in's documents hold none.</summary>
    public abstract class CoordinateSystem : DocObject
    {
        CoordinateSystem() : base(null)
        {
        }

        internal static IHasModificationLock Unwrap(string argName, CoordinateSystem system) { return system?.RawSubject as IHasModificationLock; }
    }
}

namespace OblaLio.Api.V242.Unsupported.Internal
{
    /// <summary>The design body methods of the Unsupported API; kernel work gives a neutral result.</summary>
    internal class UnsupportedDesignBodyMethodsStatic : RemoteStatic
    {
        public bool IsVisible(DesignBody body, Window inWindow) { return !body.IsDeleted && body.Document == inWindow.Document; }

        public bool OffsetEdges(ICollection<DesignEdge> edges, double distance, bool naturalExtension = false) { return false; }

        public bool OffsetEdges(ICollection<Edge> edges, double distance, bool naturalExtension = false) { return false; }

        public IDesignBody SweepWithGuide(IList<DesignCurve> profile, DesignCurve path, DesignCurve guide, bool tightTolerance) { return null; }

        public Body SweepWithGuide(IList<Geometry.ITrimmedCurve> profile, Geometry.ITrimmedCurve path, Geometry.ITrimmedCurve guide, bool tightTolerance, out SweepOutcome outcome)
        {
            var result = DefaultModeler.Modeler.ExtrudeSketch(
                new[] { Geometry.TrimmedCurve.Unwrap("path", path) }, Geometry.TrimmedCurve.Unwrap("profile", profile),
                Geometry.TrimmedCurve.Unwrap("guide", guide), new OblaLio.Modeler.SweepOptions(), null);
            outcome = SweepOutcome.Wrap(result);
            return Body.Wrap(result.SweptBody);
        }

        public FaceTessellation GetTessellation(DesignFace face) { return new FaceTessellation(null); }

        public void SetTessellationQuality(DesignBody body, TessellationOptions options)
        {
        }

        public void SetTessellationQuality(DesignBody body, int level)
        {
        }

        public bool UnstitchNonmanifoldEdge(DesignEdge edge) { return false; }

        public Edge UnstitchNonmanifoldEdge(Edge edge, Tracker tracker) { return edge; }

        public bool TryMergeEdge(Edge edge, Tracker tracker) { return false; }

        public ICollection<Geometry.ITrimmedCurve> GetUVCurves(DesignFace face, bool u, double param) { return new Geometry.ITrimmedCurve[0]; }

        public void MoveToNewPart(IPart part, IDesignBody body) { Part.Unwrap("part", part.Master).Add(body.Master.Node); }

        public void MoveToNewPart(IPart part, ICollection<IDesignBody> bodies)
        {
            foreach (var body in bodies) MoveToNewPart(part, body);
        }

        public ChangeStateToken GetChangeState(DesignBody body) { return new ChangeStateToken(body.Node.Shape); }

        public List<List<DesignFace>> FindLogos(DesignBody body, double minHeight, double maxHeight, double maxSharpRadius, double fitError) { return new List<List<DesignFace>>(); }

        public List<List<DesignFace>> FindLogos(ICollection<DesignFace> faces, double minHeight, double maxHeight, double maxSharpRadius, double fitError) { return new List<List<DesignFace>>(); }

        public List<List<DesignFace>> FindBoltHoles(DesignBody body, double maxRadius, double fitError) { return new List<List<DesignFace>>(); }
    }
}
