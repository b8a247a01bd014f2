using OblaLio.Api.V242;
using System;
using System.Collections.Generic;

using SCCollections = OblaLio.Collections;
using Geom = OblaLio.Api.V242.Geometry;
using ScGeom = OblaLio.Geometry;

using Modeler = OblaLio.Api.V242.Modeler;
using ScModeler = OblaLio.Modeler;

using OblaLio.Geometry;
using OblaLio.UserInterface;
using OblaLio.SessionCore;
using OblaLio.Collections;
using Task = OblaLio.Task;
using System.Linq;


namespace OblaLio.Api.V242.Unsupported
{
    //------------------------------------------------------------
    // CURVE

    /// <summary>
    /// Containes helper methods for Curve methods.
    /// </summary>
    public class CurveMethods
    {
        #region Static Factory
        private static UnsupportedCurveMethodsStatic factory;
        /// <summary>
        /// Created on first access and reused for all later calls.
        /// </summary>
        private static UnsupportedCurveMethodsStatic Static { get { return factory ?? (factory = SingleCall.Create<UnsupportedCurveMethodsStatic>()); } }
        #endregion

        //---------------------------------------------------------
        // SHARED STATIC METHODS

        /// <summary>
        /// Calculates the curve parameters at the given lengths. oParams is a list of (forward, parameter) pairs.  The parameter is invalid if the forward flag is false (this means the curve is not long enough).
        /// </summary>
        /// <param name="iCurve">The curve.</param>
        /// <param name="iStartParam">The start parameter on the curve.</param>
        /// <param name="iLengths">The lengths to calculate the parameters at. This should be sorted and contain no duplicates.</param>
        /// <returns>The curve parameters at the given lengths. </returns>
        public static ICollection<Pair<bool, double>> FindCurveParamsAtLengths(Geom.Curve iCurve, double iStartParam, ICollection<double> iLengths)
        {
            ICollection<Pair<bool, double>> result = new List<Pair<bool, double>>();
            // The static helper fills result in place, so a modeler failure leaves it empty rather
            // than throwing.
            Static.FindCurveParamsAtLengths(iCurve, iStartParam, iLengths, result);


            return result;
        }


        /// <summary>
        /// Project the trimmed curve onto the plane
        /// </summary>
        public static ICollection<Geom.ITrimmedCurve> ProjectToPlane(Geom.ITrimmedCurve trimmedCurve, Geom.Plane plane)
        {
            return Static.ProjectToPlane(trimmedCurve, plane);
        }

        /// <summary>
        /// Computes the geometric length of a curve from the starting point to the specified end parameter.
        /// </summary>
        public static double FindCurveLength(Geom.Curve iCurve, double iStartParam, double iEndParam)
        {
            return Static.FindCurveLength(iCurve, iStartParam, iEndParam);
        }
    }
    internal class UnsupportedCurveMethodsStatic : RemoteStatic
    {
        #region Curves
        internal void FindCurveParamsAtLengths(Geom.Curve iCurve, double iStartParam, ICollection<double> iLength, ICollection<Pair<bool, double>> oParams)
        {
            var curve = Geom.Curve.Unwrap("curve", iCurve);
            // The modeler hands back its results through an out parameter. If it throws before
            // assigning one, this empty list is kept, so no pairs are added to oParams.
            ICollection<Pair<bool, double>> result = new List<Pair<bool, double>>();
            try
            {
                ScModeler.DefaultModeler.Modeler.FindCurveParamsAtLengths(curve, iStartParam, iLength, out result);
            }
            catch
            {
                // Failures are reported on the main thread instead of being rethrown. The caller
                // then gets whatever pairs were collected, which may be none.
                ScriptHelper.ExecuteAllOnMainThread(new Task(
                    () =>
                    {
                        IScriptingContextImplementation ctxt = Session.Current.ScriptingContext;
                        // Without a scripting context the failure is not reported anywhere.
                        if (ctxt == null)
                            return;

                        ctxt.ActiveEnvironment.ErrorMessage("Exception in modeler.");
                    }));
            }

            foreach (Pair<bool, double> item in result)
                oParams.Add(item);


        }


        internal double FindCurveLength(Geom.Curve iCurve, double iStartParam, double iEndParam)
        {
            var curve = Geom.Curve.Unwrap("curve", iCurve);

            double result = 0;
            try
            {
                // On any exception the length stays 0 and the message is reported, so a failed
                // call and a zero-length span return the same value.
                result = iCurve.GetLength(Geom.Interval.Create(iStartParam, iEndParam));
            }
            catch (Exception ex)
            {
                ScriptHelper.ExecuteAllOnMainThread(new Task(
                    () =>
                    {
                        IScriptingContextImplementation ctxt = Session.Current.ScriptingContext;
                        if (ctxt == null)
                            return;
                        ctxt.ActiveEnvironment.ErrorMessage(ex.Message);
                    }));
            }
            return result;
        }

        public List<Geom.ITrimmedCurve> ProjectToPlane(Geom.ITrimmedCurve trimmedCurve, Geom.Plane plane)
        {
            List<Geom.ITrimmedCurve> result = new List<Geom.ITrimmedCurve>();
            var geomCurve = Geom.TrimmedCurve.Unwrap("curve", trimmedCurve);
            var geomSurface = Geom.Plane.Unwrap("plane", plane);
            // One source curve may project to several pieces. Each piece is wrapped separately,
            // and the list is empty when the modeler returns nothing.
            foreach (var projectedCurve in ScModeler.DefaultModeler.Modeler.ProjectTrimmedCurveToSurface(geomCurve, geomSurface)){
                result.Add(Geom.TrimmedCurve.Wrap(projectedCurve));
            }
            return result;
        }

        #endregion
    }
}
