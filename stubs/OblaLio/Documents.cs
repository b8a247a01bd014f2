// Stand-in for the CAD application (OblaLio): the API's inner document and its static factory,
// and the document's plain values (units, layers, properties). The documents live in the session.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Lifetime;
using OblaLio.Api.V242.Extensibility;
using OblaLio.Collections;
using OblaLio.UserInterface;

namespace OblaLio.Api.V242
{
    /// <summary>The API's inner wrapper of an application document.</summary>
    internal partial class InnerDocument : MarshalByRefObject, IKeepAliveObject
    {
        static readonly Dictionary<IDocument, InnerDocument> wrappers = new Dictionary<IDocument, InnerDocument>();

        readonly IDocument subject;

        InnerDocument(IDocument subject)
        {
            this.subject = subject;
        }

        internal static InnerDocument Wrap(IDocument subject)
        {
            if (subject == null) return null;
            lock (wrappers)
            {
                if (!wrappers.TryGetValue(subject, out var wrapper)) wrappers[subject] = wrapper = new InnerDocument(subject);
                return wrapper;
            }
        }

        internal static IDocument Unwrap(string argName, InnerDocument wrapper) { return wrapper?.subject; }

        public ILease LifetimeLease => null;

        public ICollection<Symbol> Symbols => new Symbol[0];

        public ICollection<DrawingSheet> DrawingSheets => subject.Sheets.Select(DrawingSheet.Wrap).ToArray();

        public WorldOrientation WorldOrientation => WorldOrientation.UpIsZ;

        public IDictionary<Part, Part> InternalizeParts(ICollection<Part> parts, bool deep)
        {
            var result = new Dictionary<Part, Part>();
            foreach (var part in parts)
            {
                var node = Part.Unwrap("parts", part);
                if (node.Owner != subject) subject.AddPart(node);
                result[part] = part;
            }
            return result;
        }

        public IDictionary<Part, Part> ExternalizeParts(ICollection<Part> parts, string directory)
        {
            var result = new Dictionary<Part, Part>();
            foreach (var part in parts)
            {
                var node = Part.Unwrap("parts", part);
                var external = new IDocument(node.Name);
                foreach (var child in node.Children) external.MainPart.Add(child);
                external.Save(System.IO.Path.Combine(directory, node.Name + ".scdoc"));
                foreach (var component in subject.Parts.SelectMany(p => p.GetChildren<ComponentNode>()).Where(c => c.Template == node))
                    component.Template = external.MainPart;
                result[part] = Part.Wrap(external.MainPart);
            }
            return result;
        }

        public ICollection<Layer> Layers => subject.Layers.ToArray();

        public Layer GetLayer(string name) { return subject.Layers.FirstOrDefault(l => l.Name == name); }

        public Layer DefaultLayer => subject.Layers[0];

        public DocumentMaterialDictionary Materials => subject.Materials;

        public void PurgeUndo(int nStepsToKeep) { }

        public Units Units => subject.Units;

        public void Save()
        {
            if (string.IsNullOrEmpty(subject.Path)) throw new InvalidOperationException("The document has no path.");
            subject.Save(subject.Path);
        }

        public void SaveAs(string path)
        {
            Argument.StringIsNotNullOrEmpty("path", path);
            subject.Save(path);
        }

        public void SaveAsSnapshot(string path)
        {
            Argument.StringIsNotNullOrEmpty("path", path);
            var current = subject.Path;
            subject.Save(path);
            subject.Path = current;
        }

        public bool ApplyReplayParameters() { return true; }

        public FeatureTrackState GetFeatureTrackState() { return subject.FeatureTrackState; }

        public TDocObject Resolve<TDocObject>(Moniker<TDocObject> moniker) where TDocObject : class, IDocObject
        {
            return moniker.Subject is DocNode node && (node.IsDeleted || node.Document != subject) ? null : (TDocObject)DocObjectGeneral.Wrap(moniker.Subject);
        }

        public ICollection<TDocObject> ResolveSurvivors<TDocObject>(Moniker<TDocObject> moniker) where TDocObject : class, IDocObject
        {
            var found = Resolve(moniker);
            return found == null ? new TDocObject[0] : new[] { found };
        }

        public ICollection<Document> GetReferencedDocuments(bool recursive) { return subject.GetReferencedDocuments(recursive).ToArray(Document.Wrap); }

        public bool IsModified
        {
            get => subject.IsModified;
            set => subject.IsModified = value;
        }

