/*
 * Exposes a mesh face-size control through two wrappers: FaceSizeControl around the master
 * IAnalysisMeshFaceControl, and FaceSizeControlGeneral around an IAnalysisMeshFaceControlOcc
 * occurrence of it. Each nested Creator carries an Extension attribute for its subject type and
 * builds the matching wrapper. The static Wrap and Unwrap helpers cast around the DocObject and
 * DocObjectGeneral versions and map collections one element at a time with
 * CollectionHelper.ToArray. The occurrence wrapper reads and writes ElementSize through its
 * Master, and both wrappers fetch Faces under read access and wrap them as IDesignFace. New
 * controls come from Create, which defers to a lazily created FaceSizeControlStatic.
 */
using System.Collections.Generic;

using OblaLio.Api.V242.Modeler;

namespace OblaLio.Api.V242.Analysis
{
    internal class FaceSizeControlGeneral : DocObjectGeneral, IFaceSizeControl
    {
        internal FaceSizeControlGeneral(IAnalysisMeshFaceControlOcc subject) : base(subject)
        {
        }

        /// <summary>
        /// Typed view of the stored occurrence subject; unlike Subject, it does not go through
        /// Unwrap.
        /// </summary>
        internal new IAnalysisMeshFaceControlOcc RawSubject => (IAnalysisMeshFaceControlOcc)base.RawSubject;

        /// <summary>
        /// Resolves the occurrence through the static Unwrap, passing "this" as the argument name,
        /// and casts the result back to the occurrence type.
        /// </summary>
        private new IAnalysisMeshFaceControlOcc Subject => (IAnalysisMeshFaceControlOcc)Unwrap("this", (IFaceSizeControl)this);

        /// <summary>
        /// The subject is cast to IEvaluation to reach the base Wrap, and the returned wrapper is
        /// cast to IFaceSizeControl, which throws InvalidCastException if it does not implement
        /// that interface.
        /// </summary>
        internal static new IFaceSizeControl Wrap(IAnalysisMeshFaceControl subject) { return (IFaceSizeControl)DocObjectGeneral.Wrap((IEvaluation)subject); }
        /// <summary>
        /// The method group Wrap binds to the single-subject overload, so each element is wrapped
        /// in turn.
        /// </summary>
        internal static ICollection<IFaceSizeControl> Wrap(ICollection<IAnalysisMeshFaceControl> subjects) { return OblaLio.Collections.CollectionHelper.ToArray(subjects, Wrap); }
        internal static IList<IFaceSizeControl> Wrap(IList<IAnalysisMeshFaceControl> subjects) { return OblaLio.Collections.CollectionHelper.ToArray(subjects, Wrap); }

