using System;
using System.Collections.Generic;
using OblaLio.BlockModeler;

namespace OblaLio.Api.V242.Analysis
{
    /// <summary>
    /// Hexa blocking that is attached to a Icem hexa mesher.
    /// </summary>
    public class HexaBlocking : Base
    {
        internal HexaBlocking(IHexaBlocking subject) : base(subject) { }

        private new IHexaBlocking RawSubject => (IHexaBlocking)base.RawSubject;
        private IHexaBlocking Subject => Unwrap("this", this);

        internal static new HexaBlocking Wrap(IHexaBlocking subject) { return (HexaBlocking)Base.CreateWrapper(subject); }
        internal static ICollection<HexaBlocking> Wrap(ICollection<IHexaBlocking> subjects) { return OblaLio.Collections.CollectionHelper.ToArray(subjects, Wrap); }
        internal static IList<HexaBlocking> Wrap(IList<IHexaBlocking> subjects) { return OblaLio.Collections.CollectionHelper.ToArray(subjects, Wrap); }

        /// <summary>
        /// A null wrapper yields null instead of throwing, and RawSubject is returned without
        /// further checks; argName has no effect here.
        /// </summary>
        internal static new IHexaBlocking Unwrap(string argName, HexaBlocking wrapper)
        {
            if (wrapper == null) return null;

            return wrapper.RawSubject;
        }
        internal static ICollection<IHexaBlocking> Unwrap(string argName, ICollection<HexaBlocking> wrappers) { return OblaLio.Collections.CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper)); }
        internal static IList<IHexaBlocking> Unwrap(string argName, IList<HexaBlocking> wrappers) { return OblaLio.Collections.CollectionHelper.ToArray(wrappers, wrapper => Unwrap(argName, wrapper)); }


        /// <summary>
        /// Process icem hexa command. 
        /// </summary>
        public bool ProcessCommand(string cmd)
        {
            // Convenience overload that drops the mesher's message and reports only success or
            // failure.
            string unusedErrorMessage = string.Empty;
            return ProcessCommand(cmd, out unusedErrorMessage);
        }

        /// <summary>
        /// Process icem hexa command. 
        /// </summary>
        public bool ProcessCommand(string cmd, out string errorMessage)
        {
            var icemBlocking = Subject.GetIcemHexaBlocking();

            var retVal = 0;
            // Starts empty, so callers get an empty message unless the mesher writes one back.
            errorMessage = string.Empty;

            icemBlocking.ProcessHexaCommandWithMessage(cmd, ref retVal, ref errorMessage);

            // Only a return code of 0 counts as success; any other code gives false.
            return retVal == 0 ;
        }

        /// <summary>
        /// Create the mesh.
        /// </summary>
        public void CreateMesh()
        {
            var icemBlocking = Subject.GetIcemHexaBlocking();
            icemBlocking.CreateMeshEZ();
        }

        #region Getters
        /// <summary>
        /// The number of super (corner) nodes.
        /// </summary>
        public int SuperNodeCount => RemoteObject.Result<int>(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
        {
            // Convert.ToInt32 accepts whatever numeric type the mesher returns; a value outside
            // the int range throws OverflowException.
            return Convert.ToInt32(Subject.GetIcemHexaBlocking().GetNumSuperNodesEZ());
        });

        /// <summary>
        /// The number of super edges.
        /// </summary>
        public int SuperEdgeCount => RemoteObject.Result<int>(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
        {
            return Convert.ToInt32(Subject.GetIcemHexaBlocking().GetNumSuperEdgesEZ());
        });

        /// <summary>
        /// The number of super faces.
        /// </summary>
        public int SuperFaceCount => RemoteObject.Result<int>(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
        {
            return Convert.ToInt32(Subject.GetIcemHexaBlocking().GetNumSuperFacesEZ());
        });

        /// <summary>
        /// The number of nodes in the mesh.
        /// </summary>
        public int CornerNodeCount => RemoteObject.Result<int>(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
        {
            // Read from the blocking subject itself, not from the Icem blocking used by the
            // super-entity counts.
            return Convert.ToInt32(Subject.GetNumMeshNodes());
        });

        /// <summary>
        /// The number of elements in the mesh.
        /// </summary>
        public int ElementCount => RemoteObject.Result<int>(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
        {
            return Convert.ToInt32(Subject.GetNumElements());
        });

        /// <summary>
        /// Number of mapped blocks in the blocking.
        /// </summary>
        public int MappedBlockCount => RemoteObject.Result<int>(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
        {
            return Convert.ToInt32(Subject.GetIcemHexaBlocking().GetNumSuperBlocksEZ());
        });

        /// <summary>
        /// Number of swept blocks in the blocking.
        /// </summary>
        public int SweptBlockCount => RemoteObject.Result<int>(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
        {
            return Convert.ToInt32(Subject.GetIcemHexaBlocking().GetNumSBlocksEZ());
        });

        /// <summary>
        /// Number of free blocks in the blocking.
        /// </summary>
        public int FreeBlockCount => RemoteObject.Result<int>(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
        {
            return Convert.ToInt32(Subject.GetIcemHexaBlocking().GetNumUBlocksEZ());
        });

        /// <summary>
        /// The worst quality of all the elements in the mesh.
        /// </summary>
        public double MinElementQuality => RemoteObject.Result<double>(RemoteObject.Access.Read, RemoteObject.UseThread.Main, () =>
        {
            return Convert.ToDouble(Subject.GetMinElementQuality());
        });
        #endregion

        /// <summary>
        /// Keyed to IHexaBlocking, so Base.CreateWrapper builds a HexaBlocking for that subject
        /// type.
        /// </summary>
        [Extension(typeof(IHexaBlocking))]
        internal new class Creator : WrapperCreator<object, Base> { public override Base CreateWrapper(object subject) { return new HexaBlocking((IHexaBlocking)subject); } }
    }
}
