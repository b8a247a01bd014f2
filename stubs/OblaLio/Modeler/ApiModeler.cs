// Stand-in for the CAD application (OblaLio): the API's modeler objects (bodies, faces, edges,
// fins, check messages, tessellation values) around the application's internal modeler. One
// modeler entity always gives back the same wrapper.
using System;
using System.Collections.Generic;
using System.Linq;
using OblaLio.Api.V242.Geometry;
using OblaLio.Collections;
using OblaLio.Modeler;
using Internal = OblaLio.Geometry;

namespace OblaLio.Api.V242.Modeler
{
    /// <summary>A body, face or edge of the modeler.</summary>
    public abstract class Topology : Base
    {
        internal Topology(ITopology subject) : base(subject)
        {
        }

        internal new ITopology RawSubject => (ITopology)base.RawSubject;

        internal static Topology Wrap(ITopology subject) { return (Topology)CreateWrapper(subject); }

        internal static ICollection<Topology> Wrap(ICollection<ITopology> subjects) { return subjects.ToArray(Wrap); }

        internal static ITopology Unwrap(string argName, Topology wrapper) { return wrapper?.RawSubject; }

        internal static ICollection<ITopology> Unwrap(string argName, ICollection<Topology> wrappers) { return wrappers.ToArray(w => Unwrap(argName, w)); }

        /// <summary>The body the entity belongs to.</summary>
        public Body Body => Body.Wrap((ISolidBody)RawSubject.Body);

        public bool IsDeleted => RawSubject.IsDeleted;

        public override bool Equals(object obj) { return obj is Topology other && Equals(other.RawSubject, RawSubject); }

        public override int GetHashCode() { return RawSubject.GetHashCode(); }
    }

    public class Body : Topology
    {
        Body(ModelerBody subject) : base(subject)
        {
        }

        internal ISolidBody Subject => (ISolidBody)base.RawSubject;

        internal new ISolidBody RawSubject => Subject;

        ModelerBody Shape => (ModelerBody)Subject;

        internal static Body Wrap(ISolidBody subject) { return (Body)CreateWrapper(subject); }

        internal static IList<Body> Wrap(IList<ISolidBody> subjects) { return subjects.ToArray(Wrap); }

        internal static ISolidBody Unwrap(string argName, Body body) { return body?.Subject; }

        internal static ICollection<ISolidBody> Unwrap(string argName, ICollection<Body> bodies) { return bodies.ToArray(b => Unwrap(argName, b)); }

        internal static Exception FacesFromWrongBody => new ArgumentException("The faces belong to another body.");

        internal static Exception InconsistentBodies => new ArgumentException("The first body is not a design body but others are.");

        /// <summary>The tracker of the design body whose shape the body is, if any.</summary>
        internal static ITracker GetBodyTracker(ISolidBody body)
        {
            var nominal = NominalBodyHelper.GetNominalBody(body);
            return nominal == null ? null : new BodyTracker(nominal, new INominalBody[0]);
        }

        /// <summary>Extrudes closed loops of head-to-tail curves lying in the plane (an outer loop and holes) by a distance along its normal.</summary>
        public static Body ExtrudeProfile(Plane plane, ICollection<ITrimmedCurve> profile, double distance)
        {
            Argument.ObjectIsNotNull("plane", plane);
            Argument.CollectionIsNotEmpty("profile", profile);
            var curves = TrimmedCurve.Unwrap("profile", profile);
            if (!curves.All(Plane.Unwrap("plane", plane).ContainsCurve)) throw new ArgumentException("The profile does not lie in the plane.", nameof(profile));
            return Wrap(ModelerBody.Extrude(plane.Frame, curves, distance));
        }

        public ICollection<Face> Faces => Subject.Faces.ToArray(Face.Wrap);

        public ICollection<Edge> Edges => Subject.Edges.ToArray(Edge.Wrap);

        public Body Copy() { return Wrap(Shape.Copy()); }

