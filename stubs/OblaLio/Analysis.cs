// Stand-in for the CAD application (OblaLio): the analysis mesh controls of faces (their parameters,
// the size functions). The controls hold their faces and parameters; meshing is not done.
using System.Collections.Generic;
using System.Linq;
using OblaLio.Commands;

namespace OblaLio
{
    /// <summary>An element size control of faces, master or occurrence.</summary>
    public interface IAnalysisMeshFaceControl : IEvaluation
    {
        /// <summary>The element size, or null when the mesher computes it.</summary>
        double? ElementSize { get; set; }

        ICollection<INominalFace> Faces { get; }
    }

    /// <summary>An element size control seen through components.</summary>
    public class IAnalysisMeshFaceControlOcc : Occurrence, IAnalysisMeshFaceControl
    {
        public IAnalysisMeshFaceControlOcc(AnalysisMeshFaceControl master, IList<ComponentNode> path) : base(master, path)
        {
        }

        AnalysisMeshFaceControl Control => (AnalysisMeshFaceControl)Master;

        public double? ElementSize
        {
            get => Control.ElementSize;
            set => Control.ElementSize = value;
        }

        public ICollection<INominalFace> Faces => Control.Faces.Select(f => (INominalFace)((DocNode)f).CreateOccurrence(Path)).ToArray();
    }

    /// <summary>A mesh face style control of faces, master or occurrence.</summary>
    public interface IAnalysisMeshFaceStyleControl : IEvaluation
    {
        ICollection<INominalFace> Faces { get; }
    }

    /// <summary>A mesh face style control seen through components.</summary>
    public class IAnalysisMeshFaceStyleControlOcc : Occurrence, IAnalysisMeshFaceStyleControl
    {
        public IAnalysisMeshFaceStyleControlOcc(AnalysisMeshFaceStyleControl master, IList<ComponentNode> path) : base(master, path)
        {
        }

        public ICollection<INominalFace> Faces => ((AnalysisMeshFaceStyleControl)Master).Faces.Select(f => (INominalFace)((DocNode)f).CreateOccurrence(Path)).ToArray();
    }

    public enum SizeFunctionType
    {
        Curvature,
        Proximity,
        CurveAndProximity,
        Fixed
    }
}

namespace OblaLio.Api.V242
{
    public partial class DesignFaceGeneral
    {
        internal static ICollection<IDesignFace> Wrap(ICollection<INominalFace> faces) { return faces.Select(f => (IDesignFace)DocObjectGeneral.Wrap(f)).ToArray(); }

        internal static INominalFace Unwrap(string argName, IDesignFace face) { return (INominalFace)DocObjectGeneral.Unwrap(argName, face); }
    }
}

namespace OblaLio.Api.V242.Analysis
{
    /// <summary>An element size control of faces, master or occurrence.</summary>
    public interface IFaceSizeControl : IDocObject
    {
        Moniker<IFaceSizeControl> Moniker { get; }

        new FaceSizeControl Master { get; }

        new IFaceSizeControl Original { get; }

        new IPart Parent { get; }

        double? ElementSize { get; set; }

        ICollection<IDesignFace> Faces { get; }
    }

    /// <summary>A mesh face style control of faces, master or occurrence.</summary>
    public interface IMeshFaceStyleControl : IDocObject
    {
        Moniker<IMeshFaceStyleControl> Moniker { get; }

        new MeshFaceStyleControl Master { get; }

        new IMeshFaceStyleControl Original { get; }

        new IPart Parent { get; }

        ICollection<IDesignFace> Faces { get; }
    }

    /// <summary>How a mesher sizes the elements.</summary>
    public enum SizeFunction
    {
        Curvature,
        Proximity,
        CurvatureAndProximity,
        Fixed
    }
}

namespace OblaLio.Commands
{
    static class MeshControlMasters
    {
        /// <summary>The master of a node or occurrence: controls live with the masters of their faces.</summary>
        internal static DocNode Master(IEvaluation item) { return (item as Occurrence)?.Master ?? (DocNode)item; }
    }

