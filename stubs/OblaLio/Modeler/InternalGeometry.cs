// Stand-in for the CAD application (OblaLio): its internal geometry. Lines, circles, planes and
// cylinders hold their values and do their plain math (lengths, evaluation, transforms, mirrors)
// through the API's value types.
using System;
using System.Collections.Generic;
using System.Linq;
using ApiDirection = OblaLio.Api.V242.Geometry.Direction;
using ApiMatrix = OblaLio.Api.V242.Geometry.Matrix;
using Frame = OblaLio.Api.V242.Geometry.Frame;
using Interval = OblaLio.Api.V242.Geometry.Interval;
using Point = OblaLio.Api.V242.Geometry.Point;
using PointUV = OblaLio.Api.V242.Geometry.PointUV;
using Vector = OblaLio.Api.V242.Geometry.Vector;

namespace OblaLio.Geometry
{
    public struct Point3D
    {
        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static implicit operator Point(Point3D p) { return Point.Create(p.X, p.Y, p.Z); }
        public static implicit operator Point3D(Point p) { return new Point3D(p.X, p.Y, p.Z); }
    }

    public struct Direction
    {
        public Direction(double x, double y, double z)
        {
            var unit = ApiDirection.Create(x, y, z);
            X = unit.X;
            Y = unit.Y;
            Z = unit.Z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public bool IsParallelTo(Direction other) { return Math.Abs(Math.Abs(this * other) - 1) <= Accuracy.AngularResolution; }

        public static Direction operator -(Direction d) { return new Direction(-d.X, -d.Y, -d.Z); }

        /// <summary>The dot product.</summary>
        public static double operator *(Direction a, Direction b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

        public static implicit operator Direction(ApiDirection d) { return new Direction(d.X, d.Y, d.Z); }
    }

    public struct Matrix
    {
        internal Matrix(ApiMatrix value)
        {
            Value = value;
        }

        internal ApiMatrix Value { get; }

        public static Matrix Identity => new Matrix(ApiMatrix.Identity);

        /// <summary>The mirror across a plane.</summary>
        public static Matrix CreateMirror(IPlane plane) { return new Matrix(ApiMatrix.CreateMirror(plane.Frame.Origin, plane.Frame.DirZ)); }
    }

    public static class Accuracy
    {
        public const double LengthAccuracy = 1e-6;
        public const double AngularResolution = Api.V242.Geometry.Accuracy.AngularResolution;
    }

    public static class AngleHelper
    {
        public static double ToRadians(double degrees) { return degrees * Math.PI / 180; }
    }

    /// <summary>How finely a curve is cut into a polyline: the largest turn and chord deviation.</summary>
    public class PolylineAccuracy
    {
        public PolylineAccuracy(double angle, double deviation)
        {
            Angle = angle;
            Deviation = deviation;
        }

        public double Angle { get; }

        public double Deviation { get; }
    }

    public class TessellationInfo
    {
        public double SurfaceDeviation { get; set; }

        public double AngleDeviation { get; set; }
    }

    public enum FitMethod
    {
        Lines,
        Arcs,
        Spline
    }

    public interface ICurve
    {
        /// <summary>The length between two parameters.</summary>
        double GetLength(Interval bounds);

        Point Evaluate(double param);

        ICurve CreateTransformedCopy(ApiMatrix trans);
    }

    public interface IModelerHelixCurve : ICurve
    {
        Interval GetInterval();
    }

    /// <summary>A line through an origin; the parameter is the distance along the direction.</summary>
    public class Line : ICurve
    {
        public Line(Point origin, ApiDirection direction)
        {
            Origin = origin;
            Direction = direction;
        }

        public Point Origin { get; }

        public ApiDirection Direction { get; }

        public double GetLength(Interval bounds) { return Math.Abs(bounds.End - bounds.Start); }

        public Point Evaluate(double param) { return Origin + Direction * param; }

        public ICurve CreateTransformedCopy(ApiMatrix trans) { return new Line(trans * Origin, trans * Direction); }
    }

    /// <summary>A circle in the XY plane of its frame; the parameter is the angle from the frame's X direction.</summary>
    public class Circle : ICurve
    {
        public Circle(Frame frame, double radius)
        {
            Frame = frame;
            Radius = radius;
        }

        public Frame Frame { get; }

        public double Radius { get; }

        public double GetLength(Interval bounds) { return Radius * Math.Abs(bounds.End - bounds.Start); }

        public Point Evaluate(double param)
        {
            return Frame.Origin + Radius * (Math.Cos(param) * Frame.DirX.UnitVector + Math.Sin(param) * Frame.DirY.UnitVector);
        }

        public ICurve CreateTransformedCopy(ApiMatrix trans) { return new Circle(trans * Frame, Radius * trans.Scale); }
    }

    public interface ITrimmedCurve
    {
        ICurve Geometry { get; }

        Interval Bounds { get; }

        double Length { get; }

        Point StartPoint { get; }

        Point MidPoint { get; }

        Point EndPoint { get; }
    }

    /// <summary>A curve between two parameters.</summary>
    public class TrimmedCurve : ITrimmedCurve
    {
        TrimmedCurve(ICurve geometry, Interval bounds)
        {
            Geometry = geometry;
            Bounds = bounds;
        }

        public ICurve Geometry { get; }

        public Interval Bounds { get; }

        public double Length => Geometry.GetLength(Bounds);

        public Point StartPoint => Geometry.Evaluate(Bounds.Start);

        public Point MidPoint => Geometry.Evaluate((Bounds.Start + Bounds.End) / 2);

        public Point EndPoint => Geometry.Evaluate(Bounds.End);

        public static TrimmedCurve Create(ICurve geometry, Interval bounds) { return new TrimmedCurve(geometry, bounds); }

        /// <summary>A transformed copy of a trimmed curve (of an edge too).</summary>
        public static TrimmedCurve Create(ITrimmedCurve curve, Matrix trans) { return Create(curve, trans.Value); }

        /// <summary>A line's parameter is a length, so it scales with the transform; a circle's is an angle.</summary>
        internal static TrimmedCurve Create(ITrimmedCurve curve, ApiMatrix trans)
        {
            double scale = curve.Geometry is Line ? trans.Scale : 1;
            return new TrimmedCurve(curve.Geometry.CreateTransformedCopy(trans), Interval.Create(curve.Bounds.Start * scale, curve.Bounds.End * scale));
        }

        /// <summary>True when the curves lie in one plane, which is given.</summary>
        public static bool IsPlanarSet(ICollection<ITrimmedCurve> curves, out IPlane plane)
        {
            plane = null;
            var points = curves.SelectMany(c => c.Sample()).ToList();
            var circle = curves.Select(c => c.Geometry).OfType<Circle>().FirstOrDefault();
            Vector normal = circle != null ? circle.Frame.DirZ.UnitVector : Vector.Zero;
            for (int i = 2; i < points.Count && normal.Magnitude < Accuracy.LengthAccuracy; i++)
                normal = Vector.Cross(points[1] - points[0], points[i] - points[0]);
            if (points.Count == 0 || normal.Magnitude < Accuracy.LengthAccuracy) return false;
            var candidate = new Plane(Frame.Create(points[0], normal.Direction));
            if (!points.All(candidate.ContainsPoint)) return false;
            plane = candidate;
            return true;
        }
    }

    internal static class CurveHelper
    {
        /// <summary>Points along the curve: the ends of a line; enough points on an arc for the accuracy.</summary>
        internal static IList<Point> Sample(this ITrimmedCurve curve, PolylineAccuracy accuracy)
        {
            int count = 1;
            if (curve.Geometry is Circle circle)
            {
                double step = accuracy.Angle;
                if (accuracy.Deviation < circle.Radius) step = Math.Min(step, 2 * Math.Acos(1 - accuracy.Deviation / circle.Radius));
                count = Math.Max(1, (int)Math.Ceiling(Math.Abs(curve.Bounds.End - curve.Bounds.Start) / step));
            }
            double start = curve.Bounds.Start, span = curve.Bounds.End - start;
            return Enumerable.Range(0, count + 1).Select(i => curve.Geometry.Evaluate(start + span * i / count)).ToArray();
        }

        internal static IList<Point> Sample(this ITrimmedCurve curve) { return Sample(curve, new PolylineAccuracy(0.1, 1e-4)); }
    }

    public class SurfaceEvaluation
    {
        public SurfaceEvaluation(PointUV param, Point point, Direction normal)
        {
            Param = param;
            Point = point;
            Normal = normal;
        }

        public PointUV Param { get; }

        public Point Point { get; }

        public Direction Normal { get; }
    }

    public interface ISurface
    {
        SurfaceEvaluation Evaluate(PointUV param);

        SurfaceEvaluation ProjectPoint(Point point);

        ISurface CreateTransformedCopy(ApiMatrix trans);
    }

    public interface IPlane : ISurface
    {
        Frame Frame { get; }

        Direction DirZ { get; }

        bool ContainsPoint(Point point);

        bool ContainsCurve(ITrimmedCurve curve);
    }

    /// <summary>The XY plane of a frame; parameters are coordinates along its X and Y directions.</summary>
    public class Plane : IPlane
    {
        public Plane(Frame frame)
        {
            Frame = frame;
        }

        public Frame Frame { get; }

        public Direction DirZ => Frame.DirZ;

        public bool ContainsPoint(Point point) { return Math.Abs(Vector.Dot(point - Frame.Origin, Frame.DirZ.UnitVector)) <= Accuracy.LengthAccuracy; }

        public bool ContainsCurve(ITrimmedCurve curve) { return curve.Sample().All(ContainsPoint); }

        public SurfaceEvaluation Evaluate(PointUV param)
        {
            var point = Frame.Origin + param.U * Frame.DirX.UnitVector + param.V * Frame.DirY.UnitVector;
            return new SurfaceEvaluation(param, point, Frame.DirZ);
        }

        public SurfaceEvaluation ProjectPoint(Point point)
        {
            var offset = point - Frame.Origin;
            return Evaluate(PointUV.Create(Vector.Dot(offset, Frame.DirX.UnitVector), Vector.Dot(offset, Frame.DirY.UnitVector)));
        }

        public ISurface CreateTransformedCopy(ApiMatrix trans) { return new Plane(trans * Frame); }
    }

    /// <summary>A cylinder around the Z axis of a frame; parameters are the angle and the height.</summary>
    public class Cylinder : ISurface
    {
        public Cylinder(Frame frame, double radius)
        {
            Frame = frame;
            Radius = radius;
        }

        public Frame Frame { get; }

        public double Radius { get; }

        public SurfaceEvaluation Evaluate(PointUV param)
        {
            var radial = Math.Cos(param.U) * Frame.DirX.UnitVector + Math.Sin(param.U) * Frame.DirY.UnitVector;
            return new SurfaceEvaluation(param, Frame.Origin + Radius * radial + param.V * Frame.DirZ.UnitVector, radial.Direction);
        }

        public SurfaceEvaluation ProjectPoint(Point point)
        {
            var offset = point - Frame.Origin;
            double angle = Math.Atan2(Vector.Dot(offset, Frame.DirY.UnitVector), Vector.Dot(offset, Frame.DirX.UnitVector));
            return Evaluate(PointUV.Create(angle, Vector.Dot(offset, Frame.DirZ.UnitVector)));
        }

        public ISurface CreateTransformedCopy(ApiMatrix trans) { return new Cylinder(trans * Frame, Radius * trans.Scale); }
    }
}
