// Stand-in for the CAD application (OblaLio): the plumbing that the API's files call to reach the
// application's model (single-call statics, remote calls, argument checks, event shims). It is not
// the application; it runs each call in place on the calling thread.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OblaLio.Api.V242
{
    /// <summary>Base of the API's static factories.</summary>
    public abstract class RemoteStatic : RemoteObject
    {
    }

    /// <summary>Creates the single instance of a static factory.</summary>
    internal static class SingleCall
    {
        public static T Create<T>() where T : class
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    /// <summary>Runs a call against the application's model.</summary>
    public abstract class RemoteObject : MarshalByRefObject
    {
        public enum Access { Read, Write, ImmutableValue }

        public enum UseThread { Any, Main }

        public static T Result<T>(Access access, UseThread thread, GetValue<T> func)
        {
            return func();
        }

        public static void Execute(Access access, UseThread thread, Task action)
        {
            action();
        }
    }

    /// <summary>Argument checks of the API.</summary>
    public static partial class Argument
    {
        public static void ObjectIsNotNull(string argName, object value)
        {
            if (value == null) throw new ArgumentNullException(argName);
        }

        public static void StringIsNotNullOrEmpty(string argName, string value)
        {
            if (string.IsNullOrEmpty(value)) throw new ArgumentException("The string must not be empty.", argName);
        }

        public static void LengthIsPositive(string argName, double value)
        {
            if (!(value > 0)) throw new ArgumentException("The length must be positive.", argName);
        }

    }

    public delegate void CancelHandler<TEventArgs>(object sender, TEventArgs e, ref bool cancel);

    /// <summary>Forwards an event to an API handler; two shims of one handler are equal.</summary>
    public class EventHandlerShim<TEventArgs> where TEventArgs : EventArgs
    {
        readonly EventHandler<TEventArgs> handler;

        public EventHandlerShim(EventHandler<TEventArgs> handler)
        {
            this.handler = handler;
        }

        public void Invoke(object sender, TEventArgs e)
        {
            handler?.Invoke(sender, e);
        }

        public override bool Equals(object obj)
        {
            return obj is EventHandlerShim<TEventArgs> other && Equals(other.handler, handler);
        }

        public override int GetHashCode()
        {
            return handler == null ? 0 : handler.GetHashCode();
        }
    }

    /// <summary>Forwards a cancellable event to an API handler.</summary>
    public class CancelHandlerShim<TEventArgs>
    {
        readonly CancelHandler<TEventArgs> handler;

        public CancelHandlerShim(CancelHandler<TEventArgs> handler)
        {
            this.handler = handler;
        }

        public bool Invoke(object sender, TEventArgs e)
        {
            bool cancel = false;
            handler?.Invoke(sender, e, ref cancel);
            return cancel;
        }

        public override bool Equals(object obj)
        {
            return obj is CancelHandlerShim<TEventArgs> other && Equals(other.handler, handler);
        }

        public override int GetHashCode()
        {
            return handler == null ? 0 : handler.GetHashCode();
        }
    }

    /// <summary>The handlers of one event of the application.</summary>
    internal class EventSource<TEventArgs> where TEventArgs : EventArgs
    {
        readonly List<EventHandlerShim<TEventArgs>> shims = new List<EventHandlerShim<TEventArgs>>();

        public void Add(EventHandlerShim<TEventArgs> shim) { shims.Add(shim); }

        public void Remove(EventHandlerShim<TEventArgs> shim) { shims.Remove(shim); }

        public void Raise(object sender, TEventArgs e)
        {
            foreach (var shim in shims.ToArray()) shim.Invoke(sender, e);
        }
    }

    /// <summary>The handlers of one cancellable event of the application.</summary>
    internal class CancelSource<TEventArgs>
    {
        readonly List<CancelHandlerShim<TEventArgs>> shims = new List<CancelHandlerShim<TEventArgs>>();

        public void Add(CancelHandlerShim<TEventArgs> shim) { shims.Add(shim); }

        public void Remove(CancelHandlerShim<TEventArgs> shim) { shims.Remove(shim); }

        /// <summary>Returns true when a handler cancels.</summary>
        public bool Raise(object sender, TEventArgs e)
        {
            return shims.ToArray().Aggregate(false, (cancel, shim) => shim.Invoke(sender, e) || cancel);
        }
    }

    public class SubjectEventArgs<T> : EventArgs
    {
        public SubjectEventArgs(T subject)
        {
            Subject = subject;
        }

        public T Subject { get; }
    }

    public class ValueChangedEventArgs<T> : EventArgs
    {
        public ValueChangedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; }

        public T NewValue { get; }
    }

    public interface IHasUnits
    {
        Units Units { get; }
    }

    public interface IDeletable
    {
        void Delete();

        bool IsDeleted { get; }
    }
}

namespace OblaLio.Api.V242.Extensibility
{
    /// <summary>An API object that stays alive while its subject is in use.</summary>
    public interface IKeepAliveObject
    {
        System.Runtime.Remoting.Lifetime.ILease LifetimeLease { get; }
    }

    /// <summary>An API object that wraps a keep-alive subject.</summary>
    public interface IKeepAliveWrapper
    {
        IKeepAliveObject Subject { get; }
    }
}

namespace ScriptFoundation.Source
{
    [Flags]
    public enum UsageFilter
    {
        None = 0,
        CanvasScript = 1,
        Script = 2,
        AddIn = 4,
        All = CanvasScript | Script | AddIn
    }

    /// <summary>Where a type shows in the script editor's completion.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ScriptIntellisenseUsageAttribute : Attribute
    {
        public ScriptIntellisenseUsageAttribute(UsageFilter filter)
        {
            Filter = filter;
        }

        public UsageFilter Filter { get; }
    }
}

namespace OblaLio.Collections
{
    public static partial class CollectionHelper
    {
        public static TOutput[] ToArray<TInput, TOutput>(this ICollection<TInput> items, Converter<TInput, TOutput> converter)
        {
            if (items == null) return null;
            var result = new TOutput[items.Count];
            int i = 0;
            foreach (TInput item in items) result[i++] = converter(item);
            return result;
        }

        public static TOutput[] ToArray<TInput, TOutput>(this IList<TInput> items, Converter<TInput, TOutput> converter)
        {
            return ToArray((ICollection<TInput>)items, converter);
        }
    }
}
