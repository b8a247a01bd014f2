/*
 * Exposes design body modelling, edge, tessellation and recognition operations as static methods.
 * Nearly every method forwards its arguments unchanged to one lazily created
 * UnsupportedDesignBodyMethodsStatic instance, so all callers share that single object;
 * CreateNonManifold is the exception and calls DesignBody directly. Convenience overloads fill in
 * defaults, such as a false tightTolerance or a discarded sweep outcome, before forwarding. The
 * nested Recognition class reaches the same shared instance through the outer class's private
 * Static property.
 */
namespace OblaLio.Api.V242.Unsupported
{
    using System.Collections.Generic;
    using global::OblaLio.Api.V242;
    using global::OblaLio.Api.V242.Geometry;
    using global::OblaLio.Api.V242.Modeler;
    using global::OblaLio.Api.V242.Unsupported.Internal;
    using Body = global::OblaLio.Api.V242.Modeler.Body;
    using IFin = global::OblaLio.Modeler.IFin;

    public class DesignBodyMethods
    {
        /// <summary>
        /// Holds the shared implementation instance; it stays null until Static is first read.
        /// </summary>
        static UnsupportedDesignBodyMethodsStatic factory;

        /// <summary>
        /// Creates the implementation through SingleCall.Create on first access and returns that
        /// same instance afterwards, so every wrapper below talks to one object.
        /// </summary>
        static UnsupportedDesignBodyMethodsStatic Static
        {
            get { return factory ?? (factory = SingleCall.Create<UnsupportedDesignBodyMethodsStatic>()); }
        }

        #region Static API
        /// <summary>
        /// Unlike the other wrappers, this goes straight to DesignBody.CreateNonManifold instead of
        /// through Static.
        /// </summary>
        public static DesignBody CreateNonManifold(Part parent, string name, Body modelerBody)
        {
            return DesignBody.CreateNonManifold(parent, name, modelerBody);
        }

        public static bool IsVisible(DesignBody body, Window inWindow)
        {
            return Static.IsVisible(body, inWindow);
        }

        public static bool OffsetEdges(ICollection<DesignEdge> desEdges, double distance, bool naturalExtension)
        {
            return Static.OffsetEdges(desEdges, distance, naturalExtension);
        }

        public static bool OffsetEdges(ICollection<DesignEdge> desEdges, double distance)
        {
            return Static.OffsetEdges(desEdges, distance);
        }

        public static bool OffsetEdges(ICollection<Edge> edges, double distance)
        {
            return Static.OffsetEdges(edges, distance);
        }

        public static bool OffsetEdges(ICollection<Edge> edges, double distance, bool naturalExtension)
        {
            return Static.OffsetEdges(edges, distance, naturalExtension);
        }

        public static IDesignBody SweepWithGuide(IList<DesignCurve> profile, DesignCurve path, DesignCurve guide, bool tightTolerance)
        {
            return Static.SweepWithGuide(profile, path, guide, tightTolerance);
        }

        /// <summary>
        /// Forwards with tightTolerance set to false, so it behaves the same as calling the
        /// four-argument overload with false.
        /// </summary>
        public static IDesignBody SweepWithGuide(IList<DesignCurve> profile, DesignCurve path, DesignCurve guide)
        {
            return Static.SweepWithGuide(profile, path, guide, false);
        }

        /// <summary>
        /// Returns the sweep outcome through the out parameter; the two overloads below call the
        /// same method but drop the outcome.
        /// </summary>
        public static Body SweepWithGuide2(IList<ITrimmedCurve> profile, ITrimmedCurve path, ITrimmedCurve guide, bool tightTolerance, out SweepOutcome outcome)
        {
            return Static.SweepWithGuide(profile, path, guide, tightTolerance, out outcome);
        }

        public static Body SweepWithGuide(IList<ITrimmedCurve> profile, ITrimmedCurve path, ITrimmedCurve guide, bool tightTolerance)
        {
            // The out parameter must be supplied but its value is ignored after the call; callers
            // that need the outcome should use SweepWithGuide2.
            SweepOutcome outcome = null;
            return Static.SweepWithGuide(profile, path, guide, tightTolerance, out outcome);
        }

        public static Body SweepWithGuide(IList<ITrimmedCurve> profile, ITrimmedCurve path, ITrimmedCurve guide)
        {
            // Same as the overload above, with tightTolerance defaulted to false.
            SweepOutcome outcome = null;
            return Static.SweepWithGuide(profile, path, guide, false, out outcome);
        }

        public static Modeler.FaceTessellation GetTessellation(DesignFace desFace)
        {
            return Static.GetTessellation(desFace);
        }

        public static void SetTessellationQuality(DesignBody body, TessellationOptions options)
        {
            Static.SetTessellationQuality(body, options);
        }

        /// <summary>
        /// The integer level is passed through unchanged; this wrapper does no range checking.
        /// </summary>
        public static void SetTessellationQuality(DesignBody body, int level)
        {
            Static.SetTessellationQuality(body, level);
        }

        public static bool UnstitchNonmanifoldEdge(DesignEdge desEdge)
        {
            return Static.UnstitchNonmanifoldEdge(desEdge);
        }

        /// <summary>
        /// Takes a modeler Edge plus a Tracker and returns an Edge, whereas the DesignEdge overload
        /// above returns only a bool.
        /// </summary>
        public static Edge UnstitchNonmanifoldEdge(Edge edge, Tracker tracker)
        {
            return Static.UnstitchNonmanifoldEdge(edge, tracker);
        }

        public static bool TryMergeEdge(Edge edge, Tracker tracker)
        {
            return Static.TryMergeEdge(edge, tracker);
        }

        public static ICollection<ITrimmedCurve> GetUVCurves(DesignFace desFace, bool u, double param)
        {
            return Static.GetUVCurves(desFace, u, param);
        }

        public static void MoveToNewPart(IPart part, IDesignBody desBody)
        {
            Static.MoveToNewPart(part, desBody);
        }

        /// <summary>
        /// Collection form of the single-body move; both overloads forward to the method of the
        /// same name on Static.
        /// </summary>
        public static void MoveToNewPart(IPart part, ICollection<IDesignBody> desBodies)
        {
            Static.MoveToNewPart(part, desBodies);
        }

        public static ChangeStateToken GetChangeState(DesignBody desBody)
        {
            return Static.GetChangeState(desBody);
        }
        #endregion

        /// <summary>
        /// Because it is nested, this class can read the outer class's private Static property and
        /// so shares the same implementation instance.
        /// </summary>
        public class Recognition
        {
            #region Static API
            public static List<List<DesignFace>> FindLogos(DesignBody body, double minHeight, double maxHeight, double maxFilletRadioAsSharp, double fitError)
            {
                return Static.FindLogos(body, minHeight, maxHeight, maxFilletRadioAsSharp, fitError);
            }

            /// <summary>
            /// Takes a given set of seed faces instead of a whole body, with the same height,
            /// fillet and fit thresholds as the public overload.
            /// </summary>
            static List<List<DesignFace>> FindLogos(ICollection<DesignFace> seedFaces, double minHeight, double maxHeight, double maxFilletRadioAsSharp, double fitError)
            {
                return Static.FindLogos(seedFaces, minHeight, maxHeight, maxFilletRadioAsSharp, fitError);
            }

            public static List<List<DesignFace>> FindBoltHoles(DesignBody body, double maxRadiusCutoff, double fitError)
            {
                return Static.FindBoltHoles(body, maxRadiusCutoff, fitError);
            }
            #endregion
        }
    }
}
