// Stand-in for the CAD application (OblaLio): the plain helpers that its modeler hands the
// API (delegates of work, collections, transactions, the scripting context's error channel).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace OblaLio
{
    /// <summary>A piece of work run against the application's model.</summary>
    public delegate void Task();

    /// <summary>A query run against the application's model.</summary>
    public delegate T GetValue<T>();

    /// <summary>A change of the model; the stand-in applies changes at once, so commit and rollback keep them.</summary>
    public class Transaction : IDisposable
    {
        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Experimental switches of the application.</summary>
    public partial class IncubatorOptions
    {
        /// <summary>Sort projected curves instead of filtering them by the face normal.</summary>
        public static bool SortProjection { get; set; }
    }

    /// <summary>The application's licence: this stand-in application may export.</summary>
    public static class License
    {
        public static void CheckLicenseToExport(string path, TranslatorUtilities.ExportDataType type)
        {
        }
    }

    public static class SwissClock
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();

        public static double SecondsTick => clock.Elapsed.TotalSeconds;
    }
}

namespace OblaLio.TranslatorUtilities
{
    public enum ExportDataType
    {
        Body
    }
}

namespace OblaLio.SessionCore
{
    /// <summary>The script environment that reports errors to the user.</summary>
    public interface IScriptEnvironmentImplementation
    {
        void ErrorMessage(string message);
    }

    /// <summary>The application's scripting context.</summary>
    public partial interface IScriptingContextImplementation
    {
        IScriptEnvironmentImplementation ActiveEnvironment { get; }
    }

    public static class ScriptHelper
    {
        /// <summary>Runs the work on the main thread; the stand-in has one thread.</summary>
        public static void ExecuteAllOnMainThread(Task task)
        {
            task();
        }
    }
}

namespace OblaLio.UserInterface
{
    public partial class Session
    {
        /// <summary>The scripting context: its environments, recording, replay files and script engine.</summary>
        public SessionCore.IScriptingContextImplementation ScriptingContext { get; } = new SessionCore.ScriptingContextImplementation();
    }

    /// <summary>Keeps a design body's appearance while the modeler rebuilds it.</summary>
    public class BodyAppearanceHelper
    {
        public BodyAppearanceHelper(INominalBody body)
        {
        }
    }
}

namespace OblaLio.Collections
{
    public class Pair<TFirst, TSecond>
    {
        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }

        public TFirst First { get; }

        public TSecond Second { get; }
    }

    /// <summary>A collection without duplicates that keeps the order of insertion.</summary>
    public class Set<T> : Collection<T>
    {
        protected override void InsertItem(int index, T item)
        {
            if (!Contains(item)) base.InsertItem(index, item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items) Add(item);
        }
    }

    /// <summary>A list with fast indexing.</summary>
    public class FastIndexList<T> : List<T>
    {
    }

    /// <summary>A list filled from sequences.</summary>
    public class LazyList<T> : List<T>
    {
        public bool IsEmpty => Count == 0;
    }

    public static class EmptyList<T>
    {
        public static IList<T> Default { get; } = new T[0];
    }

    public static partial class CollectionHelper
    {
        public static T[] ToArray<T>(ICollection<T> items) { return items.ToArray(); }

        public static T GetFirstMember<T>(ICollection<T> items) { return items.First(); }

        public static IEnumerable<T> Filter<T>(this IEnumerable<T> items, Predicate<T> keep) { return items.Where(i => keep(i)); }

        public static bool TryGetSingleMember<T>(this ICollection<T> items, out T member)
        {
            member = items.Count == 1 ? items.First() : default(T);
            return items.Count == 1;
        }

        /// <summary>True when every item gives the same value, which is not null.</summary>
        public static bool TryGetCommonNonNullValue<T, TValue>(this IEnumerable<T> items, Func<T, TValue> value, out TValue common) where TValue : class
        {
            var values = items.Select(value).Distinct().ToList();
            common = values.Count == 1 ? values[0] : null;
            return common != null;
        }
    }
}

namespace OblaLio.Utility
{
    public static class LengthHelper
    {
        /// <summary>True when two lengths are equal within the modeler's length accuracy.</summary>
        public static bool EqualLengths(this double a, double b) { return Math.Abs(a - b) <= Geometry.Accuracy.LengthAccuracy; }
    }
}
