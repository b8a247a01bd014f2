using System;

using OblaLio.Api.V242.Modeler;

namespace OblaLio.Api.V242.Unsupported
{
    /// <summary>
    /// Options for 'leaf optimization'
    /// </summary>
    [Serializable]
    public class InspectOptions
    {
        ///<summary>
        ///Constructor
        ///</summary>
        public InspectOptions()
        {
            // Defaults are copied from a fresh internal options object, so this class starts with
            // exactly the internal defaults.
            var defaultOptions = new OblaLio.InspectOptions();
            CheckSelfIntersections = defaultOptions.CheckSelfIntersections;
            FindG1Discontinuities = defaultOptions.FindG1Discontinuities;
            CheckGeometry = defaultOptions.CheckGeometry;
            SliverEdgeTolerance = defaultOptions.SliverEdgeTolerance;
            SliverFaceTolerance = defaultOptions.SliverFaceTolerance;
            MaxNumberOfIssues = defaultOptions.MaxNumberOfIssues;
        }

        /// <summary>
        /// Gets or sets maximum number of issues before stopping operation
        /// Less than 0 means 'no max number of errors'
        /// </summary>
        public int MaxNumberOfIssues { get; set; }

        /// <summary>
        /// Gets or sets Boolean used to check self-intersections
        /// </summary>
        public bool CheckSelfIntersections { get; set; }

        ///<summary>
        /// Gets or sets check gemometry flag
        ///</summary>
        public bool CheckGeometry { get; set; }

        /// <summary>
        /// Gets or sets true if we should find classical errors of G1 continuity on an edge (minimized sharp angles).
        /// This is a part of what happens in Knit
        /// </summary>
        public bool FindG1Discontinuities { get; set; }
       
        /// <summary>
        /// Gets or sets face tolerance.
        /// Faces with width less than this will be investigated as slivers of FaceBased type
        /// </summary>
        public double SliverFaceTolerance { get; set; }

        /// <summary>
        /// Gets or sets edge tolerance
        /// Edges with length less than this will be investigated as slivers of EdgePropagation type
        /// </summary>
        public double SliverEdgeTolerance { get; set; }

        ///<summary>
        ///Gets an options structure that represents leaf optimization at a given level of necessity, between 10 (least necessary) and 100 (most necessary)
        ///</summary>
        ///<param name="level"></param>
        ///<returns>a leaf optimization option.</returns>
        public static InspectOptions MakeOptions(int level)
        {
            // Levels map onto three check levels: 50 and above is Aggressive, 30 to 49 is Medium,
            // and anything lower is Minimum. For example, 10 gives Minimum, 40 gives Medium and
            // 100 gives Aggressive. Values outside 10 to 100 are not rejected; they fall into the
            // nearest band.
            if (level >= 50)
            {
                return Wrap(OblaLio.InspectOptions.MakeOptions(ModelerCheckLevel.Aggressive));
            }
            if (level >= 30)
            {
                return Wrap(OblaLio.InspectOptions.MakeOptions(ModelerCheckLevel.Medium));
            }
            return Wrap(OblaLio.InspectOptions.MakeOptions(ModelerCheckLevel.Minimum));
        }

        #region API/internal conversions

        /// <summary>
        /// Copies the six option values one by one. A new option must be added here and also in the
        /// constructor, Wrap and ToString, or it is silently lost on conversion. A null opts throws
        /// on the first property read.
        /// </summary>
        internal static OblaLio.InspectOptions UnWrap(InspectOptions opts)
        {
            return new OblaLio.InspectOptions
                                  {
                                      CheckSelfIntersections = opts.CheckSelfIntersections,
                                      SliverFaceTolerance = opts.SliverFaceTolerance,
                                      CheckGeometry = opts.CheckGeometry,
                                      FindG1Discontinuities = opts.FindG1Discontinuities,
                                      SliverEdgeTolerance = opts.SliverEdgeTolerance,
                                      MaxNumberOfIssues = opts.MaxNumberOfIssues
                                  };
        }

        /// <summary>
        /// Mirror of UnWrap. Keep both lists of properties identical so a round trip keeps every
        /// value.
        /// </summary>
        internal static InspectOptions Wrap(OblaLio.InspectOptions opts)
        {
            return new InspectOptions
                                {
                                   CheckSelfIntersections  = opts.CheckSelfIntersections,
                                    SliverFaceTolerance = opts.SliverFaceTolerance,
                                    CheckGeometry = opts.CheckGeometry,
                                    FindG1Discontinuities = opts.FindG1Discontinuities,
                                    SliverEdgeTolerance = opts.SliverEdgeTolerance,
                                    MaxNumberOfIssues = opts.MaxNumberOfIssues

                                };
        }
        #endregion

        /// <summary>
        /// Provide a string representation of the object.
        /// </summary>
        /// <returns>This object, string-formatted.</returns>
        public override string ToString()
        {
            // MaxNumberOfIssues is printed as stored, so a value below 0 shows as negative rather
            // than as unlimited.
            return string.Format("InspectOptions: CheckGeometry {0}, FindG1Discontinuities: {1}, " +
                                          "CheckSelfIntersections: {2}, SliverEdgeTolerance: {3} SliverFaceTolerance: {4} " +
                                          "MaxNumberOfIssues: {5}",
                                          CheckGeometry,FindG1Discontinuities,CheckSelfIntersections,SliverEdgeTolerance,
                                          SliverFaceTolerance,MaxNumberOfIssues);
        }
    }
}