        public void Transform(Matrix trans) { Shape.Transform(trans); }

        /// <summary>Joins the faces of the other bodies to this one; they are used up.</summary>
        public void Unite(ICollection<Body> others)
        {
            Argument.ObjectIsNotNull("others", others);
            Shape.Unite(others.Select(b => (ModelerBody)b.Subject));
        }

        [Extension(typeof(ModelerBody))]
        internal class Creator : WrapperCreator<ITopology, Topology>
        {
            public override Topology CreateWrapper(ITopology subject) { return new Body((ModelerBody)subject); }
        }
    }

    public class Face : Topology
    {
        internal Face(IFace subject) : base(subject)
        {
        }

        internal new IFace RawSubject => (IFace)base.RawSubject;

        ModelerFace Shape => (ModelerFace)base.RawSubject;

        internal static Face Wrap(IFace subject) { return (Face)CreateWrapper(subject); }

        internal static IFace Unwrap(string argName, Face face) { return face?.RawSubject; }

        internal static ICollection<IFace> Unwrap(string argName, ICollection<Face> faces) { return faces.ToArray(f => Unwrap(argName, f)); }

        public double Area => Shape.Area;

        public ICollection<Edge> Edges => Shape.Edges.ToArray(Edge.Wrap);

        public Box GetBoundingBox(Matrix trans) { return Shape.GetBoundingBox(trans); }

        [Extension(typeof(ModelerFace))]
        internal class Creator : WrapperCreator<ITopology, Topology>
        {
            public override Topology CreateWrapper(ITopology subject) { return new Face((ModelerFace)subject); }
        }
    }

    /// <summary>An edge: a trimmed curve that bounds faces.</summary>
    public class Edge : Topology, ITrimmedCurve
    {
        Edge(ModelerEdge subject) : base(subject)
        {
        }

        internal new IEdge RawSubject => (IEdge)base.RawSubject;

        internal static Edge Wrap(IEdge subject) { return (Edge)CreateWrapper(subject); }

        internal static IEdge Unwrap(string argName, Edge edge) { return edge?.RawSubject; }

        public Curve Geometry => Curve.Wrap(RawSubject.Geometry);

        public T GetGeometry<T>() where T : Curve { return Geometry as T; }

        public double Length => RawSubject.Length;

        public Point StartPoint => RawSubject.StartPoint;

        public Point EndPoint => RawSubject.EndPoint;

        /// <summary>The uses of the edge by its faces.</summary>
        public ICollection<Fin> Fins => ((ModelerEdge)RawSubject).Fins.ToArray(f => new Fin(f));

        [Extension(typeof(ModelerEdge))]
        internal class Creator : WrapperCreator<ITopology, Topology>
        {
            public override Topology CreateWrapper(ITopology subject) { return new Edge((ModelerEdge)subject); }
        }
    }

    /// <summary>The use of an edge by one of its faces.</summary>
    public class Fin : Base
    {
        internal Fin(IFin subject) : base(subject)
        {
        }

        internal static IEnumerable<IFin> Unwrap(string argName, IList<Fin> fins) { return fins.ToArray(f => (IFin)f.RawSubject); }
    }

    /// <summary>An issue found by an inspection.</summary>
    public class CheckMessage
    {
        public enum CheckMessageType
        {
            Warning,
            Error
        }

        public enum CheckMessageID
        {
            InvalidGeometry,
            SelfIntersection,
            SliverEdge,
            SliverFace,
            G1Discontinuity
        }

        internal CheckMessage(CheckMessageType type, CheckMessageID id, ICollection<Topology> entities, string message, double scalarValue)
        {
            Type = type;
            MessageId = id;
            ModelerEntities = entities;
            ModelerMessage = message;
            ScalarValue = scalarValue;
        }

        public CheckMessageType Type { get; }

        public CheckMessageID MessageId { get; }

        public ICollection<Topology> ModelerEntities { get; }

        public string ModelerMessage { get; }

        public double ScalarValue { get; }
    }

