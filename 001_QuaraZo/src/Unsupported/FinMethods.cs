/*
 * Converts a chain of fins into fitted trimmed curves. FinMethods has one static entry point that
 * forwards to a lazily created FinMethodsStatic. That class unwraps the fins and samples each
 * fin's edge as a polyline that runs in the fin's direction. It then fits curves to those points
 * within the given tolerance and returns all fitted curves in fin order.
 */
namespace OblaLio.Api.V242.Unsupported
{
    using global::OblaLio.Api.V242.Geometry;
    using global::OblaLio.Api.V242.Modeler;
    using global::OblaLio.Modeler;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class FinMethods
    {
        private static FinMethodsStatic factory;

        private static FinMethodsStatic Static
        {
            // Created once on first access and then reused for every call.
            get { return factory ?? (factory = SingleCall.Create<FinMethodsStatic>()); }
        }

        #region Static API
        public static IList<ITrimmedCurve> ApproximateChain(double tolerance, IList<global::OblaLio.Api.V242.Modeler.Fin> fins, FitMethod method)
        {
            return Static.ApproximateChain(tolerance, fins, method);
        }

        #endregion
    }

    internal class FinMethodsStatic : RemoteStatic
    {
        #region Instance API
        public IList<ITrimmedCurve> ApproximateChain(double tolerance, IList<global::OblaLio.Api.V242.Modeler.Fin> fins, FitMethod method)
        {
            return Result(Access.ImmutableValue, UseThread.Any,
                          delegate
                              {
                                  IEnumerable<global::OblaLio.Modeler.IFin> internalFins = global::OblaLio.Api.V242.Modeler.Fin.Unwrap("fins", fins);
                                  // Polyline sampling uses one tenth of the fit tolerance; for
                                  // example, a tolerance of 0.01 gives an accuracy of 0.001, so
                                  // the sample points are finer than the fit they feed.
                                  double accuracy = tolerance / 10.0;
                                  // SelectMany flattens the output so that one fin can contribute
                                  // several fitted curves. The final ToList forces the whole
                                  // computation to run inside the delegate passed to Result,
                                  // rather than later when the caller enumerates the list.
                                  return internalFins.SelectMany(f =>
                                      {
                                          IEnumerable<global::OblaLio.Geometry.Point3D> points;
                                          // Points from a reversed fin are reversed so that every
                                          // point run follows the fin's direction along the chain.
                                          if (!f.IsReversed)
                                          {
                                              points = f.Edge.GetPolyline(new global::OblaLio.Geometry.PolylineAccuracy(0.29452431127378821 / 2.0, accuracy));
                                          }
                                          else
                                          {
                                              points = f.Edge.GetPolyline(new global::OblaLio.Geometry.PolylineAccuracy(0.29452431127378821 / 2.0, accuracy)).Reverse();
                                          }
                                          return FitCurveHelper.FitPolyline(points, tolerance, method.ToInternal());
                                      }).Select(OblaLio.Api.V242.Geometry.TrimmedCurve.Wrap).ToList();
                              });
        }
        #endregion
    }
}