        public bool IsComplete => true;

        public bool IsRemoved => subject.IsRemoved;

        public string Path
        {
            get => subject.Path;
            set => subject.Path = value ?? "";
        }

        public ICollection<Part> Parts => subject.Parts.Select(Part.Wrap).ToArray();

        public Part MainPart => Part.Wrap(subject.MainPart);

        public bool MainPartDisplaysFileName
        {
            get => subject.MainPartDisplaysFileName;
            set => subject.MainPartDisplaysFileName = value;
        }

        public CoreProperties CoreProperties => subject.CoreProperties;

        public CustomPropertyDictionary CustomProperties => new CustomPropertyDictionary(subject);

        public ImportData ImportData => subject.ImportData;

        public bool IsLocked
        {
            get => subject.IsLocked;
            set => subject.IsLocked = value;
        }
    }

    /// <summary>The static side of the API's documents.</summary>
    internal partial class DocumentStatic : RemoteStatic
    {
        readonly EventSource<SubjectEventArgs<Document>> documentAdded = new EventSource<SubjectEventArgs<Document>>();
        readonly EventSource<SubjectEventArgs<Document>> documentRemoved = new EventSource<SubjectEventArgs<Document>>();
        readonly EventSource<SubjectEventArgs<Document>> documentCompleted = new EventSource<SubjectEventArgs<Document>>();
        readonly CancelSource<SaveDocumentEventArgs> documentDeepSaveProposed = new CancelSource<SaveDocumentEventArgs>();
        readonly EventSource<SaveDocumentEventArgs> documentDeepSaveAgreed = new EventSource<SaveDocumentEventArgs>();
        readonly EventSource<SaveDocumentEventArgs> documentDeepSaved = new EventSource<SaveDocumentEventArgs>();
        readonly EventSource<SaveDocumentEventArgs> documentSaving = new EventSource<SaveDocumentEventArgs>();
        readonly EventSource<SaveDocumentEventArgs> documentSaved = new EventSource<SaveDocumentEventArgs>();
        readonly EventSource<SubjectEventArgs<Document>> documentOpened = new EventSource<SubjectEventArgs<Document>>();
        readonly CancelSource<SubjectEventArgs<Document>> documentCloseProposed = new CancelSource<SubjectEventArgs<Document>>();
        readonly EventSource<SubjectEventArgs<Document>> documentCloseAgreed = new EventSource<SubjectEventArgs<Document>>();
        readonly EventSource<SubjectEventArgs<Document>> documentClosed = new EventSource<SubjectEventArgs<Document>>();
        readonly EventSource<DocumentChangedEventArgs> documentChanged = new EventSource<DocumentChangedEventArgs>();
        readonly EventSource<PropertiesChangedEventArgs> customPropertiesChanged = new EventSource<PropertiesChangedEventArgs>();

        DocumentStatic()
        {
            IDocument.Saving += (subject, path) => documentSaving.Raise(this, new SaveDocumentEventArgs(Document.Wrap(subject), path));
            IDocument.Saved += (subject, path) => documentSaved.Raise(this, new SaveDocumentEventArgs(Document.Wrap(subject), path));
            IDocument.CustomPropertyChanged += (subject, name) => customPropertiesChanged.Raise(this, new PropertiesChangedEventArgs(new[] { name }));
        }

        /// <summary>Creates a document and opens a window on its main part, which becomes active.</summary>
        public Document Create()
        {
            var subject = new IDocument("Design" + (Session.Current.Documents.Count + 1));
            var document = Document.Wrap(subject);
            documentAdded.Raise(this, new SubjectEventArgs<Document>(document));
            Session.Current.OpenWindow(subject.MainPart);
            return document;
        }

        public Document Open(string path, ImportOptions options)
        {
            var document = Load(path);
            Session.Current.OpenWindow(Document.Unwrap("document", document).MainPart);
            documentOpened.Raise(this, new SubjectEventArgs<Document>(document));
            return document;
        }

