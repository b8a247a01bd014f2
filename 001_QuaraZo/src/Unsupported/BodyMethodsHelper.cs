/*
 * Projects a planar set of curves along a direction onto chosen faces of one solid body, and
 * returns the projected curves that have non-zero length. ProjectPlanarLines first checks that the
 * faces share a solid body and that the curves lie in one plane, either a supplied plane or one
 * found from the curves. It then splits polygon curves into sub-curves, copies the target faces
 * into a temporary body and hands everything to the default modeler. The results are filtered by
 * length and, unless projection sorting is enabled, by face orientation.
 */
using System.Collections.Generic;
using System.Linq;
using OblaLio.Collections;
using OblaLio.Geometry;
using OblaLio.Modeler;
using OblaLio.Utility;

namespace OblaLio.Api.V242.Unsupported
{
    internal static class BodyMethodsHelper
    {
        /// <summary>
        /// Throws ArgumentException when the faces span several bodies, the body is not a solid, or
        /// the curves are not coplanar; returns an empty list when the modeler yields nothing.
        /// </summary>
        public static ICollection<ITrimmedCurve> ProjectPlanarLines(ICollection<IFace> targetFaces, ICollection<ITrimmedCurve> trimmedCurves, Direction dir, double distance,
            Geometry.Plane planeHint)
        {
            if (!targetFaces.TryGetCommonNonNullValue(o => o.Body, out var body))
                throw new System.ArgumentException("Faces are not of the same body.");
            if (!(body is ISolidBody solidBody))
                throw new System.ArgumentException("Could not get parent body/");
            IPlane projectionPlane;
            if (planeHint != null)
            {
                var plane = Geometry.Plane.Unwrap("planeHint", planeHint);
                if (!dir.IsParallelTo(plane.DirZ))
                {
                    throw new System.ArgumentException("Provided direction is not normal to provided plane");
                }
                // Point curves have no extent, so only their start point is tested; every other
                // curve must lie wholly in the plane.
                if (trimmedCurves.Any(c => ((c.Geometry is Geometry.PointCurve
                                             && !plane.ContainsPoint(c.StartPoint))
                                             || (!(c.Geometry is Geometry.PointCurve) && !plane.ContainsCurve(c)))))
                {
                    throw new System.ArgumentException("Provided plane does not contain all provided curves");
                }
                projectionPlane = plane;
            }
            else if (!TrimmedCurve.IsPlanarSet(trimmedCurves, out projectionPlane))
                throw new System.ArgumentException("Curves are not planar");

            trimmedCurves = Commands.ProjectToSolidHelper.SeparatePolygonSubCurves(trimmedCurves) ;
            var resultsList = new List<ITrimmedCurve>();
            // The projection runs against a copy holding only the target faces, and the using
            // block disposes that copy on every exit, including the early empty return.
            using (ISolidBody projectionBody = ((ISolidBodyInternal)solidBody).CopyFaces(targetFaces))
            {
                var projections = DefaultModeler.Modeler.ProjectLinesOnBody(trimmedCurves, dir, distance, projectionBody);

                if (projections == null || !projections.Any())
                    return EmptyList<ITrimmedCurve>.Default;

                if (!global::OblaLio.IncubatorOptions.SortProjection)
                {
                    foreach (var projectionPair in projections)
                    {
                        //skip zero - lengths
                        if (!projectionPair.First.Length.EqualLengths(0))
                        {
                            if (projectionBody.Faces.Count > 1)
                            {
                                var normal = projectionPair.Second.ProjectPoint(projectionPair.First.MidPoint).Normal;
                                if (projectionPair.Second.IsReversed) normal = -normal;
                                // Keeps a curve only where the oriented face normal opposes the
                                // direction: with dir (0,0,-1) a top face normal (0,0,1) gives -1
                                // and is kept, while a bottom face gives 1 and is dropped.
                                if (normal * dir < 0)
                                {
                                    resultsList.Add(TrimmedCurve.Create(projectionPair.First,Matrix.Identity));
                                }
                            }
                            else
                            {
                                resultsList.Add(TrimmedCurve.Create(projectionPair.First, Matrix.Identity));
                            }
                        }
                    }
                }
                else
                {
                    foreach (var projectionPair in projections)
                    {
                        if (!projectionPair.First.Length.EqualLengths(0))
                            resultsList.Add(TrimmedCurve.Create(projectionPair.First, Matrix.Identity));
                    }
                }

                // Disposes the body that owns the projected curves, after the results have been
                // created from them.
                projections.First().First.Body.Dispose();
            }
            return resultsList;
        }
    }
}
