// Stand-in for the CAD application (OblaLio): the API's basic geometry values (points, vectors,
// directions, frames, affine matrices, boxes), with their plain math done for real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OblaLio.Api.V242.Geometry
{
    [Serializable]
    public struct Vector : IEquatable<Vector>
    {
        Vector(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Vector Zero => new Vector(0, 0, 0);

        public double Magnitude => Math.Sqrt(X * X + Y * Y + Z * Z);

        public Direction Direction => Direction.Create(X, Y, Z);

        public static Vector Create(double x, double y, double z) { return new Vector(x, y, z); }

        public static double Dot(Vector a, Vector b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

        public static Vector Cross(Vector a, Vector b)
        {
            return new Vector(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static Vector operator +(Vector a, Vector b) { return new Vector(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector operator -(Vector a, Vector b) { return new Vector(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector operator -(Vector a) { return new Vector(-a.X, -a.Y, -a.Z); }
        public static Vector operator *(Vector a, double s) { return new Vector(a.X * s, a.Y * s, a.Z * s); }
        public static Vector operator *(double s, Vector a) { return a * s; }
        public static Vector operator /(Vector a, double s) { return new Vector(a.X / s, a.Y / s, a.Z / s); }

        public bool Equals(Vector other) { return Accuracy.Equal(this, other); }
        public override bool Equals(object obj) { return obj is Vector v && Equals(v); }
        public override int GetHashCode() { return 0; }
        public static bool operator ==(Vector a, Vector b) { return a.Equals(b); }
        public static bool operator !=(Vector a, Vector b) { return !a.Equals(b); }
        public override string ToString() { return $"({X}, {Y}, {Z})"; }
    }

    [Serializable]
    public partial struct Direction : IEquatable<Direction>
    {
        readonly Vector unit;

        Direction(Vector unit)
        {
            this.unit = unit;
        }

        public double X => unit.X;
        public double Y => unit.Y;
        public double Z => unit.Z;

        public Vector UnitVector => unit;

        public static Direction DirX => new Direction(Vector.Create(1, 0, 0));
        public static Direction DirY => new Direction(Vector.Create(0, 1, 0));
        public static Direction DirZ => new Direction(Vector.Create(0, 0, 1));

        public static Direction Create(double x, double y, double z)
        {
            var v = Vector.Create(x, y, z);
            double length = v.Magnitude;
            if (length < Accuracy.LinearResolution) throw new ArgumentException("A direction cannot be zero.");
            return new Direction(v / length);
        }

        public static Direction Cross(Direction a, Direction b) { return Vector.Cross(a.unit, b.unit).Direction; }

        /// <summary>Any direction perpendicular to this one.</summary>
        public Direction ArbitraryPerpendicular
        {
            get
            {
                var other = Math.Abs(X) < 0.9 ? Vector.Create(1, 0, 0) : Vector.Create(0, 1, 0);
                return Vector.Cross(unit, other).Direction;
            }
        }

        public static Direction operator -(Direction a) { return new Direction(-a.unit); }
        public static Vector operator *(Direction a, double s) { return a.unit * s; }
        public static Vector operator *(double s, Direction a) { return a.unit * s; }

        public bool Equals(Direction other) { return unit == other.unit; }
        public override bool Equals(object obj) { return obj is Direction d && Equals(d); }
        public override int GetHashCode() { return 0; }
        public static bool operator ==(Direction a, Direction b) { return a.Equals(b); }
        public static bool operator !=(Direction a, Direction b) { return !a.Equals(b); }
        public override string ToString() { return unit.ToString(); }
    }

    [Serializable]
    public partial struct Point : IEquatable<Point>
    {
        Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Point Origin => new Point(0, 0, 0);

        public Vector Vector => Vector.Create(X, Y, Z);

        public static Point Create(double x, double y, double z) { return new Point(x, y, z); }

        public static Point operator +(Point p, Vector v) { return new Point(p.X + v.X, p.Y + v.Y, p.Z + v.Z); }
        public static Point operator -(Point p, Vector v) { return new Point(p.X - v.X, p.Y - v.Y, p.Z - v.Z); }
        public static Vector operator -(Point a, Point b) { return Vector.Create(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }

        public bool Equals(Point other) { return Accuracy.Equal(this - other, Vector.Zero); }
        public override bool Equals(object obj) { return obj is Point p && Equals(p); }
        public override int GetHashCode() { return 0; }
        public static bool operator ==(Point a, Point b) { return a.Equals(b); }
        public static bool operator !=(Point a, Point b) { return !a.Equals(b); }
        public override string ToString() { return $"({X}, {Y}, {Z})"; }
    }

    /// <summary>An origin with three orthonormal directions.</summary>
    [Serializable]
    public struct Frame : IEquatable<Frame>
    {
        Frame(Point origin, Direction dirX, Direction dirY)
        {
            Origin = origin;
            DirX = dirX;
            DirY = dirY;
        }

        public Point Origin { get; }
        public Direction DirX { get; }
        public Direction DirY { get; }
        public Direction DirZ => Direction.Cross(DirX, DirY);

        public static Frame World => new Frame(Point.Origin, Direction.DirX, Direction.DirY);

        public static Frame Create(Point origin, Direction dirX, Direction dirY)
        {
            if (Math.Abs(Vector.Dot(dirX.UnitVector, dirY.UnitVector)) > Accuracy.AngularResolution)
                throw new ArgumentException("The directions of a frame must be perpendicular.");
            return new Frame(origin, dirX, dirY);
        }

        /// <summary>A frame whose Z direction is the given one.</summary>
        public static Frame Create(Point origin, Direction dirZ)
        {
            var dirX = dirZ.ArbitraryPerpendicular;
            return new Frame(origin, dirX, Direction.Cross(dirZ, dirX));
        }

        public bool Equals(Frame other) { return Origin == other.Origin && DirX == other.DirX && DirY == other.DirY; }
        public override bool Equals(object obj) { return obj is Frame f && Equals(f); }
        public override int GetHashCode() { return 0; }
        public static bool operator ==(Frame a, Frame b) { return a.Equals(b); }
        public static bool operator !=(Frame a, Frame b) { return !a.Equals(b); }
    }

    /// <summary>An affine transformation: a 3x3 linear part and a translation.</summary>
    [Serializable]
    public partial struct Matrix : IEquatable<Matrix>
    {
        readonly double[] m; // row-major 3x4: [r00 r01 r02 t0 | r10 r11 r12 t1 | r20 r21 r22 t2]

        Matrix(double[] m)
        {
            this.m = m;
        }

        double this[int row, int col] => m == null ? (row == col ? 1 : 0) : m[row * 4 + col];

        public static Matrix Identity => new Matrix(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0 });

        public Vector Translation => Vector.Create(this[0, 3], this[1, 3], this[2, 3]);

        public double Scale => Math.Pow(Math.Abs(Determinant), 1.0 / 3.0);

        double Determinant =>
            this[0, 0] * (this[1, 1] * this[2, 2] - this[1, 2] * this[2, 1])
            - this[0, 1] * (this[1, 0] * this[2, 2] - this[1, 2] * this[2, 0])
            + this[0, 2] * (this[1, 0] * this[2, 1] - this[1, 1] * this[2, 0]);

        /// <summary>Creates a matrix from its rows: the linear part and the translation.</summary>
        public static Matrix CreateRows(Vector row0, Vector row1, Vector row2, Vector translation)
        {
            return new Matrix(new[] { row0.X, row0.Y, row0.Z, translation.X, row1.X, row1.Y, row1.Z, translation.Y, row2.X, row2.Y, row2.Z, translation.Z });
        }

        public static Matrix CreateTranslation(Vector translation)
        {
            return CreateRows(Vector.Create(1, 0, 0), Vector.Create(0, 1, 0), Vector.Create(0, 0, 1), translation);
        }

        /// <summary>Maps the world frame onto the given frame.</summary>
        public static Matrix CreateMapping(Frame frame)
        {
            Vector x = frame.DirX.UnitVector, y = frame.DirY.UnitVector, z = frame.DirZ.UnitVector;
            return CreateRows(Vector.Create(x.X, y.X, z.X), Vector.Create(x.Y, y.Y, z.Y), Vector.Create(x.Z, y.Z, z.Z), frame.Origin.Vector);
        }

        /// <summary>A rotation about an axis through a point, by an angle in radians.</summary>
        public static Matrix CreateRotation(Point origin, Direction axis, double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c, x = axis.X, y = axis.Y, z = axis.Z;
            var rotation = CreateRows(
                Vector.Create(t * x * x + c, t * x * y - s * z, t * x * z + s * y),
                Vector.Create(t * x * y + s * z, t * y * y + c, t * y * z - s * x),
                Vector.Create(t * x * z - s * y, t * y * z + s * x, t * z * z + c),
                Vector.Zero);
            return CreateTranslation(origin.Vector) * rotation * CreateTranslation(-origin.Vector);
        }

        /// <summary>The mirror across the plane through a point with the given normal.</summary>
        public static Matrix CreateMirror(Point origin, Direction normal)
        {
            double x = normal.X, y = normal.Y, z = normal.Z;
            var reflection = CreateRows(
                Vector.Create(1 - 2 * x * x, -2 * x * y, -2 * x * z),
                Vector.Create(-2 * x * y, 1 - 2 * y * y, -2 * y * z),
                Vector.Create(-2 * x * z, -2 * y * z, 1 - 2 * z * z),
                Vector.Zero);
            return CreateTranslation(origin.Vector) * reflection * CreateTranslation(-origin.Vector);
        }

        public Matrix Inverse
        {
            get
            {
                double det = Determinant;
                if (Math.Abs(det) < 1e-15) throw new InvalidOperationException("The matrix cannot be inverted.");
                var inv = new double[12];
                for (int r = 0; r < 3; r++)
                    for (int c = 0; c < 3; c++)
                    {
                        int r1 = (c + 1) % 3, r2 = (c + 2) % 3, c1 = (r + 1) % 3, c2 = (r + 2) % 3;
                        inv[r * 4 + c] = (this[r1, c1] * this[r2, c2] - this[r1, c2] * this[r2, c1]) / det;
                    }
                for (int r = 0; r < 3; r++)
                    inv[r * 4 + 3] = -(inv[r * 4] * this[0, 3] + inv[r * 4 + 1] * this[1, 3] + inv[r * 4 + 2] * this[2, 3]);
                return new Matrix(inv);
            }
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            var p = new double[12];
            for (int r = 0; r < 3; r++)
            {
                for (int c = 0; c < 4; c++)
                    p[r * 4 + c] = a[r, 0] * b[0, c] + a[r, 1] * b[1, c] + a[r, 2] * b[2, c];
                p[r * 4 + 3] += a[r, 3];
            }
            return new Matrix(p);
        }

        public static Point operator *(Matrix a, Point p)
        {
            return Point.Create(
                a[0, 0] * p.X + a[0, 1] * p.Y + a[0, 2] * p.Z + a[0, 3],
                a[1, 0] * p.X + a[1, 1] * p.Y + a[1, 2] * p.Z + a[1, 3],
                a[2, 0] * p.X + a[2, 1] * p.Y + a[2, 2] * p.Z + a[2, 3]);
        }

        public static Vector operator *(Matrix a, Vector v)
        {
            return Vector.Create(
                a[0, 0] * v.X + a[0, 1] * v.Y + a[0, 2] * v.Z,
                a[1, 0] * v.X + a[1, 1] * v.Y + a[1, 2] * v.Z,
                a[2, 0] * v.X + a[2, 1] * v.Y + a[2, 2] * v.Z);
        }

        public static Direction operator *(Matrix a, Direction d) { return (a * d.UnitVector).Direction; }

        public static Frame operator *(Matrix a, Frame f) { return Frame.Create(a * f.Origin, a * f.DirX, a * f.DirY); }

        public bool Equals(Matrix other)
        {
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 4; c++)
                    if (Math.Abs(this[r, c] - other[r, c]) > Accuracy.LinearResolution) return false;
            return true;
        }

        public override bool Equals(object obj) { return obj is Matrix other && Equals(other); }
        public override int GetHashCode() { return 0; }
        public static bool operator ==(Matrix a, Matrix b) { return a.Equals(b); }
        public static bool operator !=(Matrix a, Matrix b) { return !a.Equals(b); }
    }

    /// <summary>An axis-aligned box.</summary>
    [Serializable]
    public partial struct Box
    {
        Box(Point min, Point max, bool isEmpty)
        {
            MinCorner = min;
            MaxCorner = max;
            IsEmpty = isEmpty;
        }

        public Point MinCorner { get; }
        public Point MaxCorner { get; }
        public bool IsEmpty { get; }

        public static Box Empty => new Box(Point.Origin, Point.Origin, true);

        public static Box Create(IEnumerable<Point> points)
        {
            var list = points.ToList();
            if (list.Count == 0) return Empty;
            return new Box(
                Point.Create(list.Min(p => p.X), list.Min(p => p.Y), list.Min(p => p.Z)),
                Point.Create(list.Max(p => p.X), list.Max(p => p.Y), list.Max(p => p.Z)), false);
        }

        public static Box operator |(Box a, Box b)
        {
            if (a.IsEmpty) return b;
            if (b.IsEmpty) return a;
            return Create(new[] { a.MinCorner, a.MaxCorner, b.MinCorner, b.MaxCorner });
        }
    }

    /// <summary>The tolerances of the application.</summary>
    public static class Accuracy
    {
        public const double LinearResolution = 1e-8;
        public const double AngularResolution = 1e-9;

        public static bool Equal(Vector a, Vector b)
        {
            return Math.Abs(a.X - b.X) <= LinearResolution && Math.Abs(a.Y - b.Y) <= LinearResolution && Math.Abs(a.Z - b.Z) <= LinearResolution;
        }
    }
}
