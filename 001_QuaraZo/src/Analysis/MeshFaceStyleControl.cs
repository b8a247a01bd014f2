/*
 * Exposes a mesh face-style control through two wrappers: MeshFaceStyleControl around the master
 * IAnalysisMeshFaceStyleControl, and MeshFaceStyleControlGeneral around an
 * IAnalysisMeshFaceStyleControlOcc occurrence. Each nested Creator carries an Extension attribute
 * for its subject type and builds the matching wrapper. The static Wrap and Unwrap helpers cast
 * around the DocObject and DocObjectGeneral versions and map collections one element at a time.
 * Apart from the identity members (Moniker, Master, Original and GetOccurrence), both wrappers
 * offer only Parent and Faces. Faces is read under read access and wrapped as IDesignFace.
 */
using System.Collections.Generic;

using OblaLio.Api.V242.Modeler;

namespace OblaLio.Api.V242.Analysis
{
    internal class MeshFaceStyleControlGeneral : DocObjectGeneral, IMeshFaceStyleControl
    {
        /// <summary>
        /// Narrows the base parent to IPart; the cast throws if the parent is not an IPart.
        /// </summary>
        public new IPart Parent => (IPart)base.Parent;

        /// <summary>
        /// Get the associated faces.
        /// </summary>
        public ICollection<IDesignFace> Faces => RemoteObject.Result<ICollection<IDesignFace>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
        {
            // The occurrence subject is cast to the master interface to read Faces, and then each
            // face is wrapped by DesignFaceGeneral.Wrap.
            var faces = ((IAnalysisMeshFaceStyleControl)this.Subject).Faces;

            return DesignFaceGeneral.Wrap(faces);
        });

        internal MeshFaceStyleControlGeneral(IAnalysisMeshFaceStyleControlOcc subject) : base(subject)
        {
        }

        /// <summary>
        /// Typed view of the stored subject that skips Unwrap, unlike Subject below.
        /// </summary>
        internal new IAnalysisMeshFaceStyleControlOcc RawSubject => (IAnalysisMeshFaceStyleControlOcc)base.RawSubject;

        /// <summary>
        /// Casting this to IMeshFaceStyleControl selects the static Unwrap overload for a single
        /// wrapper, and "this" is the argument name handed to it.
        /// </summary>
        private new IAnalysisMeshFaceStyleControlOcc Subject => (IAnalysisMeshFaceStyleControlOcc)Unwrap("this", (IMeshFaceStyleControl)this);

        /// <summary>
        /// Casting to IEvaluation routes the subject to the base Wrap, and the wrapper it returns
        /// is then cast to IMeshFaceStyleControl.
        /// </summary>
        internal static new IMeshFaceStyleControl Wrap(IAnalysisMeshFaceStyleControl subject) { return (IMeshFaceStyleControl)DocObjectGeneral.Wrap((IEvaluation)subject); }
        internal static ICollection<IMeshFaceStyleControl> Wrap(ICollection<IAnalysisMeshFaceStyleControl> subjects) { return OblaLio.Collections.CollectionHelper.ToArray(subjects, Wrap); }
        internal static IList<IMeshFaceStyleControl> Wrap(IList<IAnalysisMeshFaceStyleControl> subjects) { return OblaLio.Collections.CollectionHelper.ToArray(subjects, Wrap); }

