// Stand-in for the CAD application (OblaLio): the API's curves, trimmed curves and surfaces around
// the application's internal geometry, and the API value types' conversions to it.
using System;
using System.Collections.Generic;
using System.Linq;
using OblaLio.Collections;
using Internal = OblaLio.Geometry;

namespace OblaLio.Api.V242.Geometry
{
    public partial struct Point
    {
        internal static Point Wrap(Internal.Point3D point) { return point; }

        internal static IList<Internal.Point3D> Unwrap(string argName, IList<Point> points) { return points.ToArray(p => (Internal.Point3D)p); }
    }

    public partial struct Direction
    {
        /// <summary>No direction: the zero vector.</summary>
        public static Direction Zero => default(Direction);

        internal static Internal.Direction Unwrap(string argName, Direction direction) { return direction; }
    }

    public partial struct Matrix
    {
        internal static Matrix Wrap(Internal.Matrix matrix) { return matrix.Value; }
    }

    public partial struct Box
    {
        public IList<Point> Corners
        {
            get
            {
                Point min = MinCorner, max = MaxCorner;
                return Enumerable.Range(0, 8).Select(i => Point.Create(
                    (i & 1) == 0 ? min.X : max.X, (i & 2) == 0 ? min.Y : max.Y, (i & 4) == 0 ? min.Z : max.Z)).ToArray();
            }
        }
    }

    [Serializable]
    public struct PointUV
    {
        public PointUV(double u, double v)
        {
            U = u;
            V = v;
        }

        public double U { get; }

        public double V { get; }

        public static PointUV Create(double u, double v) { return new PointUV(u, v); }
    }

    /// <summary>A range of parameters.</summary>
    [Serializable]
    public struct Interval
    {
        Interval(double start, double end)
        {
            Start = start;
            End = end;
        }

        public double Start { get; }

        public double End { get; }

        public static Interval Create(double start, double end) { return new Interval(start, end); }
    }

    public abstract class Curve : Base
    {
        internal Curve(Internal.ICurve subject) : base(subject)
        {
        }

        internal Internal.ICurve Subject => (Internal.ICurve)RawSubject;

        internal static Curve Wrap(Internal.ICurve subject)
        {
            switch (subject)
            {
                case Internal.Circle circle: return new Circle(circle);
                case Internal.Line line: return new Line(line);
                default: return null;
            }
        }

        internal static Internal.ICurve Unwrap(string argName, Curve curve) { return curve?.Subject; }

        /// <summary>The length between two parameters.</summary>
        public double GetLength(Interval bounds) { return Subject.GetLength(bounds); }
    }

    /// <summary>A line; its parameter is the distance from its origin.</summary>
    public class Line : Curve
    {
        internal Line(Internal.Line subject) : base(subject)
        {
        }
    }

    /// <summary>A circle in the XY plane of its frame; its parameter is the angle from the frame's X direction.</summary>
    public class Circle : Curve
    {
        internal Circle(Internal.Circle subject) : base(subject)
        {
        }

        new Internal.Circle Subject => (Internal.Circle)RawSubject;

        public static Circle Create(Frame frame, double radius)
        {
            Argument.LengthIsPositive("radius", radius);
            return new Circle(new Internal.Circle(frame, radius));
        }

        public Frame Frame => Subject.Frame;

        public double Radius => Subject.Radius;
    }

    /// <summary>A curve that is a single point.</summary>
    public class PointCurve : Curve
    {
        PointCurve() : base(null)
        {
        }
    }

    /// <summary>A curve between two parameters: a curve segment or an edge.</summary>
    public interface ITrimmedCurve
    {
        Curve Geometry { get; }

        T GetGeometry<T>() where T : Curve;

        double Length { get; }

        Point StartPoint { get; }

        Point EndPoint { get; }
    }

    public abstract class TrimmedCurve : Base, ITrimmedCurve
    {
        internal TrimmedCurve(Internal.ITrimmedCurve subject) : base(subject)
        {
        }

        internal Internal.ITrimmedCurve Subject => (Internal.ITrimmedCurve)RawSubject;

        internal static ITrimmedCurve Wrap(Internal.ITrimmedCurve subject) { return subject == null ? null : new CurveSegment(subject); }

        internal static ICollection<ITrimmedCurve> Wrap(ICollection<Internal.ITrimmedCurve> subjects) { return subjects.ToArray(Wrap); }

        /// <summary>The application's trimmed curve of a curve segment or of an edge.</summary>
        internal static Internal.ITrimmedCurve Unwrap(string argName, ITrimmedCurve curve) { return (Internal.ITrimmedCurve)((Base)curve)?.RawSubject; }

        internal static ICollection<Internal.ITrimmedCurve> Unwrap(string argName, ICollection<ITrimmedCurve> curves) { return curves.ToArray(c => Unwrap(argName, c)); }

        public Curve Geometry => Curve.Wrap(Subject.Geometry);

        public T GetGeometry<T>() where T : Curve { return Geometry as T; }

        public double Length => Subject.Length;

        public Point StartPoint => Subject.StartPoint;

        public Point EndPoint => Subject.EndPoint;
    }

    public class CurveSegment : TrimmedCurve
    {
        internal CurveSegment(Internal.ITrimmedCurve subject) : base(subject)
        {
        }

        /// <summary>The whole of a closed curve: a full circle.</summary>
        public static CurveSegment Create(Curve curve)
        {
            if (!(curve is Circle)) throw new ArgumentException("Only a closed curve makes a segment without bounds.", nameof(curve));
            return Create(curve, Interval.Create(0, 2 * Math.PI));
        }

        public static CurveSegment Create(Curve curve, Interval bounds)
        {
            Argument.ObjectIsNotNull("curve", curve);
            return new CurveSegment(Internal.TrimmedCurve.Create(curve.Subject, bounds));
        }

        /// <summary>The line segment between two points.</summary>
        public static CurveSegment Create(Point start, Point end)
        {
            var span = end - start;
            return new CurveSegment(Internal.TrimmedCurve.Create(new Internal.Line(start, span.Direction), Interval.Create(0, span.Magnitude)));
        }
    }

    public abstract class Surface : Base
    {
        internal Surface(Internal.ISurface subject) : base(subject)
        {
        }

        internal static Internal.ISurface Unwrap(string argName, Surface surface) { return (Internal.ISurface)surface?.RawSubject; }
    }

    /// <summary>The XY plane of a frame.</summary>
    public class Plane : Surface
    {
        Plane(Internal.Plane subject) : base(subject)
        {
        }

        internal static Internal.Plane Unwrap(string argName, Plane plane) { return (Internal.Plane)plane?.RawSubject; }

        public static Plane Create(Frame frame) { return new Plane(new Internal.Plane(frame)); }

        public Frame Frame => ((Internal.Plane)RawSubject).Frame;
    }
}