        /// <summary>Loads a document written by Save: its parts and sheets by name.</summary>
        public Document Load(string path)
        {
            Argument.StringIsNotNullOrEmpty("path", path);
            var existing = GetDocument(path);
            if (existing != null) return existing;
            var lines = System.IO.File.ReadAllLines(path);
            var subject = new IDocument(System.IO.Path.GetFileNameWithoutExtension(path)) { Path = path };
            foreach (var line in lines.Where(l => l.StartsWith("PART ")).Skip(1)) subject.AddPart(new PartNode { Name = line.Substring(5) });
            foreach (var line in lines.Where(l => l.StartsWith("SHEET ")))
                OblaLio.Drawing.DrawingSheetFactory.CreateSimpleDrawingSheet(OblaLio.Drawing.Drawing.DemandDrawing(Design.GetDesign(DocManager.Instance.GetContext(subject))), 0.297, 0.21).Name = line.Substring(6);
            var document = Document.Wrap(subject);
            documentAdded.Raise(this, new SubjectEventArgs<Document>(document));
            return document;
        }

        public Document GetDocument(string path)
        {
            return Document.Wrap(Session.Current.Documents.FirstOrDefault(d => !string.IsNullOrEmpty(d.Path) && string.Equals(System.IO.Path.GetFullPath(d.Path), System.IO.Path.GetFullPath(path))));
        }

        public void DeleteObjects<TDocObject>(ICollection<TDocObject> objects) where TDocObject : DocObject
        {
            foreach (var item in objects) item.Delete();
        }

        public ICollection<string> GetReplayParameterIds(Document document) { return Document.Unwrap("document", document).ReplayParameters.Keys.ToArray(); }

        public ReplayParameter GetById(string id, Document document)
        {
            Document.Unwrap("document", document).ReplayParameters.TryGetValue(id, out var parameter);
            return parameter;
        }

        public void Add_DocumentAdded(EventHandlerShim<SubjectEventArgs<Document>> shim) { documentAdded.Add(shim); }
        public void Remove_DocumentAdded(EventHandlerShim<SubjectEventArgs<Document>> shim) { documentAdded.Remove(shim); }
        public void Add_DocumentRemoved(EventHandlerShim<SubjectEventArgs<Document>> shim) { documentRemoved.Add(shim); }
        public void Remove_DocumentRemoved(EventHandlerShim<SubjectEventArgs<Document>> shim) { documentRemoved.Remove(shim); }
        public void Add_DocumentCompleted(EventHandlerShim<SubjectEventArgs<Document>> shim) { documentCompleted.Add(shim); }
        public void Remove_DocumentCompleted(EventHandlerShim<SubjectEventArgs<Document>> shim) { documentCompleted.Remove(shim); }
        public void Add_DocumentDeepSaveProposed(CancelHandlerShim<SaveDocumentEventArgs> shim) { documentDeepSaveProposed.Add(shim); }
        public void Remove_DocumentDeepSaveProposed(CancelHandlerShim<SaveDocumentEventArgs> shim) { documentDeepSaveProposed.Remove(shim); }
        public void Add_DocumentDeepSaveAgreed(EventHandlerShim<SaveDocumentEventArgs> shim) { documentDeepSaveAgreed.Add(shim); }
        public void Remove_DocumentDeepSaveAgreed(EventHandlerShim<SaveDocumentEventArgs> shim) { documentDeepSaveAgreed.Remove(shim); }
        public void Add_DocumentDeepSaved(EventHandlerShim<SaveDocumentEventArgs> shim) { documentDeepSaved.Add(shim); }
        public void Remove_DocumentDeepSaved(EventHandlerShim<SaveDocumentEventArgs> shim) { documentDeepSaved.Remove(shim); }
        public void Add_DocumentSaving(EventHandlerShim<SaveDocumentEventArgs> shim) { documentSaving.Add(shim); }
        public void Remove_DocumentSaving(EventHandlerShim<SaveDocumentEventArgs> shim) { documentSaving.Remove(shim); }
        public void Add_DocumentSaved(EventHandlerShim<SaveDocumentEventArgs> shim) { documentSaved.Add(shim); }
        public void Remove_DocumentSaved(EventHandlerShim<SaveDocumentEventArgs> shim) { documentSaved.Remove(shim); }
        public void Add_DocumentOpened(EventHandlerShim<SubjectEventArgs<Document>> shim) { documentOpened.Add(shim); }
        public void Remove_DocumentOpened(EventHandlerShim<SubjectEventArgs<Document>> shim) { documentOpened.Remove(shim); }
        public void Add_DocumentCloseProposed(CancelHandlerShim<SubjectEventArgs<Document>> shim) { documentCloseProposed.Add(shim); }
        public void Remove_DocumentCloseProposed(CancelHandlerShim<SubjectEventArgs<Document>> shim) { documentCloseProposed.Remove(shim); }
        public void Add_DocumentCloseAgreed(EventHandlerShim<SubjectEventArgs<Document>> shim) { documentCloseAgreed.Add(shim); }
        public void Remove_DocumentCloseAgreed(EventHandlerShim<SubjectEventArgs<Document>> shim) { documentCloseAgreed.Remove(shim); }
        public void Add_DocumentClosed(EventHandlerShim<SubjectEventArgs<Document>> shim) { documentClosed.Add(shim); }
        public void Remove_DocumentClosed(EventHandlerShim<SubjectEventArgs<Document>> shim) { documentClosed.Remove(shim); }
        public void Add_DocumentChanged(EventHandlerShim<DocumentChangedEventArgs> shim) { documentChanged.Add(shim); }
        public void Remove_DocumentChanged(EventHandlerShim<DocumentChangedEventArgs> shim) { documentChanged.Remove(shim); }
        public void Add_CustomPropertiesChanged(EventHandlerShim<PropertiesChangedEventArgs> shim) { customPropertiesChanged.Add(shim); }
        public void Remove_CustomPropertiesChanged(EventHandlerShim<PropertiesChangedEventArgs> shim) { customPropertiesChanged.Remove(shim); }
    }

