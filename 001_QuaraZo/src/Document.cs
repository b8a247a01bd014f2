namespace OblaLio.Api.V242
{
    using OblaLio.Api.V242.Extensibility;
    using OblaLio.Api.V242.Geometry;
    using OblaLio.Collections;
    using ScriptFoundation.Source;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Remoting.Lifetime;
    using System.Threading.Tasks;

    /// <summary>
    /// A thin wrapper: instance members forward to InnerWrapper and static members to the shared
    /// DocumentStatic, so the only state this class holds is the inner reference.
    /// </summary>
    [ScriptIntellisenseUsage(UsageFilter.CanvasScript)]
    [Serializable]
    public class Document : IHasUnits, IEquatable<Document>, IKeepAliveWrapper, IKeepAliveObject
    {
        /// <summary>
        /// Assigned once in the constructor and never replaced. Equality and the hash code both
        /// depend on it, so it has to stay fixed for a Document used as a dictionary key.
        /// </summary>
        readonly InnerDocument innerWrapper;
        /// <summary>
        /// Filled on first use through Static and reused by every static member afterwards.
        /// </summary>
        static DocumentStatic factory;

        /// <summary>
        /// Gets a collection of symbols to define blocks of geometry that can be repeated.
        /// </summary>
        public ICollection<Symbol> Symbols {
            get { return this.InnerWrapper.Symbols; }
        }

        /// <summary>
        /// Gets the collection of drawing sheets on the document.
        /// </summary>
        public ICollection<DrawingSheet> DrawingSheets {
            get { return this.InnerWrapper.DrawingSheets; }
        }

        /// <summary>
        /// Gets the world orientation of the document.
        /// </summary>
        public WorldOrientation WorldOrientation {
            get { return this.InnerWrapper.WorldOrientation; }
        }
        /// <summary>
        /// Deletes this collection of <see cref="DocObject">document objects</see>
        /// </summary>
        /// <param name="objects">The collection of objects to be deleted.</param>
        public static void DeleteObjects<TDocObject>(ICollection<TDocObject> objects)
            where TDocObject : DocObject
        {
            // Static, so it can be called without holding a Document. The whole collection goes to
            // the static side in one call.
            Static.DeleteObjects(objects: objects);
        }
        /// <summary>
        /// Converts a collection of components to be embedded within this document.
        /// </summary>
        /// <param name="parts">The collection of parts to be internalized.</param>
        /// <param name="deep">If true, the operation may be applied to any supporting documents referenced by the specified parts that are external to this document.</param>
        public IDictionary<Part, Part> InternalizeParts(ICollection<Part> parts, bool deep)
        {
            return this.InnerWrapper.InternalizeParts(parts: parts, deep: deep);
        }

        /// <summary>
        /// Converts a collection of components to be saved as separate files apart from this document.
        /// </summary>
        /// <param name="parts">The collection of parts to be externalized.</param>
        /// <param name="directory">The directory on the file system to save the document(s) of the external part(s) to.</param>
        public IDictionary<Part, Part> ExternalizeParts(ICollection<Part> parts, string directory)
        {
            return this.InnerWrapper.ExternalizeParts(parts: parts, directory: directory);
        }

        /// <summary>
        /// Gets a collection of the currently existing layers on a document.
        /// </summary>
        public ICollection<Layer> Layers {
            get { return this.InnerWrapper.Layers; }
        }

        /// <summary>
        /// Gets a named layer.
        /// </summary>
        /// <param name="name">The name of the layer to get.</param>
        public Layer GetLayer(string name)
        {
            return this.InnerWrapper.GetLayer(name: name);
        }

        /// <summary>
        /// Gets the default layer of the document.
        /// </summary>
        public Layer DefaultLayer {
            get { return this.InnerWrapper.DefaultLayer; }
        }

        /// <summary>
        /// Gets a dictionary of material definitions available to use with entities in the document.
        /// </summary>
        public DocumentMaterialDictionary Materials {
            get { return this.InnerWrapper.Materials; }
        }

        /// <summary>
        /// Explicit, so the keep-alive subject is reachable only through IKeepAliveWrapper. It
        /// hands out the inner document, the same object whose lease LifetimeLease reports.
        /// </summary>
        IKeepAliveObject IKeepAliveWrapper.Subject {
            get { return this.InnerWrapper; }
        }

        /// <summary>
        /// Gets the lifetime lease object that informs the remote runtime whether this remote object is still in use.
        /// </summary>
        public ILease LifetimeLease {
            get { return this.InnerWrapper.LifetimeLease; }
        }

        /// <summary>
        /// Removes undo history from a document, keeping a number of steps.
        /// </summary>
        /// <param name="nStepsToKeep">Specifies how many of the previous undo steps to keep.</param>
        public void PurgeUndo(int nStepsToKeep)
        {
            // The step count goes through unchanged, and no range check on zero or negative values
            // is made at this layer.
            this.InnerWrapper.PurgeUndo(nStepsToKeep: nStepsToKeep);
        }

        /// <summary>
        /// Gets unit and measurement system information for a document.
        /// </summary>
        public Units Units {
            get { return this.InnerWrapper.Units; }
        }

        /// <summary>
        /// Opens a new document.
        /// </summary>
        /// <param name="path">The path to the file to open.</param>
        /// <param name="options">The set of additional open options.</param>
        public static Document Open(string path, ImportOptions options)
        {
            return Static.Open(path: path, options: options);
        }

        /// <summary>
        /// Loads a document.
        /// </summary>
        /// <param name="path">The path to the file to load.</param>
        public static Document Load(string path)
        {
            return Static.Load(path: path);
        }

        /// <summary>
        /// Writes this document to its existing path on the file system.
        /// </summary>
        public void Save()
        {
            this.InnerWrapper.Save();
        }

        /// <summary>
        /// Writes this document to a new path on the file system.
        /// </summary>
        /// <param name="path">The path to write to.</param>
        public void SaveAs(string path)
        {
            this.InnerWrapper.SaveAs(path: path);
        }

        /// <summary>
        /// Saves a snapshot of a document to disk.
        /// </summary>
        /// <param name="path">The path to save to.</param>
        public void SaveAsSnapshot(string path)
        {
            this.InnerWrapper.SaveAsSnapshot(path: path);
        }

        public ICollection<string> ReplayParameterIds {
            // Resolved through the static side with this document as argument, not through
            // InnerWrapper. The collection is fetched again on every read.
            get { return Static.GetReplayParameterIds(document: this); }
        }

        public ReplayParameter GetReplayParameterById(string id)
        {
            // Takes the same route as ReplayParameterIds. The id is not checked here, so unknown
            // or null ids are left to the static side.
            return Static.GetById(id: id, document: this);
        }

        public bool ApplyReplayParameters()
        {
            return this.InnerWrapper.ApplyReplayParameters();
        }

        /// <summary>
        /// Gets the tracking state for this document.
        /// </summary>
        public FeatureTrackState GetFeatureTrackState()
        {
            return this.InnerWrapper.GetFeatureTrackState();
        }

        /// <summary>
        /// Occurs after a document has been added to the application.
        /// </summary>
        public static event EventHandler<SubjectEventArgs<Document>> DocumentAdded {
            // Each add and each remove builds a fresh shim around the handler. Removal therefore
            // only succeeds if the static side matches shims by the handler they wrap rather than
            // by shim identity. The same holds for every event below.
            add { Static.Add_DocumentAdded(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
            remove { Static.Remove_DocumentAdded(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
        }
        /// <summary>
        /// Occurs after a document has been removed.
        /// </summary>
        public static event EventHandler<SubjectEventArgs<Document>> DocumentRemoved {
            add { Static.Add_DocumentRemoved(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
            remove { Static.Remove_DocumentRemoved(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
        }
        /// <summary>
        /// Occurs after a document has been marked complete.
        /// </summary>
        public static event EventHandler<SubjectEventArgs<Document>> DocumentCompleted {
            add { Static.Add_DocumentCompleted(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
            remove { Static.Remove_DocumentCompleted(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
        }
        /// <summary>
        /// Occurs when a deep save of a document is proposed, allowing it to be canceled.
        /// </summary>
        public static event CancelHandler<SaveDocumentEventArgs> DocumentDeepSaveProposed {
            // Uses CancelHandlerShim rather than EventHandlerShim, so handlers here get the chance
            // to cancel. The agreed and saved events that follow take plain handlers.
            add { Static.Add_DocumentDeepSaveProposed(new CancelHandlerShim<SaveDocumentEventArgs>(value)); }
            remove { Static.Remove_DocumentDeepSaveProposed(new CancelHandlerShim<SaveDocumentEventArgs>(value)); }
        }
        /// <summary>
        /// Occurs when a deep save of a document is agreed.
        /// </summary>
        public static event EventHandler<SaveDocumentEventArgs> DocumentDeepSaveAgreed {
            add { Static.Add_DocumentDeepSaveAgreed(new EventHandlerShim<SaveDocumentEventArgs>(value)); }
            remove { Static.Remove_DocumentDeepSaveAgreed(new EventHandlerShim<SaveDocumentEventArgs>(value)); }
        }
        /// <summary>
        /// Occurs after a deep save of a document.
        /// </summary>
        public static event EventHandler<SaveDocumentEventArgs> DocumentDeepSaved {
            add { Static.Add_DocumentDeepSaved(new EventHandlerShim<SaveDocumentEventArgs>(value)); }
            remove { Static.Remove_DocumentDeepSaved(new EventHandlerShim<SaveDocumentEventArgs>(value)); }
        }
        /// <summary>
        /// Occurs while a document is being saved.
        /// </summary>
        public static event EventHandler<SaveDocumentEventArgs> DocumentSaving {
            add { Static.Add_DocumentSaving(new EventHandlerShim<SaveDocumentEventArgs>(value)); }
            remove { Static.Remove_DocumentSaving(new EventHandlerShim<SaveDocumentEventArgs>(value)); }
        }
        /// <summary>
        /// Occurs after a document has been saved.
        /// </summary>
        public static event EventHandler<SaveDocumentEventArgs> DocumentSaved {
            add { Static.Add_DocumentSaved(new EventHandlerShim<SaveDocumentEventArgs>(value)); }
            remove { Static.Remove_DocumentSaved(new EventHandlerShim<SaveDocumentEventArgs>(value)); }
        }
        /// <summary>
        /// Occurs when a document is opened.
        /// </summary>
        public static event EventHandler<SubjectEventArgs<Document>> DocumentOpened {
            add { Static.Add_DocumentOpened(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
            remove { Static.Remove_DocumentOpened(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
        }
        /// <summary>
        /// Occurs when a document is proposed for close, allowing the close to be canceled.
        /// </summary>
        public static event CancelHandler<SubjectEventArgs<Document>> DocumentCloseProposed {
            // Uses a cancel handler like the deep save proposal. DocumentCloseAgreed and
            // DocumentClosed take plain handlers.
            add { Static.Add_DocumentCloseProposed(new CancelHandlerShim<SubjectEventArgs<Document>>(value)); }
            remove { Static.Remove_DocumentCloseProposed(new CancelHandlerShim<SubjectEventArgs<Document>>(value)); }
        }
        /// <summary>
        /// Occurs when a close of a document is agreed to and the document is about to be closed.
        /// </summary>
        public static event EventHandler<SubjectEventArgs<Document>> DocumentCloseAgreed {
            add { Static.Add_DocumentCloseAgreed(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
            remove { Static.Remove_DocumentCloseAgreed(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
        }
        /// <summary>
        /// Occurs after a document has been closed.
        /// </summary>
        public static event EventHandler<SubjectEventArgs<Document>> DocumentClosed {
            add { Static.Add_DocumentClosed(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
            remove { Static.Remove_DocumentClosed(new EventHandlerShim<SubjectEventArgs<Document>>(value)); }
        }
        /// <summary>
        /// Occurs when a document changes.
        /// </summary>
        public static event EventHandler<DocumentChangedEventArgs> DocumentChanged {
            add { Static.Add_DocumentChanged(new EventHandlerShim<DocumentChangedEventArgs>(value)); }
            remove { Static.Remove_DocumentChanged(new EventHandlerShim<DocumentChangedEventArgs>(value)); }
        }
        /// <summary>
        /// Occurs when custom properties change.
        /// </summary>
        public static event EventHandler<PropertiesChangedEventArgs> CustomPropertiesChanged {
            add { Static.Add_CustomPropertiesChanged(new EventHandlerShim<PropertiesChangedEventArgs>(value)); }
            remove { Static.Remove_CustomPropertiesChanged(new EventHandlerShim<PropertiesChangedEventArgs>(value)); }
        }

        /// <summary>
        /// Private, so Wrap is the only way to build a Document. Wrap never passes null, so
        /// InnerWrapper is non-null for every instance.
        /// </summary>
        Document(InnerDocument innerWrapper)
        {
            this.innerWrapper = innerWrapper;
        }

        InnerDocument InnerWrapper {
            get { return this.innerWrapper; }
        }

        internal static Document Wrap(IDocument subject)
        {
            // A null result from InnerDocument.Wrap becomes null rather than a Document with an
            // empty inner reference.
            InnerDocument wrapper = InnerDocument.Wrap(subject: subject);
            // Every call makes a new Document, even for the same subject, so two wrappers of one
            // document differ by reference. Compare them with == or Equals, which look at the
            // inner wrapper.
            return wrapper != null ? new Document(innerWrapper: wrapper) : null;
        }

        internal static ICollection<Document> Wrap(ICollection<IDocument> subjects)
        {
            // Each subject is passed through the single-subject overload above, including its null
            // handling.
            return subjects.ToArray(converter: Wrap);
        }


        internal static IList<Document> Wrap(IList<IDocument> subjects)
        {
            // A separate overload so IList callers get an IList back. The per-element conversion
            // is the same as for ICollection.
            return subjects.ToArray(converter: Wrap);
        }

        internal static IDocument Unwrap(string argName, Document wrapper)
        {
            // Null maps to null before InnerDocument.Unwrap is reached, so argName only reaches it
            // for non-null wrappers.
            if (wrapper == null) return null;
            return InnerDocument.Unwrap(argName: argName, wrapper: wrapper.InnerWrapper);
        }

        internal static ICollection<IDocument> Unwrap(string argName, ICollection<Document> wrappers)
        {
            // A lambda rather than a method group, because argName has to be captured for every
            // element.
            return wrappers.ToArray(converter: wrapper => Unwrap(argName: argName, wrapper: wrapper));
        }


        internal static IList<IDocument> Unwrap(string argName, IList<Document> wrappers)
        {
            return wrappers.ToArray(converter: wrapper => Unwrap(argName: argName, wrapper: wrapper));
        }

        /// <summary>
        /// Returns true if the two specified Document are equal.
        /// </summary>
        /// <param name="a">Left document</param>
        /// <param name="b">Right document</param>
        public static bool operator ==(Document a, Document b)
        {
            // The object casts keep these comparisons from calling this operator again, which
            // would recurse without end. The same reference, including two nulls, is equal.
            if ((object)a == (object)b) return true;
            bool aIsNull = (object)a == null;
            bool bIsNull = (object)b == null;
            if (aIsNull && bIsNull) return true;
            // Exactly one null side is unequal.
            if (aIsNull || bIsNull) return false;
            // Two distinct Document wrappers are equal when their inner wrappers compare equal
            // under InnerDocument's own ==.
            return a.InnerWrapper == b.InnerWrapper;
        }

        /// <summary>
        /// Returns true if the two specified Document are not equal.
        /// </summary>
        /// <param name="a">Left document</param>
        /// <param name="b">Right document</param>
        public static bool operator !=(Document a, Document b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Returns a value indicating whether this document is equal to the specified document.
        /// </summary>
        /// <param name="other">Document to check for equality with this document.</param>
        /// <returns>true if documents are equal; otherwise, false.</returns>
        public bool Equals(Document other)
        {
            // A null other gives false, since this is never null here.
            return this == other;
        }

        /// <summary>
        /// Returns a value indicating whether this document is equal to the specified document.
        /// </summary>
        /// <param name="other">Document to check for equality with this document.</param>
        /// <returns>true if documents are equal; otherwise, false.</returns>
        public override bool Equals(object other)
        {
            // A non-Document argument becomes null through as, so it compares unequal instead of
            // throwing.
            return this == (other as Document);
        }

        /// <summary>
        /// Returns the hash code for this document.
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes the inner wrapper, the same thing == compares, so equal Documents share a
            // hash as long as InnerDocument keeps its own == and hash code in step.
            return this.InnerWrapper.GetHashCode();
        }

        static DocumentStatic Static {
            // Every static member goes through this property, so the factory is created by
            // whichever static call comes first.
            get { return factory ?? (factory = SingleCall.Create<DocumentStatic>()); }
        }
        internal TDocObject Resolve<TDocObject>(Moniker<TDocObject> moniker)
            where TDocObject : class, IDocObject
        {
            return this.InnerWrapper.Resolve(moniker: moniker);
        }
        internal ICollection<TDocObject> ResolveSurvivors<TDocObject>(Moniker<TDocObject> moniker)
            where TDocObject : class, IDocObject
        {
            return this.InnerWrapper.ResolveSurvivors(moniker: moniker);
        }
        /// <summary>
        /// Creates a new document.
        /// </summary>
        public static Document Create()
        {
            return Static.Create();
        }

        /// <summary>
        /// Gets the set of documents referenced by this document.
        /// </summary>
        /// <param name="recursive">Whether the referenced documents of referenced document are to be returned, and so on recursively.</param>
            public ICollection<Document> GetReferencedDocuments(bool recursive)
            {
                return this.InnerWrapper.GetReferencedDocuments(recursive: recursive);
            }
            /// <summary>
            /// Gets or sets whether this document has unsaved changes.
            /// </summary>
        public bool IsModified {
            get { return this.InnerWrapper.IsModified; }
            // The setter writes straight to the inner document. This wrapper keeps no copy, so the
            // next read reflects whatever the inner document stores.
            set { this.InnerWrapper.IsModified = value; }
        }

        /// <summary>
        /// Gets whether this document has finished loading.
        /// </summary>
        public bool IsComplete {
            get { return this.InnerWrapper.IsComplete; }
        }

        /// <summary>
        /// Gets whether the document is removed.
        /// </summary>
        public bool IsRemoved {
            get { return this.InnerWrapper.IsRemoved; }
        }

        /// <summary>
        /// Gets or sets the path of the underlying file for the document.
        /// </summary>
        public string Path {
            get { return this.InnerWrapper.Path; }
            set { this.InnerWrapper.Path = value; }
        }

        /// <summary>
        /// Gets the document with the specified path.
        /// </summary>
        /// <param name="path">The path on the file system to match to the document's path.</param>
        public static Document GetDocument(string path)
        {
            // Lookup by path goes through the static side, and what comes back when no document
            // matches is decided there.
            return Static.GetDocument(path: path);
        }

        /// <summary>
        /// Gets the collection of components on a document.
        /// </summary>
        public ICollection<Part> Parts {
            get { return this.InnerWrapper.Parts; }
        }

        /// <summary>
        /// Gets the main part of a document.
        /// </summary>
        public Part MainPart {
            get { return this.InnerWrapper.MainPart; }
        }
            /// <summary>
            /// Gets or sets whether the main component's name corresponds to the name of the document file on the file system.
            /// </summary>
        public bool MainPartDisplaysFileName {
            get { return this.InnerWrapper.MainPartDisplaysFileName; }
            // Forwarded like IsModified, with no value cached in this wrapper.
            set { this.InnerWrapper.MainPartDisplaysFileName = value; }
        }

        /// <summary>
        /// Gets properties that are standard to all documents.
        /// </summary>
        public CoreProperties CoreProperties {
            get { return this.InnerWrapper.CoreProperties; }
        }

        /// <summary>
        /// Gets custom property values that are stored with the document.
        /// </summary>
        public CustomPropertyDictionary CustomProperties {
            get { return this.InnerWrapper.CustomProperties; }
        }

        /// <summary>
        /// Gets properties indicating the source from which the document was imported.
        /// </summary>
        public ImportData ImportData {
            get { return this.InnerWrapper.ImportData; }
        }

        /// <summary>
        /// Gets or sets whether a document is locked from being edited.
        /// </summary>
        public bool IsLocked {
            get { return this.InnerWrapper.IsLocked; }
            // Forwarded unchanged. Any rule on who may unlock is applied by the inner document.
            set { this.InnerWrapper.IsLocked = value; }
        }

    }
}
