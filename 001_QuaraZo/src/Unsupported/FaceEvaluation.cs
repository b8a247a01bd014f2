using System;
using System.Diagnostics.CodeAnalysis;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Modeler;
using IFace = OblaLio.Modeler.IFace;

namespace OblaLio.Api.V242.Unsupported
{
    /// <summary>
    /// Holds basic evaluation data from a point on a face
    /// </summary>
    [Serializable]
    public class FaceEvaluation : RemoteObject
    {
        private readonly OblaLio.Api.V242.Modeler.Face _face;
        private readonly OblaLio.Api.V242.Geometry.PointUV _pointUV;
        /// <summary>
        /// The point is nullable. HasPoint reports whether it is set, and reading Point while it is
        /// unset throws InvalidOperationException.
        /// </summary>
        private readonly Nullable<OblaLio.Api.V242.Geometry.Point> _point3D;
        private readonly OblaLio.Api.V242.Geometry.Direction _faceNormal;
        private readonly OblaLio.Api.V242.Modeler.Topology _otherTopologyOnPoint;

        /// <summary>
        /// Private constructor, so instances are made only through Wrap.
        /// </summary>
        FaceEvaluation(OblaLio.Api.V242.Modeler.Face face, OblaLio.Api.V242.Geometry.PointUV pointUv, Nullable<OblaLio.Api.V242.Geometry.Point> point3D, OblaLio.Api.V242.Geometry.Direction faceNormal, OblaLio.Api.V242.Modeler.Topology topologyOnPoint)
        {
            this._face = face;
            this._pointUV = pointUv;
            this._point3D = point3D;
            this._faceNormal = faceNormal;
            _otherTopologyOnPoint = topologyOnPoint;
        }

        /// <summary>
        /// Gets the face that the FaceEvaluation is lying on.
        /// </summary>
        public OblaLio.Api.V242.Modeler.Face Face { get { return _face; } }

        /// <summary>
        /// Gets whether the FaceEvaluation is clearly defined at its location
        /// </summary>
        public bool HasPoint { get {return _point3D.HasValue; } }

        /// <summary>
        /// Gets, for points on vertices or edges, if they are associated with a topology different to the face being evaluated.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "_otherTopologyOnPoint", Justification = "Ignore the Create method result as this variable might not be used")]
        public OblaLio.Api.V242.Modeler.Topology SecondaryTopology { get { return _otherTopologyOnPoint; } }

        /// <summary>
        /// Gets the 3D point on the face (valid if HasPoint is true)
        /// </summary>
        public OblaLio.Api.V242.Geometry.Point Point { get { return _point3D.Value; } }

        /// <summary>
        /// Gets the UV location of the point the FaceEvaluation is lying on.
        /// </summary>
        public OblaLio.Api.V242.Geometry.PointUV UV { get { return _pointUV; } }

        /// <summary>
        /// Gets the normal direction at the point the FaceEvaluation is lying on.
        /// </summary>
        public OblaLio.Api.V242.Geometry.Direction Normal { get { return _faceNormal; } }

        /// <summary>
        /// wrap
        /// </summary>
        /// <param name="item">the item to wrap</param>
        /// <returns></returns>
        public static FaceEvaluation Wrap(OblaLio.Modeler.FaceEvaluation item) 
        {
          var face = OblaLio.Api.V242.Modeler.Face.Wrap(item.Face);
          // UV, point and normal are copied coordinate by coordinate into new API geometry values,
          // so the result does not hold the modeler's value objects.
          var pointUV = OblaLio.Api.V242.Geometry.PointUV.Create(item.PointUV.U, item.PointUV.V);
          // The point stays null when the source evaluation has none, which makes HasPoint false
          // on the wrapper.
          Nullable<OblaLio.Api.V242.Geometry.Point> point =null;
          if (item.Point.HasValue)
          {
            point = OblaLio.Api.V242.Geometry.Point.Create(item.Point.Value.X, item.Point.Value.Y, item.Point.Value.Z);
          }
          var faceNormal = OblaLio.Api.V242.Geometry.Direction.Create(item.Normal.X, item.Normal.Y, item.Normal.Z);
          // Secondary topology stays null when the source has none; Topology.Wrap is called only
          // for a non-null value.
          OblaLio.Api.V242.Modeler.Topology secondaryTopology = null;
          if (item.SecondaryTopology != null)
          {
           secondaryTopology = OblaLio.Api.V242.Modeler.Topology.Wrap(item.SecondaryTopology);
          }
          return new FaceEvaluation(face, pointUV, point, faceNormal,secondaryTopology);
        }
    }
}
