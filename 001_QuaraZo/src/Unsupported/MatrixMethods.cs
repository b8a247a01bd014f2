namespace OblaLio.Api.V242.Unsupported
{
    /// <summary>
    /// Matrix utilities.
    /// </summary>
    public class MatrixMethods
    {

        private static UnsupportedMatrixMethodsStatic factory;
        private static UnsupportedMatrixMethodsStatic Static
        {
            get
            {
                // The proxy is created on first use and reused for every later call through this
                // class.
                return factory ?? (factory = SingleCall.Create<UnsupportedMatrixMethodsStatic>());
            }
        }

        /// <summary>
        /// Get mirror matrix according a plane
        /// </summary>
        /// <returns>a mirror matrix.</returns>
        public static Geometry.Matrix GetMirror(Geometry.Plane mirrorPlane)
        {
            return Static.GetMirror(mirrorPlane);
        }

    }


    internal class UnsupportedMatrixMethodsStatic : RemoteStatic
    {
        /// <summary>
        /// Get mirror matrix according a plane
        /// </summary>
        /// <returns>a mirror matrix.</returns>
        public Geometry.Matrix GetMirror(Geometry.Plane mirrorPlane)
        {
            // Unwraps the API plane to the modeler plane, builds the mirror matrix from it and
            // wraps the result back as an API matrix.
            return Geometry.Matrix.Wrap(OblaLio.Geometry.Matrix.CreateMirror(Geometry.Plane.Unwrap("mirrorPlane",mirrorPlane)));
        }
    }
}
