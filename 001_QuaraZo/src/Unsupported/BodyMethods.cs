/*
 * Puts a static facade over solid and sheet body operations: projecting curves, building bodies
 * from facets, stitching, knitting, combining, splitting, imprinting, offsetting, gap and hole
 * finding, face replacement, blending, inspection, repair, tessellation, saving and sweeping. Each
 * public method on BodyMethods and its nested Recognition class forwards to one
 * UnsupportedBodyMethodsStatic instance, created lazily and cached in the only static field. That
 * instance unwraps API wrappers such as Body, Face, Edge and ITrimmedCurve into modeler
 * interfaces, calls DefaultModeler.Modeler or a helper, and wraps the results back. Many calls run
 * inside RemoteObject.Execute or RemoteObject.Result, and edits are bracketed by a Transaction
 * and, when the body has a nominal body, a BodyTracker inside a BufferedTrackerBlock that is
 * committed after the transaction.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Modeler;
using OblaLio.Collections;
using BufferedTrackerBlock = OblaLio.Modeler.BufferedTrackerBlock;
using DefaultModeler = OblaLio.Modeler.DefaultModeler;
using ICurve = OblaLio.Geometry.ICurve;
using IEdge = OblaLio.Modeler.IEdge;
using IFace = OblaLio.Modeler.IFace;
using IFaceInfo = OblaLio.Modeler.IFaceInfo;
using IModelerHelixCurve = OblaLio.Geometry.IModelerHelixCurve;
using ISolidBody = OblaLio.Modeler.ISolidBody;
using ITopology = OblaLio.Modeler.ITopology;

namespace OblaLio.Api.V242.Unsupported
{
    /// <summary>
    /// Contains static methods that were not ready for the Enterprise release.
    /// </summary>
    /// <remarks>
    /// The OblaLio Unsupported namespace contains code that is released from OblaLio, but not supported
    /// by OblaLio. The code may be robust enough to be used in a OblaLio solution addition, however, OblaLio
    /// takes no responsibility for maintaining backwards compatibility for this code.
    /// The same disciplines of testing that OblaLio does for its general API do not necessarily apply.
    /// Object models or parameters contained in the Unsupported namespace may be changed or removed without any notice.
    /// For example:
    /// <ul>
    /// <li>Support is not available.</li>
    /// <li>There may be no warning of breaking changes.</li>
    /// <li>It may only work in the version of OblaLio in which it is released.</li>
    /// <li>There are no plans to make the API robust from a backwards compatibility perspective.</li>
    /// </ul>
    /// </remarks>
    public class BodyMethods
    {
        /// <summary>
        /// Cached implementation instance shared by every public method, including those of the
        /// nested Recognition class; it stays null until Static is first read.
        /// </summary>
        private static UnsupportedBodyMethodsStatic factory;
        /// <summary>
        /// The ??= operator creates the instance through SingleCall.Create on first use and returns
        /// the stored one on every later call, so all callers share one instance.
        /// </summary>
        private static UnsupportedBodyMethodsStatic Static => factory ??= SingleCall.Create<UnsupportedBodyMethodsStatic>();

        #region Projection Curves

        /// <summary>
        /// ProjectPlanarLines Summary
        /// This method also creates a Planar surface of an appropriate size on which to deposit the projected curve
        /// </summary>
        /// <param name="targetFaces">The collection of surfaces to which we want to project a set of curves</param>
        /// <param name="trimmedCurves">The curves to be projected along the specified vector</param>
        /// <param name="dir">the projection direction</param>
        /// <param name="distance">the distance from some item in the post-projection direction</param>
        /// <param name="plane">the plane to which the trimmedCurves are projected, if null then the plane of the first Surface is used</param>
        /// <returns>TrimmedCurve sockets that have been projected onto the body</returns>
        public static ICollection<ITrimmedCurve> ProjectPlanarLines(ICollection<Face> targetFaces,
            ICollection<ITrimmedCurve> trimmedCurves, Direction dir, double distance, Plane plane = null)
            => Static.ProjectPlanarLines(targetFaces, trimmedCurves, dir, distance, plane);

        // Automatically calculate an appropriate distance away from the  input trimmed curves
        /// <summary>
        /// ProjectPlanarLines Summary
        /// This method also creates a Planar surface of an appropriate size on which to deposit the projected curve
        /// </summary>
        /// <param name="targetFaces">The collection of surfaces to which we want to project a set of curves</param>
        /// <param name="trimmedCurves">The curves to be projected along the specified vector</param>
        /// <param name="dir">the projection direction</param>
        /// <param name="plane">the plane to which the trimmedCurves are projected, if null then the plane of the first Surface is used</param>
        public static ICollection<ITrimmedCurve> ProjectPlanarLines(ICollection<Face> targetFaces,
            ICollection<ITrimmedCurve> trimmedCurves, Direction dir, Plane plane = null)
        {
            // Box.Empty is the starting value for the union below, so the result covers exactly
            // the boxes of the faces enumerated.
            var supportBodyBoundingBox = Box.Empty;

            // FIND a bounding box of the targetFaces
            foreach (Face face in targetFaces)
            {
                // Each face box is taken with Matrix.Identity, so it is measured in the faces' own
                // world coordinates and merged into the running box by the |= union.
                supportBodyBoundingBox |= face.GetBoundingBox(Matrix.Identity);
            }

            // FIND the maximum distance from any corner of the supportBodyBoundingBox to the plane
            // (with no plane, the curves' own plane is used: measure from a point of the curves)
            Point origin = plane != null ? plane.Frame.Origin : trimmedCurves.First().StartPoint;
            // The loop keeps the largest distance from the projection origin to any of the box
            // corners. For example, with the origin at (0,0,0) and a box spanning (0,0,0) to
            // (3,4,0), the farthest corner is 5 away. An empty trimmedCurves collection makes
            // First() above throw before this point when no plane is given.
            double distance = 0.0;
            foreach (Point p in supportBodyBoundingBox.Corners)
            {
                // Distance between the origin and one corner, taken as the magnitude of their
                // difference vector.
                double delta = (origin - p).Magnitude;
                if (delta > distance)
                {
                    distance = delta;
                }
            }

            // Twice the farthest corner distance is passed on; in the example above, 5 becomes 10.
            // The argument checks run only inside this call, after the bounding box and distance
            // have been computed.
            return Static.ProjectPlanarLines(targetFaces, trimmedCurves, dir, distance * 2, plane);
        }

        #endregion

        #region CreateFromFacets

        /// <summary>
        /// Create a sheet body (probably containing triangles) from lists of vertices.  Specific usages
        /// might include converting triangles into <see cref="Body"/>.  The winding direction of each vertex
        /// group determines which side of the body is solid and which is outside.
        /// </summary>
        /// <param name="vertices">
        /// A list of vertices defining the body.
        /// </param>
        /// <returns>A list of bodies created from these vertices.</returns>
        public static ICollection<Body> CreateFromFacets(IList<Point> vertices)
            => Static.CreateFromFacets(vertices);

        #endregion

        /// <summary>
        /// Unwraps the input bodies, lets the implementation fill a fresh list with stitched
        /// modeler bodies, then wraps each one. Nothing here goes through RemoteObject; the tracker
        /// may be null.
        /// </summary>
        public static ICollection<Body> StitchBodies(ICollection<Body> iBodies, double iTolerance, Tracker tracker)
        {
            ICollection<ISolidBody> toolBodies = Body.Unwrap("toolBodies", iBodies);
            // Starts empty and is filled by the implementation only after its transaction and
            // tracker block are committed.
            ICollection<ISolidBody> resultbodies = new List<ISolidBody>();
            Static.StitchBodies(toolBodies, resultbodies, iTolerance, tracker);
            ICollection<Body> oBodies = new List<Body>();
            foreach (var resultbody in resultbodies)
            {
                // Wraps the stitched bodies in the order the modeler returned them.
                oBodies.Add(Body.Wrap(resultbody));
            }

            return oBodies;
        }

        /// <summary>
        /// Builds per-body tessellation requests from the options and returns one BodyTessellation
        /// for each body the modeler rendered.
        /// </summary>
        public static void GetTessellation(ICollection<TessellationOptions2> tessOptions,
            out ICollection<BodyTessellation> tessellatedFacets)
        {
            // Assigns the out parameter before any work so it has a value, although the call below
            // sets it again.
            tessellatedFacets = null;
            var converted = new List<KeyValuePair<ISolidBody, TessellationOptions2>>();
            foreach (var tessOption in tessOptions)
            {
                // Each option is paired with its target body's Subject; the list keeps the input
                // order, which the implementation relies on to match renderings back to options by
                // index.
                converted.Add(
                    new KeyValuePair<ISolidBody, TessellationOptions2>(tessOption.TargetBody.Subject, tessOption));
            }

            // Passes no tracker, so the implementation's tracker block is built around null.
            Static.GetBodiesTessellation(converted, out tessellatedFacets, null);
        }

        #region FindBadFaces

        /// <summary>
        /// Returns null when the body has no nominal body, and otherwise null or a list depending
        /// on whether the helper reports faces.
        /// </summary>
        public static ICollection<Face> FindBadFaces(Body body)
            => Static.FindBadFaces(body);

        #endregion

        #region OffsetBodyFaces

        /// <summary>
        /// Uses Accuracy.LinearResolution as the tolerance; a null faces list offsets every face of
        /// the body.
        /// </summary>
        public static bool OffsetBodyFaces(Body body, IList<Face> faces, double offsetDistance,
            out OffsetErrorInfo errorInfo)
            => Static.OffsetBodyFaces(body, faces, offsetDistance, out errorInfo);

        #endregion

        /// <summary>
        /// Returns false when the modeler reports failure or throws; errorInfo is set only when the
        /// modeler produced error details.
        /// </summary>
        public static bool OffsetBodyFaces(Body body, IList<Face> faces, double offsetDistance, double tolerance,
            out OffsetErrorInfo errorInfo)
            => Static.OffsetBodyFaces(body, faces, offsetDistance, tolerance, out errorInfo);

        #region FindGaps

        /// <summary>
        /// The angle is in degrees and is converted to radians before the search; on any exception
        /// the result is an empty list.
        /// </summary>
        public static IList<IList<Edge>> FindGaps(Body body, double angle = 10.0, double distance = 0.0001)
            => Static.FindGaps(body, angle, distance);

        #endregion

        #region FixGaps

        /// <summary>
        /// Each inner list is one gap to close. An empty outer list returns true without committing
        /// anything.
        /// </summary>
        public static bool FixGaps(Body body, IList<IList<Edge>> gaps, double angle = 10.0, double distance = 0.0001)
            => Static.FixGaps(body, gaps, angle, distance);

        /// <summary>
        /// Finds gaps and closes them in one write operation; the result is true even when no gap
        /// is found.
        /// </summary>
        public static bool FindAndFixGaps(Body body, double angle = 10.0, double distance = 0.0001)
            => Static.FindAndFixGaps(body, angle, distance);

        #endregion

        #region FindMissingFaces

        /// <summary>
        /// Same shape as FindGaps, but returns edge groups that the modeler reports as bounding
        /// missing faces.
        /// </summary>
        public static IList<IList<Edge>> FindMissingFaces(Body body, double angle = 10.0, double distance = 0.0001)
            => Static.FindMissingFaces(body, angle, distance);

        #endregion

        #region GetIntersectionCurves

        /// <summary>
        /// Returns null, not an empty collection, when the modeler finds no intersection curves.
        /// </summary>
        public static ICollection<ITrimmedCurve> GetIntersectionCurves(Body iTarget, Body iBlank)
            => Static.GetIntersectionCurves(iTarget, iBlank);

        #endregion

        #region SplitOpenBody

        /// <summary>
        /// Splits an open body. The tool must have at least one edge that is coplanar with the surface. After
        /// imprinting the surface(s), OblaLio will use the input direction to split the open body
        /// </summary>
        /// <param name="sheet">Circular sheet to be split</param>
        /// <param name="solid">The tool body that will split the body after imprint is complete</param>
        /// <param name="splitbodies">The output body(ies) that have been created from splitting the inputs</param>
        /// <returns>Whether the split succeeded or failed</returns>
        public static bool SplitOpenBody(
            Body sheet,
            Body solid,
            ref ICollection<Body> splitbodies,
            ref BooleanFailureInfo errInfo)
            => Static.SplitOpenBody(sheet, solid, ref splitbodies, ref errInfo);

        /// <summary>
        /// Passes a null errInfo; the implementation copies failure details out only when errInfo
        /// is not null, so this overload discards them.
        /// </summary>
        public static bool SplitOpenBody(Body sheet, Body solid, ref ICollection<Body> splitbodies)
        {
            BooleanFailureInfo errInfo = null;
            return Static.SplitOpenBody(sheet, solid, ref splitbodies, ref errInfo);
        }

        /// <summary>
        /// Splits an open body. The tool must have at least one edge that is coplanar with the surface. After
        /// imprinting the surface(s), OblaLio will use the input direction to split the open body
        /// </summary>
        /// <param name="sheet">Circular sheet to be split</param>
        /// <param name="tools">The tool body that will split the body after imprint is complete</param>
        /// <param name="splitbodies">The output body(ies) that have been created from splitting the inputs</param>
        /// <returns>Whether the split succeeded or failed</returns>
        public static bool SplitOpenBody(
            Body sheet,
            ICollection<Body> tools,
            ref ICollection<Body> splitbodies,
            ref BooleanFailureInfo errInfo)
            => Static.SplitOpenBody(sheet, tools, ref splitbodies, ref errInfo);

        /// <summary>
        /// Multi-tool variant that also discards failure details by passing a null errInfo.
        /// </summary>
        public static bool SplitOpenBody(Body sheet, ICollection<Body> tools, ref ICollection<Body> splitbodies)
        {
            BooleanFailureInfo errInfo = null;
            return Static.SplitOpenBody(sheet, tools, ref splitbodies, ref errInfo);
        }

        #endregion

        #region ImprintPlaneOnBody

        /// <summary>
        ///  Imprint round sheet edge onto the face of solid body
        /// </summary>
        /// <param name="plane"> The given plane </param>
        /// <param name="body">Solid body</param>
        public static bool ImprintPlaneOnBody(Plane plane, Body body, ref ICollection<Edge> splitEdges)
            => Static.ImprintPlaneOnBody(plane, body, ref splitEdges);

        #endregion

        /// <summary>
        /// Runs without RemoteObject, with merging off, and throws a BooleanException or the
        /// inconsistent-bodies error on failure instead of returning details.
        /// </summary>
        public static ICollection<Body> CombineSolidBodies(ICollection<Body> bodies)
            => Static.CombineSolidBodies(bodies);

        /// <summary>
        /// Runs the throwing combine inside RemoteObject.Execute with write access; the delegate
        /// stores its result in the captured local.
        /// </summary>
        public static ICollection<Body> CombineSolidBodies(ICollection<Body> bodies, bool merge)
        {
            // Stays null until the delegate assigns it.
            ICollection<Body>? results = null;

            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                Static.CombineSolidBodies(bodies, merge, out results);
            });

            return results;
        }

        /// <summary>
        /// Non-throwing variant: failures come back through errorInfo together with an empty list,
        /// and errorInfo is null on success.
        /// </summary>
        public static ICollection<Body> CombineSolidBodies(ICollection<Body> bodies, MergeBodiesOptions opts,
            out BooleanFailureInfo? errorInfo)
        {
            errorInfo = null;
            return Static.CombineSolidBodies(bodies, opts, out errorInfo);
        }

        /// <summary>
        /// Knits inside RemoteObject.Execute with write access; the implementation throws when
        /// knitting yields no body.
        /// </summary>
        public static ICollection<Body> KnitBodies(ICollection<Body> bodies, KnitOptions opts)
        {
            ICollection<Body>? results = null;

            // The delegate writes into the captured results local, which is returned after Execute
            // completes.
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                Static.KnitBodies(bodies, opts, out results);
            });

            return results;
        }

        // revolve a set of trimmed curves given an axis and angle
        public static Body RevolveTrimmedCurves(ICollection<ITrimmedCurve> profileCurves, Point axisOrigin,
            Direction axisDirection, double angleInDegrees)
            => Static.RevolveTrimmedCurves(profileCurves, axisOrigin, axisDirection, angleInDegrees);

        #region ReplaceFaceGeometry

        /// <summary>
        /// Applies new surfaces to the given faces of the body; every face key must belong to that
        /// body.
        /// </summary>
        public static void ReplaceFaceGeometry(Body body, IDictionary<Face, FaceGeometry> faceToGeometry,
            ReplaceFaceOptions opts)
            => Static.ReplaceFaceGeometry(body, faceToGeometry, opts);

        /// <summary>
        /// Builds a ReplaceFaceOptions from the three values, leaving face-intersection checking at
        /// its default.
        /// </summary>
        public static void ReplaceFaceGeometry(Body body, IDictionary<Face, FaceGeometry> faceToGeometry,
            bool allowTopoChanges, double tolerance, bool allowNonManifold)
            => Static.ReplaceFaceGeometry(body, faceToGeometry, allowTopoChanges, tolerance, allowNonManifold);

        /// <summary>
        /// Same as above with non-manifold results disallowed.
        /// </summary>
        public static void ReplaceFaceGeometry(Body body, IDictionary<Face, FaceGeometry> faceToGeometry,
            bool allowTopoChanges, double tolerance)
            => Static.ReplaceFaceGeometry(body, faceToGeometry, allowTopoChanges, tolerance, false);

        /// <summary>
        /// Uses Accuracy.LinearResolution as tolerance and disallows non-manifold results.
        /// </summary>
        public static void ReplaceFaceGeometry(Body body, IDictionary<Face, FaceGeometry> faceToGeometry,
            bool allowTopoChanges)
            => Static.ReplaceFaceGeometry(body, faceToGeometry, allowTopoChanges, Accuracy.LinearResolution, false);

        /// <summary>
        /// Allows topology changes, uses Accuracy.LinearResolution and disallows non-manifold
        /// results.
        /// </summary>
        public static void ReplaceFaceGeometry(Body body, IDictionary<Face, FaceGeometry> faceToGeometry)
            => Static.ReplaceFaceGeometry(body, faceToGeometry, true, Accuracy.LinearResolution, false);

        #endregion

        // Blending Method
        /// <summary>
        /// BLEND Faces - Blends Concave edges between two input surface lists
        /// </summary>
        /// <returns>A list of the <see cref="Face"/> ? blended in the process</returns>
        public static List<Face> BlendFaces(Body body, ICollection<Face> leftSupports, ICollection<Face> rightSupports,
            double radius)
            => Static.BlendFaces(body, leftSupports, rightSupports, radius, false, Point.Create(0.0, 0.0, 0.0));

        /// <summary>
        /// Passes hasPoint as true so the help point reaches the modeler; the overload above passes
        /// false, and its origin point is then ignored.
        /// </summary>
        public static List<Face> BlendFaces(Body body, ICollection<Face> leftSupports, ICollection<Face> rightSupports,
            double radius, Point helpPoint)
            => Static.BlendFaces(body, leftSupports, rightSupports, radius, true, helpPoint);

        #region Inspect

        /// <summary>
        /// Inspects several topologies in one modeler call; returns null when the modeler gives no
        /// result.
        /// </summary>
        public static InspectResult InspectModel(ICollection<Topology> entities, InspectOptions options)
            => Static.Inspect(entities, options);

        /// <summary>
        /// Wraps the single entity in a one-element list and inspects that.
        /// </summary>
        public static InspectResult InspectModel(Topology entity, InspectOptions options)
            => Static.Inspect(entity, options);

        #endregion

        #region RepairBody

        /// <summary>
        /// Given a collection of CheckMessages, this will repair Interoperability defects
        /// </summary>
        /// <param name="defects">Collection of CheckMessages to be fixed</param>
        public static void RepairBody(ICollection<OblaLio.Api.V242.Modeler.CheckMessage> defects)
            => Static.RepairBody(defects);

        #endregion

        /// <summary>
        /// Runs the modeler's edge precision optimisation inside a write operation and returns its
        /// success flag.
        /// </summary>
        public static bool FixInexactEdges(Body body)
            => Static.FixInexactEdges(body);

        /// <summary>
        /// Gets the ModelerId Key on any Topology
        /// </summary>
        public static int GetModelerId(Topology entity)
        {
            // -1 is returned when the entity or its modeler body cannot be resolved.
            int id = -1;
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                // The delegate runs under RemoteObject.Execute with write access; its result
                // reaches the caller through the captured id.
                id = Static.GetModelerId(entity);
            });

            return id;
        }

        /// <summary>
        /// Writes the bodies to path in the chosen format inside a write operation; the
        /// implementation checks the export licence first and throws when the save reports failure.
        /// </summary>
        public static void SaveBodies(ICollection<Body> bodies, BodySaveFormat format, string path)
        {
            // Any exception from the licence check or the save propagates out of this call.
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
            {
                Static.SaveBodies(bodies, format, path);
            });
        }

        /// <summary>
        /// given a collection for trimmedCurves and a path of trimmedCurves
        /// create a surface along the specified path
        /// </summary>
        /// <param name="chain">collect of curves to sweep - must be topologically connected</param>
        /// <param name="path">path to sweep along - must be topologically connected</param>
        public static SweepOutcome SweepChain(ICollection<ITrimmedCurve> chain, ICollection<ITrimmedCurve> path,
            SweepOptions options)
            => Static.SweepChain(chain, path, options);

        /// <summary>
        /// Groups feature-recognition helpers; each calls the shared implementation without
        /// RemoteObject and returns grouped wrapped faces or edges.
        /// </summary>
        public class Recognition
        {
            /// <summary>
            /// Will return a collection of list of edges, where each list corresponds to one hole
            /// The input body must be a sheed body
            /// </summary>
            public static List<List<Edge>> FindSheetHoles(Body body, double fitError)
            {
                // FastIndexList adds indexing capabilities.
                List<List<Edge>> holes = new FastIndexList<List<Edge>>();

                // The implementation appends one list of edges per hole to the list passed in; it
                // does not replace the list.
                BodyMethods.Static.FindSheetHoles(body, fitError, ref holes);

                return holes;
            }

            /// <summary>
            /// Will return a collection of cylindrical and planar faces that make up a bolt hole
            ///
            /// Maximum radius below which bolt holes will be searched for.Suggested: 1 inch.
            /// </summary>
            /// <param name="maxRadiusCutoff">the Max radius for a bolthole</param>
            /// <param name="fitError">the Maximum allowable absolute deviation between the returned face and the logo filleted</param>
            public static List<List<Face>> FindBoltHoles(Body body, double maxRadiusCutoff, double fitError)
            {
                // FastIndexList adds indexing capabilities.
                List<List<Face>> bolts = new FastIndexList<List<Face>>();

                // Each bolt hole becomes one inner list of faces appended to bolts.
                BodyMethods.Static.FindBoltHoles(body, maxRadiusCutoff, fitError, ref bolts);

                return bolts;
            }

            public static List<List<Face>> FindLogos(Body body, double minHeight, double maxHeight, double maxFilletRadioAsSharp, double fitError)
            {
                // FastIndexList adds indexing capabilities.
                List<List<Face>> logos = new FastIndexList<List<Face>>();

                // Body version: the modeler searches the whole body and each logo becomes one
                // inner list of faces.
                BodyMethods.Static.FindLogos(body, minHeight, maxHeight, maxFilletRadioAsSharp, fitError, ref logos);

                return logos;
            }

            public static List<List<Face>> FindLogos(IDictionary<IFace, IFaceInfo> knownTess, double minHeight, double maxHeight, double maxFilletRadioAsSharp, double fitError)
            {
                // A plain List is used here, unlike the body version, which uses FastIndexList.
                List<List<Face>> logos = new List<List<Face>>();

                // Tessellation version: the dictionary of known face information is passed to the
                // modeler unchanged.
                BodyMethods.Static.FindLogos(knownTess, minHeight, maxHeight, maxFilletRadioAsSharp, fitError, ref logos);

                return logos;
            }

            public static List<List<Face>> FindLogos(ICollection<Face> faces, double minHeight, double maxHeight, double maxFilletRadioAsSharp, double fitError)
            {
                List<List<Face>> logos = new List<List<Face>>();

                // Faces version: only the given faces are searched.
                BodyMethods.Static.FindLogos(faces, minHeight, maxHeight, maxFilletRadioAsSharp, fitError, ref logos);

                return logos;
            }

            /// <summary>
            /// Finds the helixes.
            /// </summary>
            /// <param name="inTheseEdges">The in these edges.</param>
            /// <param name="minRadius">The minimum radius.</param>
            /// <param name="maxRadius">The maximum radius.</param>
            /// <param name="fitRadiusError">The fit radius error.</param>
            /// <returns>List of a collection of Edges.</returns>
            public static List<Pair<ITrimmedCurve, ICollection<Edge>>> FindHelixes(ICollection<Edge> inTheseEdges, double minRadius, double maxRadius, double fitRadiusError)
            {
                // One entry per helix the modeler reports, in the modeler's order.
                List<Pair<ITrimmedCurve, ICollection<Edge>>> resultList = new List<Pair<ITrimmedCurve, ICollection<Edge>>>();

                List<IEdge> innerEdges = new List<IEdge>();
                foreach (Edge edge in inTheseEdges)
                {
                    // RawSubject gives the modeler edge behind each API edge.
                    innerEdges.Add(edge.RawSubject);
                }
                // The modeler fills this collection; each pair holds a helix curve and the edges
                // it was fitted from.
                ICollection<Pair<IModelerHelixCurve, ICollection<IEdge>>> helixesAndProgenitors = new List<Pair<IModelerHelixCurve, ICollection<IEdge>>>();
                Static.FindHelixes(innerEdges, minRadius, maxRadius, fitRadiusError, ref helixesAndProgenitors);
                foreach (Pair<IModelerHelixCurve, ICollection<IEdge>> pair in helixesAndProgenitors)
                {
                    ITrimmedCurve trimmedCurve = null;
                    // The helix curve may be null; the pair is then still returned, with a null
                    // curve and its wrapped edges.
                    if (pair.First != null)
                    {
                        IModelerHelixCurve curve = pair.First;
                        // The trimmed curve covers the helix over its own full interval from
                        // GetInterval.
                        trimmedCurve = TrimmedCurve.Wrap(OblaLio.Geometry.TrimmedCurve.Create((ICurve)curve, curve.GetInterval()));
                    }

                    List<Edge> edgeList = new List<Edge>();
                    foreach (IEdge edge in pair.Second)
                    {
                        // Wraps each contributing edge in the modeler's order.
                        edgeList.Add(Edge.Wrap(edge));
                    }
                    resultList.Add(new Pair<ITrimmedCurve, ICollection<Edge>>(trimmedCurve, edgeList));
                }

                return resultList;
            }
        }

        /// <summary>
        /// Holds the real implementations. Public methods on BodyMethods reach them only through
        /// the cached instance, and several overloads here call each other to share one code path.
        /// </summary>
        internal class UnsupportedBodyMethodsStatic : RemoteStatic
        {
            public ICollection<ITrimmedCurve> ProjectPlanarLines(ICollection<Face> targetFaces,
                ICollection<ITrimmedCurve> trimmedCurves, Direction dir, double distance, Plane plane)
            {
                // Null and empty checks for both collections and a non-zero direction run before
                // any modeler work.
                Argument.ObjectIsNotNull("targetFaces", targetFaces);
                Argument.CollectionIsNotEmpty<Face>("targetFaces", targetFaces);
                Argument.ObjectIsNotNull("trimmedCurves", trimmedCurves);
                Argument.CollectionIsNotEmpty<ITrimmedCurve>("trimmedCurves", trimmedCurves);
                Argument.DirectionIsNotZero("dir", dir);
                // Any point curve in the input is rejected with an ArgumentException.
                if (trimmedCurves.Any(curve => curve.Geometry is PointCurve))
                {
                    throw new ArgumentException("ProjectPlanarLines(): trimmedCurves cannot contain PointCurves");
                }

                // Runs with read access and returns the delegate's value through
                // RemoteObject.Result.
                return RemoteObject.Result<ICollection<ITrimmedCurve>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    ICollection<IFace> faces = Face.Unwrap("targetFaces", targetFaces);
                    ICollection<OblaLio.Geometry.ITrimmedCurve> curves = TrimmedCurve.Unwrap("trimmedCurves", trimmedCurves);
                    OblaLio.Geometry.Direction direction = Direction.Unwrap("dir", dir);
                    // Faces, curves and direction are unwrapped inside the delegate; the plane is
                    // passed as given and may be null.
                    return TrimmedCurve.Wrap(BodyMethodsHelper.ProjectPlanarLines(faces, curves, direction, distance, plane));
                });
            }

            public ICollection<Body> CreateFromFacets(IList<Point> vertices)
            {
                // Runs with read access; the facet vertices are passed to the modeler as an array.
                return RemoteObject.Result<IList<Body>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    IList<OblaLio.Geometry.Point3D> points = Point.Unwrap("vertices", vertices);
                    OblaLio.Modeler.IBodyRendering[] renderings;
                    // The renderings out value is not used; the returned bodies are cast to a list
                    // of solid bodies and wrapped.
                    return Body.Wrap((IList<ISolidBody>)DefaultModeler.Modeler.CreateSolidFromFacets(
                        CollectionHelper.ToArray(points), 1.0, true, null, out renderings));
                });
            }

            public ICollection<Face> FindBadFaces(Body body)
            {
                // Resolved before entering RemoteObject; a body without a nominal body gives null
                // straight away.
                INominalBody nomBody = NominalBody.GetNominalBody(body.Subject);
                if (nomBody == null)
                {
                    return null;
                }

                return RemoteObject.Result<ICollection<Face>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    ICollection<Face> badFaces = null;
                    ICollection<INominalFace> nominalFaces;
                    ICollection<INominalEdge> nominalEdges;
                    // Bad edges are also reported by the helper, but only the faces are used.
                    OblaLio.Commands.FindFixHelper.FindBadFaces(nomBody, out nominalFaces, out nominalEdges, null);
                    // When the helper gives no face collection, null is returned rather than an
                    // empty list.
                    if (nominalFaces != null)
                    {
                        badFaces = new List<Face>(nominalFaces.Count);
                        foreach (INominalFace nominalFace in nominalFaces)
                        {
                            // Each nominal face is cast to IDesignFace to reach its modeler face
                            // for wrapping.
                            badFaces.Add(Face.Wrap(((OblaLio.IDesignFace)nominalFace).ModelerFace));
                        }
                    }

                    return badFaces;
                });
            }

            /// <summary>
            /// Finds gaps and zips them in one write operation. The transaction is committed only
            /// when gaps were found and zipping finished; any exception leaves it uncommitted and
            /// makes the result false.
            /// </summary>
            public bool FindAndFixGaps(Body body, double angle, double distance)
            {
                bool ok = false;
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
                {
                    // Unwrapping happens inside the delegate, so a failure there leaves this call
                    // through Execute rather than through the catch below.
                    ISolidBody solidBody = Body.Unwrap("body", body);
                    INominalBody nominalBody = NominalBody.GetNominalBody(solidBody);
                    using (var transaction = new Transaction())
                    {
                        try
                        {
                            IEnumerable<ICollection<IEdge>> gaps = OblaLio.Modeler.FindHelper.FindGaps(
                                solidBody, OblaLio.Geometry.AngleHelper.ToRadians(angle), distance, null);
                            // With no gaps, nothing is committed and the result is still true.
                            if (gaps.Any())
                            {
                                ZipGaps(solidBody, nominalBody, gaps, angle, distance);
                                transaction.Commit();
                            }

                            // Reached only when finding and any zipping completed without an
                            // exception.
                            ok = true;
                        }
                        catch
                        {
                            ok = false;
                        }
                    }
                });
                return ok;
            }

            /// <summary>
            /// Zips caller-supplied gaps, each inner list being one gap. A null gaps list throws
            /// inside the try and yields false.
            /// </summary>
            public bool FixGaps(Body body, IList<IList<Edge>> gaps, double angle, double distance)
            {
                bool ok = false;
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
                {
                    ISolidBody solidBody = Body.Unwrap("body", body);
                    INominalBody nominalBody = NominalBody.GetNominalBody(solidBody);
                    using (var transaction = new Transaction())
                    {
                        try
                        {
                            // An empty outer list skips both conversion and commit and returns
                            // true.
                            if (gaps.Any())
                            {
                                // Each API gap becomes a list of modeler edges, keeping the
                                // caller's order.
                                var modelerGaps = new List<List<IEdge>>();
                                foreach (IList<Edge> gap in gaps)
                                {
                                    var gapEdges = new List<IEdge>();
                                    foreach (Edge edge in gap)
                                    {
                                        // Each edge is unwrapped; a failure here is caught below
                                        // and turns the result to false.
                                        gapEdges.Add(Edge.Unwrap("edge", edge));
                                    }

                                    modelerGaps.Add(gapEdges);
                                }

                                ZipGaps(solidBody, nominalBody, modelerGaps, angle, distance);
                                transaction.Commit();
                            }

                            ok = true;
                        }
                        catch
                        {
                            ok = false;
                        }
                    }
                });
                return ok;
            }

            /// <summary>
            /// Zips each gap in turn, converting the degree angle to radians for every call. With a
            /// nominal body, one BodyTracker inside a buffered block covers all gaps; otherwise the
            /// zips run untracked.
            /// </summary>
            private static void ZipGaps(ISolidBody solidBody, INominalBody nominalBody,
                IEnumerable<ICollection<IEdge>> gaps, double angle, double distance)
            {
                if (nominalBody != null)
                {
                    // An empty tool array means only this body is tracked.
                    var tracker = new BodyTracker(nominalBody, Array.Empty<INominalBody>());
                    using (new BufferedTrackerBlock(tracker))
                    {
                        foreach (ICollection<IEdge> gap in gaps)
                        {
                            OblaLio.Modeler.FillHelper.ZipEdges(solidBody, gap, OblaLio.Geometry.AngleHelper.ToRadians(angle), distance, tracker);
                        }
                    }
                }
                else
                {
                    foreach (ICollection<IEdge> gap in gaps)
                    {
                        OblaLio.Modeler.FillHelper.ZipEdges(solidBody, gap, OblaLio.Geometry.AngleHelper.ToRadians(angle), distance, null);
                    }
                }
            }

            /// <summary>
            /// The body is unwrapped before entering RemoteObject, so an unwrap failure throws
            /// before any write access is taken.
            /// </summary>
            public bool FixInexactEdges(Body body)
            {
                bool ok = false;
                ISolidBody solidBody = Body.Unwrap("body", body);
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
                {
                    // Returns the modeler's own success flag.
                    ok = DefaultModeler.Modeler.OptimizeEdgesPrecision(solidBody, null);
                });
                return ok;
            }

            public bool OffsetBodyFaces(Body body, IList<Face> faces, double offsetDistance, out OffsetErrorInfo errorInfo)
            {
                // Uses Accuracy.LinearResolution as the tolerance.
                return OffsetBodyFaces(body, faces, offsetDistance, Accuracy.LinearResolution, out errorInfo);
            }

            /// <summary>
            /// Offsets faces by one distance inside a write operation. Exceptions from the modeler
            /// are swallowed, leaving false; error details are wrapped after Execute returns.
            /// </summary>
            public bool OffsetBodyFaces(Body body, IList<Face> faces, double offsetDistance, double tolerance,
                out OffsetErrorInfo errorInfo)
            {
                bool ok = false;
                // errorInfo stays null unless the modeler fills its own error info.
                errorInfo = null;
                OblaLio.Modeler.OffsetErrorInfo modelerErrorInfo = null;
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
                {
                    ISolidBody solidBody = Body.Unwrap("body", body);
                    INominalBody nominalBody = NominalBody.GetNominalBody(solidBody);
                    ICollection<IFace> offsetFaces;
                    // With a null faces list, every face of the body is offset.
                    if (faces != null)
                    {
                        offsetFaces = Face.Unwrap("faces", faces);
                    }
                    else
                    {
                        // The cast to IBodyWithFacesInternal gives access to the body's full face
                        // collection.
                        offsetFaces = ((OblaLio.Modeler.IBodyWithFacesInternal)solidBody).Faces;
                    }

                    // Every face gets the same offset; for example faces A and B with
                    // offsetDistance 2 give the pairs (A, 2) and (B, 2).
                    ICollection<KeyValuePair<IFace, double>> faceOffsets = new List<KeyValuePair<IFace, double>>();
                    foreach (IFace face in offsetFaces)
                    {
                        faceOffsets.Add(new KeyValuePair<IFace, double>(face, offsetDistance));
                    }

                    try
                    {
                        var options = new OblaLio.Modeler.OffsetBodyFacesOptions();
                        // The caller's tolerance is the only option set; the other options keep
                        // their defaults.
                        options.Tolerance = tolerance;
                        if (nominalBody != null)
                        {
                            // With a nominal body, the offset runs under a buffered BodyTracker;
                            // otherwise no tracker is passed.
                            var tracker = new BodyTracker(nominalBody, Array.Empty<INominalBody>());
                            using (new BufferedTrackerBlock(tracker))
                            {
                                ok = DefaultModeler.Modeler.OffsetBodyFaces(solidBody, faceOffsets, options, out modelerErrorInfo, tracker);
                            }
                        }
                        else
                        {
                            ok = DefaultModeler.Modeler.OffsetBodyFaces(solidBody, faceOffsets, options, out modelerErrorInfo, null);
                        }
                    }
                    catch
                    {
                    }
                });

                // Checked after Execute has returned, so the wrapping happens outside the write
                // operation.
                if (modelerErrorInfo != null)
                {
                    errorInfo = OffsetErrorInfo.Wrap(modelerErrorInfo);
                }

                return ok;
            }

            /// <summary>
            /// Runs the gap search inside a write operation with the angle converted from degrees
            /// to radians.
            /// </summary>
            public IList<IList<Edge>> FindGaps(Body body, double angle, double distance)
            {
                var results = new List<IList<Edge>>();
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
                {
                    ISolidBody solidBody = Body.Unwrap("body", body);
                    try
                    {
                        AddEdgeGroups(results, OblaLio.Modeler.FindHelper.FindGaps(
                            solidBody, OblaLio.Geometry.AngleHelper.ToRadians(angle), distance, null));
                    }
                    catch
                    {
                        // Clearing means a failure part-way through the search returns an empty
                        // list rather than a partial one.
                        results.Clear();
                    }
                });
                return results;
            }

            /// <summary>
            /// Same pattern as FindGaps, with FindMissingFaces as the search.
            /// </summary>
            public IList<IList<Edge>> FindMissingFaces(Body body, double angle, double distance)
            {
                var results = new List<IList<Edge>>();
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
                {
                    ISolidBody solidBody = Body.Unwrap("body", body);
                    try
                    {
                        AddEdgeGroups(results, OblaLio.Modeler.FindHelper.FindMissingFaces(
                            solidBody, OblaLio.Geometry.AngleHelper.ToRadians(angle), distance, null));
                    }
                    catch
                    {
                        // On any exception the caller gets an empty list.
                        results.Clear();
                    }
                });
                return results;
            }

            /// <summary>
            /// Keeps each modeler group as its own list of wrapped edges, in the order given, and
            /// appends them to results.
            /// </summary>
            private static void AddEdgeGroups(ICollection<IList<Edge>> results, IEnumerable<ICollection<IEdge>> edgeGroups)
            {
                foreach (ICollection<IEdge> group in edgeGroups)
                {
                    var edges = new List<Edge>();
                    foreach (IEdge edge in group)
                    {
                        edges.Add(Edge.Wrap(edge));
                    }

                    results.Add(edges);
                }
            }

            /// <summary>
            /// Stitches within a transaction and a buffered tracker block; the transaction is
            /// committed first, then the tracker block, and the results are copied only after both
            /// commits.
            /// </summary>
            public void StitchBodies(ICollection<ISolidBody> bodies, ICollection<ISolidBody> resultbodies,
                double tolerance, Tracker tracker)
            {
                // A null tracker yields a block around null; otherwise the tracker's
                // InternalTracker is buffered.
                using (var trackerBlock = new BufferedTrackerBlock(tracker == null ? null : tracker.InternalTracker))
                using (var transaction = new Transaction())
                {
                    ICollection<ISolidBody> stitchedBodies;
                    // The modeler receives the block's tracker, not the caller's tracker directly.
                    DefaultModeler.Modeler.StitchBodies(bodies, out stitchedBodies, tolerance, trackerBlock.Tracker);
                    transaction.Commit();
                    trackerBlock.Commit();
                    foreach (ISolidBody stitchedBody in stitchedBodies)
                    {
                        resultbodies.Add(stitchedBody);
                    }
                }
            }

            public ICollection<ITrimmedCurve> GetIntersectionCurves(Body iTarget, Body iBlank)
            {
                // Subject is read directly, with no argument checks or RemoteObject call.
                ISolidBody target = iTarget.Subject;
                ISolidBody blank = iBlank.Subject;
                ICollection<OblaLio.Geometry.ITrimmedCurve> curves;
                DefaultModeler.Modeler.GetIntersectionCurves(target, blank, out curves);
                ICollection<ITrimmedCurve> results = null;
                // Null or empty modeler output leaves results null.
                if (curves != null && curves.Count > 0)
                {
                    results = new List<ITrimmedCurve>();
                    foreach (OblaLio.Geometry.ITrimmedCurve curve in curves)
                    {
                        // Each modeler curve is wrapped in the order returned.
                        results.Add(TrimmedCurve.Wrap(curve));
                        (curve as IDisposable)?.Dispose();
                    }
                }

                return results;
            }

            /// <summary>
            /// Builds one tessellation request per body and matches the modeler's renderings back
            /// to the inputs by index.
            /// </summary>
            public void GetBodiesTessellation(ICollection<KeyValuePair<ISolidBody, TessellationOptions2>> bodies,
                out ICollection<BodyTessellation> bodyTess, Tracker tracker)
            {
                // Assigned first so the out parameter has a value if a later step throws.
                bodyTess = null;
                using (var trackerBlock = new BufferedTrackerBlock(tracker == null ? null : tracker.InternalTracker))
                using (var transaction = new Transaction())
                {
                    var requests = new List<Tuple<ISolidBody, OblaLio.Geometry.TessellationInfo,
                        ICollection<KeyValuePair<IFace, OblaLio.Geometry.TessellationInfo>>>>();
                    foreach (KeyValuePair<ISolidBody, TessellationOptions2> entry in bodies)
                    {
                        ISolidBody solidBody = entry.Key;
                        TessellationOptions2 options = entry.Value;
                        ICollection<KeyValuePair<IFace, OblaLio.Geometry.TessellationInfo>> faceInfos =
                            new List<KeyValuePair<IFace, OblaLio.Geometry.TessellationInfo>>();
                        // Body-level settings come from the options' BodyOptions and apply to
                        // faces that have no options of their own.
                        OblaLio.Geometry.TessellationInfo bodyInfo = TessellationOptionsHelper.ToInternal(options.BodyOptions());
                        // Each face with its own options gets a separate request entry keyed by
                        // its modeler face.
                        foreach (KeyValuePair<Face, TessellationOptions> faceOption in options.FaceOptions)
                        {
                            OblaLio.Geometry.TessellationInfo faceInfo = TessellationOptionsHelper.ToInternal(faceOption.Value);
                            faceInfos.Add(new KeyValuePair<IFace, OblaLio.Geometry.TessellationInfo>(faceOption.Key.RawSubject, faceInfo));
                        }

                        // Body-level settings are dropped when every face has its own options or
                        // IgnoreBody is set. For example, a 6-face body with 6 face entries sends
                        // null for the body.
                        if (faceInfos.Count == ((OblaLio.Modeler.IBodyWithFacesInternal)solidBody).Faces.Count || options.IgnoreBody)
                        {
                            bodyInfo = null;
                        }

                        // One request per input, in input order.
                        requests.Add(Tuple.Create(solidBody, bodyInfo, faceInfos));
                    }

                    ICollection<OblaLio.Modeler.IBodyRendering> renderings;
                    DefaultModeler.Modeler.GetBodiesTessellation(requests, out renderings);
                    // The transaction is committed before the tracker block, and both before the
                    // results are wrapped.
                    transaction.Commit();
                    trackerBlock.Commit();

                    bodyTess = new List<BodyTessellation>();
                    // Rendering i is matched to input i; ElementAt walks both collections from the
                    // start on each pass.
                    for (int i = 0; i < renderings.Count; i++)
                    {
                        // The output refers to the API body given in the options, not to a new
                        // wrapper.
                        Body targetBody = bodies.ElementAt(i).Value.TargetBody;
                        var faceTessellations = new Dictionary<Face, FaceTessellation>();
                        OblaLio.Modeler.IBodyRendering rendering = renderings.ElementAt(i);
                        // A null rendering is skipped, so bodyTess can hold fewer entries than
                        // there are inputs.
                        if (rendering != null)
                        {
                            foreach (KeyValuePair<IFace, OblaLio.Modeler.IFaceRendering> faceRendering in rendering.FaceRendering)
                            {
                                // Each face rendering is stored under a new Face wrapper around
                                // its modeler face.
                                faceTessellations[new Face(faceRendering.Key)] = new FaceTessellation(faceRendering.Value);
                            }

                            bodyTess.Add(new BodyTessellation(targetBody, faceTessellations));
                        }
                    }
                }
            }

            /// <summary>
            /// Finds holes in a sheet body within a transaction and appends one list of wrapped
            /// edges per hole to oHoles.
            /// </summary>
            internal void FindSheetHoles(Body body, double fitError, ref List<List<Edge>> oHoles)
            {
                ISolidBody solidBody = body.Subject;
                ICollection<ICollection<IEdge>> holes = new List<ICollection<IEdge>>();
                using (var transaction = new Transaction())
                {
                    // SecondsTick is read before and after the modeler call; the difference in
                    // seconds is written to the trace output.
                    double start = SwissClock.SecondsTick;
                    DefaultModeler.Modeler.FindSheetHoles(solidBody, fitError, holes);
                    double end = SwissClock.SecondsTick;
                    System.Diagnostics.Trace.WriteLine(string.Format("FindLogo elapsed time : {0} sec (Modeler time, body version)", end - start));
                    foreach (ICollection<IEdge> hole in holes)
                    {
                        var edges = new List<Edge>();
                        foreach (IEdge edge in hole)
                        {
                            edges.Add(Edge.Wrap(edge));
                        }

                        oHoles.Add(edges);
                    }

                    // Committed after all holes have been wrapped and appended.
                    transaction.Commit();
                }
            }

            /// <summary>
            /// Each bolt hole's faces are wrapped into a FastIndexList and appended to bolts.
            /// </summary>
            public void FindBoltHoles(Body body, double maxRadiusCutoff, double fitError, ref List<List<Face>> bolts)
            {
                ISolidBody solidBody = body.Subject;
                ICollection<ICollection<IFace>> boltFaces = new List<ICollection<IFace>>();
                using (var transaction = new Transaction())
                {
                    // The modeler fills boltFaces with one face group per hole found below
                    // maxRadiusCutoff within fitError.
                    DefaultModeler.Modeler.FindBoltHoles(solidBody, maxRadiusCutoff, fitError, boltFaces);
                    foreach (ICollection<IFace> bolt in boltFaces)
                    {
                        List<Face> faces = new FastIndexList<Face>();
                        foreach (IFace face in bolt)
                        {
                            faces.Add(Face.Wrap(face));
                        }

                        bolts.Add(faces);
                    }

                    transaction.Commit();
                }
            }

            /// <summary>
            /// Body version of logo search; it times the modeler call and appends each face group
            /// through AddFaceGroups.
            /// </summary>
            internal void FindLogos(Body body, double minHeight, double maxHeight, double maxFilletRadioAsSharp,
                double fitError, ref List<List<Face>> oLogos)
            {
                ISolidBody solidBody = body.Subject;
                ICollection<ICollection<IFace>> logos = new List<ICollection<IFace>>();
                using (var transaction = new Transaction())
                {
                    double start = SwissClock.SecondsTick;
                    DefaultModeler.Modeler.FindLogos(solidBody, minHeight, maxHeight, maxFilletRadioAsSharp, fitError, logos);
                    double end = SwissClock.SecondsTick;
                    System.Diagnostics.Trace.WriteLine(string.Format("FindLogo elapsed time : {0} sec (Modeler time, body version)", end - start));
                    AddFaceGroups(oLogos, logos);
                    transaction.Commit();
                }
            }

            /// <summary>
            /// Restricts the logo search to the given faces, converted to their raw modeler faces.
            /// </summary>
            internal void FindLogos(ICollection<Face> faces, double minHeight, double maxHeight, double maxFilletRadioAsSharp,
                double fitError, ref List<List<Face>> oLogos)
            {
                ICollection<ICollection<IFace>> logos = new List<ICollection<IFace>>();
                using (var transaction = new Transaction())
                {
                    var modelerFaces = new List<IFace>();
                    foreach (Face face in faces)
                    {
                        modelerFaces.Add(face.RawSubject);
                    }

                    double start = SwissClock.SecondsTick;
                    DefaultModeler.Modeler.FindLogos(modelerFaces, minHeight, maxHeight, maxFilletRadioAsSharp, fitError, logos);
                    double end = SwissClock.SecondsTick;
                    System.Diagnostics.Trace.WriteLine(string.Format("FindLogo elapsed time : {0} sec (modeler time faces version)", end - start));
                    AddFaceGroups(oLogos, logos);
                    transaction.Commit();
                }
            }

            /// <summary>
            /// Passes the known tessellation data straight to the modeler; it is otherwise the same
            /// as the other versions.
            /// </summary>
            internal void FindLogos(IDictionary<IFace, IFaceInfo> knownTess, double minHeight, double maxHeight,
                double maxFilletRadioAsSharp, double fitError, ref List<List<Face>> oLogos)
            {
                ICollection<ICollection<IFace>> logos = new List<ICollection<IFace>>();
                using (var transaction = new Transaction())
                {
                    double start = SwissClock.SecondsTick;
                    DefaultModeler.Modeler.FindLogos(knownTess, minHeight, maxHeight, maxFilletRadioAsSharp, fitError, logos);
                    double end = SwissClock.SecondsTick;
                    System.Diagnostics.Trace.WriteLine(string.Format("FindLogo elapsed time : {0} sec (Modeler time tess version)", end - start));
                    AddFaceGroups(oLogos, logos);
                    transaction.Commit();
                }
            }

            /// <summary>
            /// Appends one list of wrapped faces per modeler group, keeping both outer and inner
            /// order.
            /// </summary>
            private static void AddFaceGroups(List<List<Face>> results, IEnumerable<ICollection<IFace>> faceGroups)
            {
                foreach (ICollection<IFace> group in faceGroups)
                {
                    var faces = new List<Face>();
                    foreach (IFace face in group)
                    {
                        faces.Add(Face.Wrap(face));
                    }

                    results.Add(faces);
                }
            }

            /// <summary>
            /// The modeler fills the collection passed in; the ref parameter itself is not
            /// reassigned.
            /// </summary>
            internal void FindHelixes(ICollection<IEdge> inTheseEdges, double minRadius, double maxRadius, double fitRadiusError,
                ref ICollection<Pair<IModelerHelixCurve, ICollection<IEdge>>> helixesAndProgenitors)
            {
                using (var transaction = new Transaction())
                {
                    DefaultModeler.Modeler.FindHelixes(inTheseEdges, minRadius, maxRadius, fitRadiusError, helixesAndProgenitors);
                    transaction.Commit();
                }
            }

            /// <summary>
            /// splitEdges is cleared before anything else, so it must be a non-null, mutable
            /// collection. Exceptions from the modeler are swallowed, and the result is true when
            /// at least one imprinted edge was added.
            /// </summary>
            public bool ImprintPlaneOnBody(Plane plane, Body body, ref ICollection<Edge> splitEdges)
            {
                splitEdges.Clear();
                ISolidBody solidBody = Body.Unwrap("body", body);
                OblaLio.Geometry.IPlane modelerPlane = Plane.Unwrap("plane", plane);
                IList<IEdge> imprintedEdges = new List<IEdge>();
                try
                {
                    // No tracker is passed to the modeler.
                    OblaLio.Modeler.ITracker tracker = null;
                    // Edges are copied only when the modeler reports success.
                    if (DefaultModeler.Modeler.ImprintPlaneOnBody(solidBody, modelerPlane, ref imprintedEdges, tracker))
                    {
                        foreach (IEdge edge in imprintedEdges)
                        {
                            splitEdges.Add(Edge.Wrap(edge));
                        }
                    }
                }
                catch (Exception)
                {
                }

                return splitEdges.Count > 0;
            }

            /// <summary>
            /// Wraps the single tool in a list and uses the multi-tool path.
            /// </summary>
            public bool SplitOpenBody(Body sheet, Body tool, ref ICollection<Body> splitbodies, ref BooleanFailureInfo errInfo)
            {
                var tools = new List<Body>();
                tools.Add(tool);
                return SplitOpenBody(sheet, tools, ref splitbodies, ref errInfo);
            }

            /// <summary>
            /// Clears splitbodies, unwraps sheet and tools, and runs the split with no tracker.
            /// Exceptions are swallowed, and the result is true when at least one body came out.
            /// </summary>
            public bool SplitOpenBody(Body sheet, ICollection<Body> tools, ref ICollection<Body> splitbodies,
                ref BooleanFailureInfo errInfo)
            {
                splitbodies.Clear();
                ISolidBody sheetBody = Body.Unwrap("sheet", sheet);
                var toolBodies = new List<ISolidBody>();
                foreach (Body tool in tools)
                {
                    toolBodies.Add(Body.Unwrap("tool", tool));
                }

                // A fresh failure record is always passed in, so there is something to copy out
                // even after an exception.
                var failureInfo = new OblaLio.Modeler.BooleanFailureInfo();
                IList<ISolidBody> resultBodies = new List<ISolidBody>();
                try
                {
                    if (DefaultModeler.Modeler.SplitOpenBody(sheetBody, toolBodies, ref resultBodies, ref failureInfo, null))
                    {
                        foreach (ISolidBody resultBody in resultBodies)
                        {
                            splitbodies.Add(Body.Wrap(resultBody));
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Details are copied only into a caller-supplied errInfo; a null errInfo discards
                // them.
                if (errInfo != null)
                {
                    BooleanFailureInfo.Wrap(failureInfo, ref errInfo);
                }

                return splitbodies.Count > 0;
            }

            public ICollection<Body> CombineSolidBodies(ICollection<Body> bodies)
            {
                // Merging is off and failures throw.
                return CombineSolidBodies(bodies, false);
            }

            public ICollection<Body> CombineSolidBodies(ICollection<Body> bodies, MergeBodiesOptions options,
                out BooleanFailureInfo errorInfo)
            {
                // Non-throwing path: failures end as errorInfo plus an empty list.
                return CombineSolidBodiesImpl(bodies, options, false, out errorInfo);
            }

            public void CombineSolidBodies(ICollection<Body> bodies, bool merge, out ICollection<Body> results)
            {
                // Lets the RemoteObject delegate in BodyMethods receive the result through an out
                // parameter.
                results = CombineSolidBodies(bodies, merge);
            }

            public ICollection<Body> CombineSolidBodies(ICollection<Body> bodies, bool merge)
            {
                // Only Merge is taken from the caller; other options keep the values
                // MergeBodiesOptions.Create gives them.
                MergeBodiesOptions options = MergeBodiesOptions.Create();
                options.Merge = merge;
                BooleanFailureInfo errorInfo;
                return CombineSolidBodiesImpl(bodies, options, true, out errorInfo);
            }

            /// <summary>
            /// Combines the first body (the target) with the rest (the tools). Non-manifold input
            /// or output, inconsistent nominal bodies and a failed combine either throw or return
            /// an empty list with errorInfo, depending on allowThrow.
            /// </summary>
            private ICollection<Body> CombineSolidBodiesImpl(ICollection<Body> bodies, MergeBodiesOptions iOptions,
                bool allowThrow, out BooleanFailureInfo errorInfo)
            {
                // Holds the surviving bodies in target-then-tools order.
                List<Body> results = new FastIndexList<Body>();
                errorInfo = null;
                var tools = new List<ISolidBody>();
                ISolidBody target = null;
                INominalBody targetNominal = null;
                var toolNominals = new List<INominalBody>();

                foreach (Body body in bodies)
                {
                    ISolidBody solidBody = body.Subject;
                    var inputFailure = new OblaLio.Modeler.BooleanFailureInfo();
                    // Every input is checked for non-manifold edges before any body is split into
                    // target or tool.
                    if (CollectNonManifoldEntities(solidBody, inputFailure, OblaLio.Modeler.BooleanFailure.NonManifoldInput))
                    {
                        if (allowThrow)
                        {
                            BooleanException.Throw(inputFailure);
                        }
                        else
                        {
                            errorInfo = BooleanFailureInfo.Wrap(inputFailure);
                            // Returns at the first non-manifold input, before any modeler change.
                            return new List<Body>();
                        }
                    }

                    INominalBody nominalBody = NominalBodyHelper.GetNominalBody(solidBody);
                    // The first body enumerated becomes the target; each later body is a tool.
                    if (target == null)
                    {
                        target = solidBody;
                        if (nominalBody != null)
                        {
                            targetNominal = nominalBody;
                            // A BodyAppearanceHelper is constructed for the target's nominal body;
                            // the instance is not kept.
                            new OblaLio.UserInterface.BodyAppearanceHelper(nominalBody);
                        }
                    }
                    else
                    {
                        tools.Add(solidBody);
                        if (nominalBody != null)
                        {
                            toolNominals.Add(nominalBody);
                        }
                    }
                }

                // Rejects a target without a nominal body when any tool has one. For example, a
                // plain target followed by a designed tool fails here, while a designed target
                // with a plain tool passes and the plain tool is simply not in toolNominals.
                if (targetNominal == null && tools.Any(tool => NominalBodyHelper.GetNominalBody(tool) != null))
                {
                    if (allowThrow)
                    {
                        throw Body.InconsistentBodies;
                    }

                    var inconsistentFailure = new OblaLio.Modeler.BooleanFailureInfo();
                    inconsistentFailure.ErrorType = OblaLio.Modeler.BooleanFailure.InconsistentBodies;
                    errorInfo = BooleanFailureInfo.Wrap(inconsistentFailure);
                    return new List<Body>();
                }

                // Tracking is used only when the target has a nominal body.
                BodyTracker tracker = targetNominal != null ? new BodyTracker(targetNominal, toolNominals, null) : null;
                OblaLio.Modeler.MergeBodiesOptions modelerOptions = MergeBodiesOptions.UnWrap(iOptions);
                // A using statement accepts a null resource, so the untracked case needs no
                // separate branch.
                using (BufferedTrackerBlock trackerBlock = tracker != null ? new BufferedTrackerBlock(tracker) : null)
                {
                    try
                    {
                        using (var transaction = new Transaction())
                        {
                            var status = new OblaLio.Modeler.ModelerStatus(true);
                            var failureInfo = new OblaLio.Modeler.BooleanFailureInfo();
                            // A false result from the combine is handled by throwing or by
                            // returning failure details.
                            if (!OblaLio.Modeler.CombineMultipleBodies.ManifoldCombine(target, tools, modelerOptions, tracker, status, ref failureInfo))
                            {
                                if (allowThrow)
                                {
                                    BooleanException.Throw(failureInfo);
                                }
                                else
                                {
                                    errorInfo = BooleanFailureInfo.Wrap(failureInfo);
                                    // This return leaves the transaction without a commit.
                                    return new List<Body>();
                                }
                            }

                            // The target is checked first, then the tools; bodies deleted by the
                            // combine are skipped.
                            var combinedBodies = new List<ISolidBody> { target };
                            combinedBodies.AddRange(tools);
                            foreach (ISolidBody combinedBody in combinedBodies)
                            {
                                if (((ITopology)combinedBody).IsDeleted)
                                {
                                    continue;
                                }

                                // The same failure record is reused, now marked as a non-manifold
                                // result.
                                if (CollectNonManifoldEntities(combinedBody, failureInfo, OblaLio.Modeler.BooleanFailure.NonManifoldResult))
                                {
                                    if (allowThrow)
                                    {
                                        BooleanException.Throw(failureInfo);
                                    }
                                    else
                                    {
                                        errorInfo = BooleanFailureInfo.Wrap(failureInfo);
                                        return new List<Body>();
                                    }
                                }

                                // With Merge on, mergeable edges are removed before mergeable
                                // vertices, both under the tracker.
                                if (iOptions.Merge)
                                {
                                    ((OblaLio.Modeler.IBodyWithFacesInternal)combinedBody).DeleteMergeableEdges(
                                        ((OblaLio.Modeler.IBodyWithEdgesInternal)combinedBody).Edges, tracker);
                                    ((OblaLio.Modeler.IBodyWithEdgesInternal)combinedBody).DeleteMergeableVertices(
                                        ((OblaLio.Modeler.IBodyWithVerticesInternal)combinedBody).Vertices, tracker);
                                }

                                results.Add(Body.Wrap(combinedBody));
                            }

                            // The transaction is committed before the tracker block.
                            transaction.Commit();
                        }

                        if (trackerBlock != null)
                        {
                            trackerBlock.Commit();
                        }
                    }
                    catch (Exception)
                    {
                        // On an exception the tracker block is cancelled and the exception is
                        // rethrown to the caller.
                        if (trackerBlock != null)
                        {
                            trackerBlock.Cancel();
                        }

                        throw;
                    }
                }

                return results;
            }

            /// <summary>
            /// Returns false for a manifold body. Otherwise it sets the error type, records every
            /// edge with more than two faces together with those faces, each face once, and returns
            /// true even when no such edge is found.
            /// </summary>
            private static bool CollectNonManifoldEntities(ISolidBody body, OblaLio.Modeler.BooleanFailureInfo failureInfo,
                OblaLio.Modeler.BooleanFailure errorType)
            {
                if (((OblaLio.Modeler.IBodyInternal)body).IsManifold)
                {
                    return false;
                }

                failureInfo.ErrorType = errorType;
                foreach (IEdge edge in ((OblaLio.Modeler.IBodyWithEdgesInternal)body).Edges)
                {
                    // More than two faces on one edge is the non-manifold case recorded; for
                    // example an edge shared by three faces adds that edge and its three faces.
                    if (edge.Faces.Count > 2)
                    {
                        failureInfo.TargetEntities.Add(edge);
                        foreach (IFace face in edge.Faces)
                        {
                            // The Contains check stops a face shared by two such edges from being
                            // listed twice.
                            if (!failureInfo.TargetEntities.Contains(face))
                            {
                                failureInfo.TargetEntities.Add(face);
                            }
                        }
                    }
                }

                return true;
            }

            public void ReplaceFaceGeometry(Body body, IDictionary<Face, FaceGeometry> faceToGeometry, ReplaceFaceOptions options)
            {
                // An empty dictionary returns at once, without unwrapping the body or taking write
                // access.
                if (faceToGeometry.Count == 0)
                {
                    return;
                }

                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate
                {
                    ISolidBody solidBody = Body.Unwrap("body", body);
                    var faceGeometries = new List<OblaLio.Modeler.IFaceGeometry>();
                    foreach (KeyValuePair<Face, FaceGeometry> entry in faceToGeometry)
                    {
                        IFace face = Face.Unwrap("face", entry.Key);
                        // Each face must belong to the target body; otherwise FacesFromWrongBody
                        // is thrown and no geometry is applied.
                        if (!ReferenceEquals(face.Body, solidBody))
                        {
                            throw Body.FacesFromWrongBody;
                        }

                        OblaLio.Geometry.ISurface surface = Surface.Unwrap("Surface", entry.Value.Surface);
                        // Each entry becomes a modeler FaceGeometry that keeps the entry's
                        // reversal flag.
                        faceGeometries.Add(new OblaLio.Modeler.FaceGeometry(face, surface, entry.Value.IsReversed));
                    }

                    var repairOptions = new OblaLio.Modeler.RepairOptions();
                    // Tolerance, non-manifold, topology and face-intersection settings come from
                    // the caller; the rest are fixed below.
                    repairOptions.Tolerance = options.Tolerance;
                    repairOptions.AllowNonManifold = options.AllowNonManifold;
                    repairOptions.AllowTopologyChanges = options.AllowTopologyChanges;
                    repairOptions.CheckRemoteFaceFaceIntersections = options.CheckFaceIntersections;
                    repairOptions.RepairSelfIntersections = false;
                    // Loop changes are allowed exactly when topology changes are allowed.
                    repairOptions.AllowLoopChanges = repairOptions.AllowTopologyChanges;
                    repairOptions.ProjectModifiedSheetBoundaryEdges = false;
                    repairOptions.MergeWithAdjacentFaces = false;
                    repairOptions.ModifyAdjacentFaces = true;

                    // The body's own tracker from Body.GetBodyTracker is used, and a false result
                    // becomes Error.OperationFailed.
                    if (!((OblaLio.Modeler.IBodyWithFacesInternal)solidBody).ReplaceFaceGeometry(
                            faceGeometries, null, null, null, repairOptions, Body.GetBodyTracker(solidBody), null))
                    {
                        throw Error.OperationFailed;
                    }
                });
            }

            public void ReplaceFaceGeometry(Body body, IDictionary<Face, FaceGeometry> faceToGeometry,
                bool allowTopoChanges, double tolerance, bool allowNonManifold)
            {
                // Only tolerance, non-manifold and topology flags are set; face-intersection
                // checking keeps its default.
                var options = new ReplaceFaceOptions();
                options.Tolerance = tolerance;
                options.AllowNonManifold = allowNonManifold;
                options.AllowTopologyChanges = allowTopoChanges;
                ReplaceFaceGeometry(body, faceToGeometry, options);
            }

            public Body RevolveTrimmedCurves(ICollection<ITrimmedCurve> profileCurves, Point axisOrigin,
                Direction axisDirection, double angleInDegrees)
            {
                ICollection<OblaLio.Geometry.ITrimmedCurve> curves = TrimmedCurve.Unwrap("profileCurves", profileCurves);
                // The axis and origin are rebuilt component by component as modeler types.
                var direction = new OblaLio.Geometry.Direction(axisDirection.X, axisDirection.Y, axisDirection.Z);
                var origin = new OblaLio.Geometry.Point3D(axisOrigin.X, axisOrigin.Y, axisOrigin.Z);
                // The modeler result is cast with as to ISolidBody before wrapping.
                return Body.Wrap(DefaultModeler.Modeler.RevolveProfileCurves(curves, origin, direction, angleInDegrees) as ISolidBody);
            }

            /// <summary>
            /// Blends concave edges between the left and right face sets. With a nominal body, the
            /// change is committed only when blend faces were produced; when none are produced, an
            /// exception is thrown.
            /// </summary>
            public List<Face> BlendFaces(Body body, ICollection<Face> leftSupports, ICollection<Face> rightSupports,
                double radius, bool hasPoint, Point helpPoint)
            {
                ISolidBody solidBody = body.Subject;
                var leftFaces = new List<IFace>();
                foreach (Face face in leftSupports)
                {
                    leftFaces.Add(face.RawSubject);
                }

                var rightFaces = new List<IFace>();
                foreach (Face face in rightSupports)
                {
                    rightFaces.Add(face.RawSubject);
                }

                // Only concave edges are requested.
                OblaLio.Modeler.EdgeConvexity convexity = OblaLio.Modeler.EdgeConvexity.Concave;
                OblaLio.Geometry.Point3D? point = null;
                // A help point is passed only when the caller supplied one; otherwise the modeler
                // receives null.
                if (hasPoint)
                {
                    point = new OblaLio.Geometry.Point3D(helpPoint.X, helpPoint.Y, helpPoint.Z);
                }

                ICollection<IFace> blendFaces;
                INominalBody nominalBody = NominalBody.GetNominalBody(body.Subject);
                var results = new List<Face>();
                if (nominalBody != null)
                {
                    var tracker = new BodyTracker(nominalBody, Array.Empty<INominalBody>());
                    using (var trackerBlock = new BufferedTrackerBlock(tracker))
                    using (var transaction = new Transaction())
                    {
                        blendFaces = ((OblaLio.Modeler.IBodyWithFacesInternal)solidBody).BlendFaces(
                            leftFaces, rightFaces, radius, convexity, point, tracker);
                        // The transaction, then the tracker block, is committed only on a
                        // non-empty result.
                        if (blendFaces != null && blendFaces.Count > 0)
                        {
                            transaction.Commit();
                            trackerBlock.Commit();
                        }
                    }
                }
                else
                {
                    // Without a nominal body, the blend runs with no transaction or tracker here.
                    blendFaces = ((OblaLio.Modeler.IBodyWithFacesInternal)solidBody).BlendFaces(
                        leftFaces, rightFaces, radius, convexity, point, null);
                }

                // Covers both branches; an empty or null result ends in an exception.
                if (blendFaces == null || blendFaces.Count == 0)
                {
                    throw new Exception("Could not blend");
                }

                foreach (IFace blendFace in blendFaces)
                {
                    results.Add(Face.Wrap(blendFace));
                }

                return results;
            }

            public InspectResult Inspect(ICollection<Topology> entities, InspectOptions options)
            {
                // Each API topology is unwrapped in input order.
                var topologies = new List<ITopology>();
                foreach (Topology entity in entities)
                {
                    topologies.Add(Topology.Unwrap("entity", entity));
                }

                OblaLio.InspectOptions inspectOptions = InspectOptions.UnWrap(options);
                OblaLio.InspectResult inspectResult;
                DefaultModeler.Modeler.Inspect(topologies, inspectOptions, out inspectResult);
                // A null modeler result gives null instead of a wrapper.
                return inspectResult != null ? InspectResult.Wrap(inspectResult) : null;
            }

            public InspectResult Inspect(Topology entity, InspectOptions options)
            {
                return Inspect(new List<Topology> { entity }, options);
            }

            /// <summary>
            /// Groups repair messages by the nominal body of their entities, repairs each group
            /// under its own tracker, and repairs messages with no nominal body untracked. Default
            /// RepairOptions are used throughout.
            /// </summary>
            public void RepairBody(ICollection<OblaLio.Api.V242.Modeler.CheckMessage> defects)
            {
                var messagesWithoutBody = new List<CheckMessage>();
                var messagesByBody = new Dictionary<INominalBody, List<CheckMessage>>();
                foreach (OblaLio.Api.V242.Modeler.CheckMessage defect in defects)
                {
                    var entities = new List<ITopology>();
                    INominalBody nominalBody = null;
                    foreach (Topology entity in defect.ModelerEntities)
                    {
                        Body entityBody = entity as Body;
                        // Keeps the first nominal body found among the entities. A Body entity
                        // uses its own Subject, and any other entity uses its owning body's
                        // Subject.
                        nominalBody ??= entityBody != null
                            ? NominalBody.GetNominalBody(entityBody.Subject)
                            : NominalBody.GetNominalBody(entity.Body.Subject);

                        entities.Add(Topology.Unwrap("entity", entity));
                    }
                    // one message a defect, with all its entities; none for a defect without entities
                    if (entities.Count == 0) continue;
                    // One internal message is built per defect, carrying all its entities, type,
                    // message id and text.
                    var message = new CheckMessage(entities, CheckMessageTypeHelper.GetInternal(defect.Type),
                        CheckMessageTypeHelper.GetInternal(defect.MessageId), defect.ModelerMessage);
                    message.ScalarValue = defect.ScalarValue;
                    if (nominalBody != null)
                    {
                        // Creates the group for a nominal body on its first message.
                        if (!messagesByBody.ContainsKey(nominalBody))
                        {
                            messagesByBody[nominalBody] = new List<CheckMessage>();
                        }

                        messagesByBody[nominalBody].Add(message);
                    }
                    else
                    {
                        messagesWithoutBody.Add(message);
                    }
                }

                var repairOptions = new OblaLio.Modeler.RepairOptions();
                foreach (KeyValuePair<INominalBody, List<CheckMessage>> entry in messagesByBody)
                {
                    // Each group gets its own BodyTracker with no tool bodies, buffered for the
                    // repair call.
                    var tracker = new BodyTracker(entry.Key, Array.Empty<INominalBody>());
                    using (new BufferedTrackerBlock(tracker))
                    {
                        DefaultModeler.Modeler.RepairBody(entry.Value, repairOptions, tracker);
                    }
                }

                if (messagesWithoutBody.Count > 0)
                {
                    // Messages without a nominal body are repaired together in one untracked call.
                    DefaultModeler.Modeler.RepairBody(messagesWithoutBody, repairOptions, null);
                }
            }

            /// <summary>
            /// Knits the bodies and wraps the results; a tracker is used only when every body has a
            /// nominal body, and an empty result throws Error.OperationFailed.
            /// </summary>
            public void KnitBodies(ICollection<Body> iBodies, KnitOptions opts, out ICollection<Body> resultBodies)
            {
                resultBodies = new List<Body>();
                ICollection<ISolidBody> solidBodies = Body.Unwrap("bodies", iBodies);
                OblaLio.Modeler.KnitOptions knitOptions = KnitOptions.UnWrap(opts);
                ICollection<INominalBody> toolNominals = new List<INominalBody>();
                INominalBody targetNominal = null;
                foreach (Body body in iBodies)
                {
                    INominalBody nominalBody = NominalBody.GetNominalBody(body.Subject);
                    // The loop stops at the first body without a nominal body, so later bodies are
                    // not collected.
                    if (nominalBody == null)
                    {
                        break;
                    }

                    if (targetNominal == null)
                    {
                        targetNominal = nominalBody;
                    }
                    else
                    {
                        toolNominals.Add(nominalBody);
                    }
                }

                ICollection<ISolidBody> knittedBodies = null;
                BodyTracker tracker = null;
                // The count matches only when every body contributed. For example, 3 designed
                // bodies give 1 target and 2 tools, and 2 equals 3 minus 1; if the second lacks
                // one, 0 tools remain and no tracker is made. A single designed body also gets a
                // tracker, because 0 equals 1 minus 1.
                if (toolNominals.Count == solidBodies.Count - 1)
                {
                    tracker = new BodyTracker(targetNominal, toolNominals, null);
                }

                // A null tracker leaves the using statement with nothing to dispose.
                using (tracker != null ? new BufferedTrackerBlock(tracker) : null)
                {
                    DefaultModeler.Modeler.KnitBodies(solidBodies, knitOptions, ref knittedBodies, tracker);
                }

                if (knittedBodies != null && knittedBodies.Count > 0)
                {
                    foreach (ISolidBody knittedBody in knittedBodies)
                    {
                        resultBodies.Add(Body.Wrap(knittedBody));
                    }
                }

                // An empty result, whether from a null or empty modeler output, becomes
                // Error.OperationFailed.
                if (resultBodies.Count == 0)
                {
                    throw Error.OperationFailed;
                }
            }

            public int GetModelerId(Topology entity)
            {
                int id = -1;
                // A Body gives the key of its modeler body; any other topology gives its own key.
                Body body = entity as Body;
                if (body != null)
                {
                    ISolidBody solidBody = Body.Unwrap("entity", body);
                    // Each failed resolution returns -1.
                    if (solidBody == null)
                    {
                        return id;
                    }

                    OblaLio.Modeler.IBody modelerBody = ((ITopology)solidBody).Body;
                    if (modelerBody == null)
                    {
                        return id;
                    }

                    return modelerBody.Key.Value;
                }

                ITopology topology = Topology.Unwrap("entity", entity);
                if (topology == null)
                {
                    return id;
                }

                return topology.Key.Value;
            }

            public void SaveBodies(ICollection<Body> bodies, BodySaveFormat format, string path)
            {
                // The export licence is checked before the bodies are unwrapped or the file is
                // written.
                License.CheckLicenseToExport(path, default(OblaLio.TranslatorUtilities.ExportDataType));
                var solidBodies = new List<ISolidBody>();
                foreach (Body body in bodies)
                {
                    solidBodies.Add(Body.Unwrap("body", body));
                }

                // The save options are built from whether the format is Binary.
                var saveOptions = new OblaLio.Modeler.ModelerFileSaveOptions(format == BodySaveFormat.Binary);
                // A new model from CreateModel performs the save, and a false result becomes
                // Error.OperationFailed.
                if (!DefaultModeler.Modeler.CreateModel().SaveBody(path, solidBodies, saveOptions))
                {
                    throw Error.OperationFailed;
                }
            }

            public SweepOutcome SweepChain(ICollection<ITrimmedCurve> chain, ICollection<ITrimmedCurve> path, SweepOptions options)
            {
                // Both collections must be non-null and non-empty before unwrapping.
                Argument.ObjectIsNotNull("chain", chain);
                Argument.CollectionIsNotEmpty<ITrimmedCurve>("chain", chain);
                Argument.ObjectIsNotNull("path", path);
                Argument.CollectionIsNotEmpty<ITrimmedCurve>("path", path);
                ICollection<OblaLio.Geometry.ITrimmedCurve> chainCurves = TrimmedCurve.Unwrap("chain", chain);
                ICollection<OblaLio.Geometry.ITrimmedCurve> pathCurves = TrimmedCurve.Unwrap("path", path);
                OblaLio.Modeler.IModel model = DefaultModeler.Modeler.CreateModel();
                OblaLio.Modeler.SweepOptions sweepOptions = SweepOptions.UnWrap(options);
                // The path curves are passed before the profile chain, with no tracker; the
                // outcome is wrapped as returned.
                return SweepOutcome.Wrap(model.ExtrudeSketch(pathCurves, chainCurves, null, sweepOptions, null));
            }
        }
    }
}