    /// <summary>An element size control of faces: its parameters by type.</summary>
    public class AnalysisMeshFaceControl : DocNode, IAnalysisMeshFaceControl
    {
        readonly List<INominalFace> faces;
        readonly Dictionary<AnalysisMeshFaceControlParameterType, IFlexibleParameterValue> parameters;

        AnalysisMeshFaceControl(IEnumerable<INominalFace> faces, IDictionary<AnalysisMeshFaceControlParameterType, IFlexibleParameterValue> parameters)
        {
            Name = "Face Size";
            this.faces = faces.Select(f => (INominalFace)MeshControlMasters.Master(f)).ToList();
            this.parameters = new Dictionary<AnalysisMeshFaceControlParameterType, IFlexibleParameterValue>(parameters);
        }

        /// <summary>Adds a control of the faces to the part (the master part when given an occurrence).</summary>
        public static IAnalysisMeshFaceControl Create(IEvaluation part, ICollection<INominalFace> faces, IDictionary<AnalysisMeshFaceControlParameterType, IFlexibleParameterValue> parameters)
        {
            return MeshControlMasters.Master(part).Add(new AnalysisMeshFaceControl(faces, parameters));
        }

        public ICollection<INominalFace> Faces => faces.ToArray();

        public double? ElementSize
        {
            get => parameters.TryGetValue(AnalysisMeshFaceControlParameterType.ElementSize, out var size) ? ((FlexibleLengthParameterValue)size).Length : (double?)null;
            set
            {
                if (value.HasValue) parameters[AnalysisMeshFaceControlParameterType.ElementSize] = new FlexibleLengthParameterValue(value.Value);
                else parameters.Remove(AnalysisMeshFaceControlParameterType.ElementSize);
            }
        }

        public override Occurrence CreateOccurrence(IList<ComponentNode> path) { return new IAnalysisMeshFaceControlOcc(this, path); }
    }

    /// <summary>A mesh face style control of faces.</summary>
    public class AnalysisMeshFaceStyleControl : DocNode, IAnalysisMeshFaceStyleControl
    {
        readonly List<INominalFace> faces;

        AnalysisMeshFaceStyleControl(IEnumerable<INominalFace> faces)
        {
            Name = "Face Style";
            this.faces = faces.Select(f => (INominalFace)MeshControlMasters.Master(f)).ToList();
        }

        /// <summary>Adds a control of the faces to the part (the master part when given an occurrence).</summary>
        public static IAnalysisMeshFaceStyleControl Create(IEvaluation part, ICollection<INominalFace> faces)
        {
            return MeshControlMasters.Master(part).Add(new AnalysisMeshFaceStyleControl(faces));
        }

        public ICollection<INominalFace> Faces => faces.ToArray();

        public override Occurrence CreateOccurrence(IList<ComponentNode> path) { return new IAnalysisMeshFaceStyleControlOcc(this, path); }
    }

    public static class AmiMeshControlHelper
    {
        /// <summary>The element size the mesher would pick for the faces: the mesher's work, so none (null).</summary>
        public static double? GetCalculatedElementSize(ICollection<IEvaluation> faces) { return null; }
    }

    public enum AnalysisMeshFaceControlParameterType
    {
        ElementSize,
        DivisionNumber
    }

    /// <summary>A value of a mesh control's parameter.</summary>
    public interface IFlexibleParameterValue
    {
    }

    public class FlexibleLengthParameterValue : IFlexibleParameterValue
    {
        public FlexibleLengthParameterValue(double length)
        {
            Length = length;
        }

        public double Length { get; }
    }

    public class FlexibleIntegerParameterValue : IFlexibleParameterValue
    {
        public FlexibleIntegerParameterValue(int value)
        {
            Value = value;
        }

        public int Value { get; }
    }
}