    /// <summary>The API's and the application's check message kinds have the same members.</summary>
    internal static class CheckMessageTypeHelper
    {
        public static global::OblaLio.CheckMessageType GetInternal(CheckMessage.CheckMessageType type) { return (global::OblaLio.CheckMessageType)type; }

        public static global::OblaLio.CheckMessageID GetInternal(CheckMessage.CheckMessageID id) { return (global::OblaLio.CheckMessageID)id; }

        public static CheckMessage.CheckMessageType GetExternal(global::OblaLio.CheckMessageType type) { return (CheckMessage.CheckMessageType)type; }

        public static CheckMessage.CheckMessageID GetExternal(global::OblaLio.CheckMessageID id) { return (CheckMessage.CheckMessageID)id; }
    }

    /// <summary>Follows the changes a modeler operation makes; the stand-in's trackers follow nothing.</summary>
    public class Tracker
    {
        internal ITracker InternalTracker { get; }
    }

    public class TessellationOptions
    {
        public double SurfaceDeviation { get; set; }

        public double AngleDeviation { get; set; }
    }

    /// <summary>Tessellation options of a body and of some of its faces.</summary>
    public class TessellationOptions2
    {
        readonly TessellationOptions bodyOptions;

        public TessellationOptions2(Body targetBody, TessellationOptions bodyOptions)
        {
            TargetBody = targetBody;
            this.bodyOptions = bodyOptions;
        }

        public Body TargetBody { get; }

        public TessellationOptions BodyOptions() { return bodyOptions; }

        public IDictionary<Face, TessellationOptions> FaceOptions { get; } = new Dictionary<Face, TessellationOptions>();

        /// <summary>Tessellate only the faces given options.</summary>
        public bool IgnoreBody { get; set; }
    }

    internal static class TessellationOptionsHelper
    {
        public static Internal.TessellationInfo ToInternal(TessellationOptions options)
        {
            return new Internal.TessellationInfo { SurfaceDeviation = options.SurfaceDeviation, AngleDeviation = options.AngleDeviation };
        }
    }

    public class FaceTessellation
    {
        internal FaceTessellation(IFaceRendering rendering)
        {
        }
    }

    public class BodyTessellation
    {
        internal BodyTessellation(Body body, IDictionary<Face, FaceTessellation> faceTessellations)
        {
            Body = body;
            FaceTessellations = faceTessellations;
        }

        public Body Body { get; }

        public IDictionary<Face, FaceTessellation> FaceTessellations { get; }
    }

    public class BooleanException : Exception
    {
        public enum BooleanFailureType
        {
            NoFailure,
            Failure,
            OpposedSheets,
            SolidHasVoid,
            PartialCoincidence,
            TSheet,
            NonManifold,
            NonManifoldTarget,
            NonManifoldTool,
            ImprintingFailed,
            IntersectFailed,
            InvalidFace,
            InsideOut,
            SameToolAndTarget,
            MissingGeom,
            DuplicateTools,
            InvalidTarget,
            InvalidTool,
            ResultNotSolid,
            TargetConsumed
        }

        BooleanException(string message) : base(message)
        {
        }

        internal static void Throw(global::OblaLio.Modeler.BooleanFailureInfo info)
        {
            throw new BooleanException(Unsupported.BooleanFailureInfo.Wrap(info).ToString());
        }
    }

    public enum FitMethod
    {
        Lines,
        Arcs,
        Spline
    }

    internal static class FitMethodHelper
    {
        public static Internal.FitMethod ToInternal(this FitMethod method) { return (Internal.FitMethod)method; }
    }

    public enum BodySaveFormat
    {
        Text,
        Binary
    }

    /// <summary>A new surface for a face.</summary>
    public class FaceGeometry
    {
        public FaceGeometry(Surface surface, bool isReversed)
        {
            Surface = surface;
            IsReversed = isReversed;
        }

        public Surface Surface { get; }

        public bool IsReversed { get; }
    }
}