        internal static new IAnalysisMeshFaceStyleControl Unwrap(string argName, IMeshFaceStyleControl wrapper) { return (IAnalysisMeshFaceStyleControl)DocObjectGeneral.Unwrap(argName, wrapper); }
        /// <summary>
        /// Each wrapper in the collection is unwrapped with the same argument name.
        /// </summary>
        internal static ICollection<IAnalysisMeshFaceStyleControl> Unwrap(string argName, ICollection<IMeshFaceStyleControl> wrappers) { return OblaLio.Collections.CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper)); }
        internal static IList<IAnalysisMeshFaceStyleControl> Unwrap(string argName, IList<IMeshFaceStyleControl> wrappers) { return OblaLio.Collections.CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper)); }

        public new Moniker<IMeshFaceStyleControl> Moniker => Moniker<IMeshFaceStyleControl>.GetMoniker(Subject);

        public new IMeshFaceStyleControl Original => (IMeshFaceStyleControl)base.Original;
        /// <summary>
        /// Master is cast to the concrete MeshFaceStyleControl, so base.Master must be one.
        /// </summary>
        public new MeshFaceStyleControl Master => (MeshFaceStyleControl)base.Master;
        public new IMeshFaceStyleControl GetOccurrence(IList<Instance> instancePath) { return (IMeshFaceStyleControl)base.GetOccurrence(instancePath); }
        public new IMeshFaceStyleControl GetOccurrence(Instance instance) { return (IMeshFaceStyleControl)base.GetOccurrence(instance); }
        public new IMeshFaceStyleControl GetOccurrence(IDocObject companionOcc) { return (IMeshFaceStyleControl)base.GetOccurrence(companionOcc); }

        /// <summary>
        /// Registers this creator for occurrence subjects.
        /// </summary>
        [Extension(typeof(IAnalysisMeshFaceStyleControlOcc))]
        internal new class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject) { return new MeshFaceStyleControlGeneral((IAnalysisMeshFaceStyleControlOcc)subject); }
        }
    }

    /// <summary>
    /// Mesh face style control defined for given faces.
    /// </summary>
    public class MeshFaceStyleControl : DocObject, IMeshFaceStyleControl
    {

        /// <summary>
        /// Get the logical parent of the instance.
        /// </summary>
        public new Part Parent => (Part)base.Parent;
        /// <summary>
        /// The interface Parent returns the same Part as the public one, typed as IPart.
        /// </summary>
        IPart IMeshFaceStyleControl.Parent => this.Parent;

        /// <summary>
        /// Get the associated faces.
        /// </summary>
        ICollection<IDesignFace> IMeshFaceStyleControl.Faces => RemoteObject.Result<ICollection<IDesignFace>>(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
        {
            // Here Subject is already the master interface, so no cast is needed before reading
            // Faces.
            var faces = this.Subject.Faces;

            return DesignFaceGeneral.Wrap(faces);
        });

        internal MeshFaceStyleControl(IAnalysisMeshFaceStyleControl subject) : base(subject)
        {
        }

        /// <summary>
        /// Resolves the master subject through Unwrap, with "this" as the argument name.
        /// </summary>
        private new IAnalysisMeshFaceStyleControl Subject => Unwrap("this", this);

        internal static new MeshFaceStyleControl Wrap(IAnalysisMeshFaceStyleControl subject) { return (MeshFaceStyleControl)DocObject.Wrap((IEvaluation)subject); }

        internal static ICollection<MeshFaceStyleControl> Wrap(ICollection<IAnalysisMeshFaceStyleControl> subjects) { return OblaLio.Collections.CollectionHelper.ToArray(subjects, Wrap); }

        internal static IList<MeshFaceStyleControl> Wrap(IList<IAnalysisMeshFaceStyleControl> subjects) { return OblaLio.Collections.CollectionHelper.ToArray(subjects, Wrap); }

        /// <summary>
        /// Casts the result of the base Unwrap to the master interface.
        /// </summary>
        internal static new IAnalysisMeshFaceStyleControl Unwrap(string argName, MeshFaceStyleControl wrapper) { return (IAnalysisMeshFaceStyleControl)DocObject.Unwrap(argName, wrapper); }

        internal static ICollection<IAnalysisMeshFaceStyleControl> Unwrap(string argName, ICollection<MeshFaceStyleControl> wrappers) { return OblaLio.Collections.CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper)); }

        internal static IList<IAnalysisMeshFaceStyleControl> Unwrap(string argName, IList<MeshFaceStyleControl> wrappers) { return OblaLio.Collections.CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper)); }


        public new Moniker<MeshFaceStyleControl> Moniker => Moniker<MeshFaceStyleControl>.GetMoniker(Subject);
        /// <summary>
        /// Interface moniker typed as IMeshFaceStyleControl, built from the same Subject as the
        /// public moniker, which is typed as MeshFaceStyleControl.
        /// </summary>
        Moniker<IMeshFaceStyleControl> IMeshFaceStyleControl.Moniker => Moniker<IMeshFaceStyleControl>.GetMoniker(Subject);

        /// <summary>
        /// A master is its own Master, and Original is null for it.
        /// </summary>
        MeshFaceStyleControl IMeshFaceStyleControl.Master => this;

        IMeshFaceStyleControl IMeshFaceStyleControl.Original => null;
        public new IMeshFaceStyleControl GetOccurrence(IList<Instance> instancePath) { return (IMeshFaceStyleControl)base.GetOccurrence(instancePath); }
        public new IMeshFaceStyleControl GetOccurrence(Instance instance) { return (IMeshFaceStyleControl)base.GetOccurrence(instance); }
        public new IMeshFaceStyleControl GetOccurrence(IDocObject companionOcc) { return (IMeshFaceStyleControl)base.GetOccurrence(companionOcc); }

        /// <summary>
        /// Registers this creator for master subjects.
        /// </summary>
        [Extension(typeof(IAnalysisMeshFaceStyleControl))]
        internal new class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject) { return new MeshFaceStyleControl((IAnalysisMeshFaceStyleControl)subject); }
        }
    }
}