    public class SaveDocumentEventArgs : SubjectEventArgs<Document>
    {
        public SaveDocumentEventArgs(Document document, string path) : base(document)
        {
            Path = path;
        }

        public string Path { get; }
    }

    public class DocumentChangedEventArgs : EventArgs
    {
        public DocumentChangedEventArgs(ICollection<Document> documents)
        {
            ChangedDocuments = documents;
        }

        public ICollection<Document> ChangedDocuments { get; }
    }

    public class PropertiesChangedEventArgs : EventArgs
    {
        public PropertiesChangedEventArgs(ICollection<string> names)
        {
            Names = names;
        }

        public ICollection<string> Names { get; }
    }

    public enum WorldOrientation
    {
        UpIsY,
        UpIsZ
    }

    public enum LengthUnit
    {
        Meters,
        Millimeters,
        Inches
    }

    /// <summary>The unit of lengths that a document shows.</summary>
    [Serializable]
    public class Units
    {
        public LengthUnit Length { get; set; } = LengthUnit.Millimeters;
    }

    /// <summary>A named layer of a document.</summary>
    public class Layer
    {
        internal Layer(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>A block of geometry that can be repeated.</summary>
    public class Symbol
    {
        internal Symbol(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>The materials available in a document, by name.</summary>
    public class DocumentMaterialDictionary : Dictionary<string, string>
    {
    }

    public enum FeatureTrackState
    {
        NotTracked,
        Tracked
    }

    /// <summary>A named value that replays a recorded script.</summary>
    public class ReplayParameter
    {
        internal ReplayParameter(string id, string value)
        {
            Id = id;
            Value = value;
        }

        public string Id { get; }

        public string Value { get; set; }
    }

    /// <summary>The standard properties of a document.</summary>
    public class CoreProperties
    {
        public string Title { get; set; }

        public string Author { get; set; }
    }

    /// <summary>The custom property values of a document, by name.</summary>
    public class CustomPropertyDictionary
    {
        readonly IDocument document;
        readonly Dictionary<string, string> values;

        internal CustomPropertyDictionary(IDocument document)
        {
            this.document = document;
            values = document.CustomProperties;
        }

        public int Count => values.Count;

        public bool ContainsKey(string name) { return values.ContainsKey(name); }

        public string this[string name]
        {
            get => values[name];
            set
            {
                values[name] = value;
                document.OnCustomPropertyChanged(name);
            }
        }

        public bool Remove(string name)
        {
            if (!values.Remove(name)) return false;
            document.OnCustomPropertyChanged(name);
            return true;
        }
    }

    /// <summary>Where a document was imported from.</summary>
    public class ImportData
    {
        public string SourcePath { get; set; }
    }
}

namespace OblaLio
{
    using OblaLio.Api.V242;

    public partial class IDocument
    {
        public List<Layer> Layers { get; } = new List<Layer> { new Layer("Layer0") };

        public DocumentMaterialDictionary Materials { get; } = new DocumentMaterialDictionary();

        public Units Units { get; } = new Units();

        public FeatureTrackState FeatureTrackState { get; set; }

        public Dictionary<string, ReplayParameter> ReplayParameters { get; } = new Dictionary<string, ReplayParameter>();

        public CoreProperties CoreProperties { get; } = new CoreProperties();

        public ImportData ImportData { get; } = new ImportData();
    }
}
