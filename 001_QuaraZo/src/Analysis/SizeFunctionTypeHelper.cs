/*
 * Converts between the internal SizeFunctionType and the public SizeFunction enum, both nullable,
 * mapping one value to one value.
 */
namespace OblaLio.Api.V242.Analysis
{
    internal static class SizeFunctionTypeHelper
    {
        public static SizeFunction? ToExternal(this SizeFunctionType? sizeFunction)
        {
            switch (sizeFunction)
            {
                case SizeFunctionType.Curvature:
                    return Analysis.SizeFunction.Curvature;
                case SizeFunctionType.Proximity:
                    return Analysis.SizeFunction.Proximity;
                // The names differ: internal CurveAndProximity maps to public
                // CurvatureAndProximity.
                case SizeFunctionType.CurveAndProximity:
                    return Analysis.SizeFunction.CurvatureAndProximity;
                case SizeFunctionType.Fixed:
                    return Analysis.SizeFunction.Fixed;
            }
            // A null input, or any value not listed above, yields null.
            return null;
        }
        public static SizeFunctionType? ToInternal(this SizeFunction? sizeFunction)
        {
            switch (sizeFunction)
            {
                case Analysis.SizeFunction.Curvature:
                    return SizeFunctionType.Curvature;
                case Analysis.SizeFunction.Proximity:
                    return SizeFunctionType.Proximity;
                // This is the reverse of the same four pairs, so ToInternal(ToExternal(x)) returns
                // x for each of them.
                case Analysis.SizeFunction.CurvatureAndProximity:
                    return SizeFunctionType.CurveAndProximity;
                case Analysis.SizeFunction.Fixed:
                    return SizeFunctionType.Fixed;
            }
            return null;
        }
    }
}