        internal static new IAnalysisMeshFaceControl Unwrap(string argName, IFaceSizeControl wrapper) { return (IAnalysisMeshFaceControl)DocObjectGeneral.Unwrap(argName, wrapper); }
        internal static ICollection<IAnalysisMeshFaceControl> Unwrap(string argName, ICollection<IFaceSizeControl> wrappers) { return OblaLio.Collections.CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper)); }
        internal static IList<IAnalysisMeshFaceControl> Unwrap(string argName, IList<IFaceSizeControl> wrappers) { return OblaLio.Collections.CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper)); }

        public new Moniker<IFaceSizeControl> Moniker => Moniker<IFaceSizeControl>.GetMoniker(Subject);

        public new IFaceSizeControl Original => (IFaceSizeControl)base.Original;
        public new FaceSizeControl Master => (FaceSizeControl)base.Master;
        public new IFaceSizeControl GetOccurrence(IList<Instance> instancePath) { return (IFaceSizeControl)base.GetOccurrence(instancePath); }
        public new IFaceSizeControl GetOccurrence(Instance instance) { return (IFaceSizeControl)base.GetOccurrence(instance); }
        public new IFaceSizeControl GetOccurrence(IDocObject companionOcc) { return (IFaceSizeControl)base.GetOccurrence(companionOcc); }

        public new IPart Parent => (IPart)base.Parent;


        /// <summary>
        /// Both get and set forward to the master control, so a write here changes the master's
        /// value rather than anything held by this occurrence.
        /// </summary>
        public double? ElementSize { get { return this.Master.ElementSize; } set { this.Master.ElementSize = value; } }

        public ICollection<IDesignFace> Faces => RemoteObject.Result<ICollection<IDesignFace>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
        {
            // The occurrence subject is cast to the master interface to read its Faces, and the
            // whole read runs inside RemoteObject.Result with read access on any thread.
            var faces = ((IAnalysisMeshFaceControl)this.Subject).Faces;

            return DesignFaceGeneral.Wrap(faces);
        });

        /// <summary>
        /// Registers this creator for IAnalysisMeshFaceControlOcc subjects, so those subjects get a
        /// FaceSizeControlGeneral.
        /// </summary>
        [Extension(typeof(IAnalysisMeshFaceControlOcc))]
        internal new class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject) { return new FaceSizeControlGeneral((IAnalysisMeshFaceControlOcc)subject); }
        }
    }

    /// <summary>
    /// Element size control for given faces.
    /// </summary>
    public class FaceSizeControl : DocObject, IFaceSizeControl
    {
        /// <summary>
        /// Null until Static is first read; after that it holds the FaceSizeControlStatic made by
        /// SingleCall.Create, and later calls reuse it.
        /// </summary>
        private static FaceSizeControlStatic factory;

        internal FaceSizeControl(IAnalysisMeshFaceControl subject) : base(subject)
        {
        }

        private new IAnalysisMeshFaceControl Subject => Unwrap("this", this);


        internal static new FaceSizeControl Wrap(IAnalysisMeshFaceControl subject) { return (FaceSizeControl)DocObject.Wrap((IEvaluation)subject); }

        internal static ICollection<FaceSizeControl> Wrap(ICollection<IAnalysisMeshFaceControl> subjects) { return OblaLio.Collections.CollectionHelper.ToArray(subjects, Wrap); }

        internal static IList<FaceSizeControl> Wrap(IList<IAnalysisMeshFaceControl> subjects) { return OblaLio.Collections.CollectionHelper.ToArray(subjects, Wrap); }

        internal static new IAnalysisMeshFaceControl Unwrap(string argName, FaceSizeControl wrapper) { return (IAnalysisMeshFaceControl)DocObject.Unwrap(argName, wrapper); }

        internal static ICollection<IAnalysisMeshFaceControl> Unwrap(string argName, ICollection<FaceSizeControl> wrappers) { return OblaLio.Collections.CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper)); }

        internal static IList<IAnalysisMeshFaceControl> Unwrap(string argName, IList<FaceSizeControl> wrappers) { return OblaLio.Collections.CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper)); }

        public new Moniker<FaceSizeControl> Moniker => Moniker<FaceSizeControl>.GetMoniker(Subject);
        /// <summary>
        /// The explicit interface form builds a moniker typed as IFaceSizeControl from the same
        /// Subject as the public moniker, which is typed as FaceSizeControl.
        /// </summary>
        Moniker<IFaceSizeControl> IFaceSizeControl.Moniker => Moniker<IFaceSizeControl>.GetMoniker(Subject);

        /// <summary>
        /// A master is its own Master and has no Original, so Original is null here.
        /// </summary>
        FaceSizeControl IFaceSizeControl.Master => this;
        IFaceSizeControl IFaceSizeControl.Original => null;
        public new IFaceSizeControl GetOccurrence(IList<Instance> instancePath) { return (IFaceSizeControl)base.GetOccurrence(instancePath); }
        public new IFaceSizeControl GetOccurrence(Instance instance) { return (IFaceSizeControl)base.GetOccurrence(instance); }
        public new IFaceSizeControl GetOccurrence(IDocObject companionOcc) { return (IFaceSizeControl)base.GetOccurrence(companionOcc); }

        private static FaceSizeControlStatic Static { get { return factory ?? (factory = SingleCall.Create<FaceSizeControlStatic>()); } }
        /// <summary>
        /// Factory method for creating a FaceSizeControl.
        /// </summary>
        public static FaceSizeControl Create(DesignFace referenceFace)
        {
            // The DesignFace is passed as an IDesignFace, and the control returned by the static
            // helper is cast to FaceSizeControl.
            return (FaceSizeControl)Static.Create(referenceFace);
        }

        /// <summary>
        /// Get the logical parent of the instance.
        /// </summary>
        public new Part Parent => (Part)base.Parent;
        IPart IFaceSizeControl.Parent => this.Parent;

        /// <summary>
        /// Element size (length) or null if it is to be computed. 
        /// </summary>
        public double? ElementSize
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                         () => this.Subject.ElementSize);
            }
            set
            {
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                    () =>
                    {
                        // Nullable Equals treats two nulls or two equal numbers as a match.
                        // Setting 0.5 when the value is already 0.5 returns without writing, while
                        // setting null over 0.5 writes null.
                        if (this.Subject.ElementSize.Equals(value))
                            return;
                        this.Subject.ElementSize = value;
                    });
            }
        }

        /// <summary>
        /// Get the associated faces.
        /// </summary>
        ICollection<IDesignFace> IFaceSizeControl.Faces => RemoteObject.Result<ICollection<IDesignFace>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
        {
            // Reachable only through IFaceSizeControl, because the member is implemented
            // explicitly.
            var faces = (this.Subject).Faces;

            return DesignFaceGeneral.Wrap(faces);
        });


        /// <summary>
        /// Registers this creator for master IAnalysisMeshFaceControl subjects.
        /// </summary>
        [Extension(typeof(IAnalysisMeshFaceControl))]
        internal new class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject) { return new FaceSizeControl((IAnalysisMeshFaceControl)subject); }
        }
    }
}
