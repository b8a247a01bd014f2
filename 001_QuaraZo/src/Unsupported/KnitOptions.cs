using System;
using OblaLio.Api.V242.Geometry;

namespace OblaLio.Api.V242.Unsupported
{
    /// <summary>
    /// Options for 'knit'
    /// </summary>
    [Serializable]
    public class KnitOptions 
    {
        ///<summary>
        ///Default constructor
        ///</summary>
        private KnitOptions()
        {
            // The private constructor sets Tolerance to the linear resolution and turns both flags
            // off. Callers can only get an instance through MakeOptions or Wrap, and Wrap
            // overwrites all three values.
            Tolerance = Accuracy.LinearResolution;
            AllowEdgeSplit = false;
            AllowNonManifold = false;
        }

        /// <summary>
        /// Gets or sets tolerance used to knit tololgical entitities one to another
        /// </summary>
        public double Tolerance { get; set; }

        /// <summary>
        /// Gets or sets Boolean used to indicate we can start a knit even if open edge intersect locally one to another (without sewing)
        /// </summary>
        public bool AllowEdgeSplit { get; set; }

        /// <summary>
        /// Gets or sets Boolean used to authorize knit to generate internal faces
        /// Result of the operation might be non manifold
        /// </summary>
        public bool AllowNonManifold { get; set; }

        /// <summary>
        /// Make standard default ptions
        /// </summary>
        /// <returns></returns>
        public static KnitOptions MakeOptions()
        {
            // The defaults come from the modeler's own KnitOptions, not from the private
            // constructor, because Wrap copies every field from the modeler object.
            return Wrap(new OblaLio.Modeler.KnitOptions());
        }

        #region API/internal conversions

        /// <summary>
        /// Copies all three fields into a new modeler object, so opts must not be null. A new
        /// property has to be added here and in Wrap, or it is lost when converting in either
        /// direction.
        /// </summary>
        internal static OblaLio.Modeler.KnitOptions UnWrap(KnitOptions opts)
        {
            return new OblaLio.Modeler.KnitOptions
                                  {
                                      Tolerance = opts.Tolerance,
                                      AllowEdgeSplit = opts.AllowEdgeSplit,
                                      AllowNonManifold = opts.AllowNonManifold
                                  };
        }

        internal static KnitOptions Wrap(OblaLio.Modeler.KnitOptions opts)
        {
            return new KnitOptions
                                {
                                    Tolerance = opts.Tolerance,
                                    AllowEdgeSplit = opts.AllowEdgeSplit,
                                    AllowNonManifold = opts.AllowNonManifold
                                };
        }

        #endregion

        /// <summary>
        /// Provide a string representation of the object.
        /// </summary>
        /// <returns>This object, string-formatted.</returns>
        public override string ToString()
        {
            return string.Format("KnitOptions: Tolerance {0}, AllowEdgeSplit: {1}, AllowNonManifold: {2}", Tolerance, AllowEdgeSplit, AllowNonManifold);
        }
    }
}
