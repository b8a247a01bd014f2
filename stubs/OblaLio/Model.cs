// Stand-in for the CAD application (OblaLio): its internal document model. Objects hold their state
// (names, parents, children, documents, drawing sheets, custom properties); the API wraps them.
using System;
using System.Collections.Generic;
using System.Linq;
using OblaLio.Api.V242;

namespace OblaLio
{
    /// <summary>A subject of the application's model that the API wraps as a document object.</summary>
    public interface IEvaluation
    {
        IEvaluation Parent { get; }

        ICollection<T> GetChildren<T>();
    }

    public static class EvaluationHelper
    {
        /// <summary>The subject itself or its nearest parent of the given type.</summary>
        public static T GetParentOrSelf<T>(this IEvaluation subject) where T : class
        {
            for (var item = subject; item != null; item = item.Parent)
                if (item is T found) return found;
            return null;
        }
    }

    /// <summary>A master object of a document: it has a name, a parent and children.</summary>
    public abstract partial class DocNode : IEvaluation
    {
        readonly List<DocNode> children = new List<DocNode>();

        public string Name { get; set; }

        public DocNode Parent { get; private set; }

        IEvaluation IEvaluation.Parent => Parent;

        public virtual IDocument Document => Parent?.Document;

        public bool IsDeleted { get; private set; }

        /// <summary>A snapshot of the children.</summary>
        public IList<DocNode> Children => children.ToArray();

        public T Add<T>(T child) where T : DocNode
        {
            child.Parent?.children.Remove(child);
            child.Parent = this;
            children.Add(child);
            return child;
        }

        public virtual void Delete()
        {
            foreach (var child in Children) child.Delete();
            Parent?.children.Remove(this);
            IsDeleted = true;
        }

        public ICollection<T> GetChildren<T>() { return children.OfType<T>().ToArray(); }

        /// <summary>The occurrence of this master reached through the given components, outermost first.</summary>
        public virtual Occurrence CreateOccurrence(IList<ComponentNode> path) { return new Occurrence(this, path); }

        public override string ToString() { return GetType().Name + " " + Name; }
    }

    /// <summary>A master seen through one or more components.</summary>
    public partial class Occurrence : IEvaluation, IEquatable<Occurrence>
    {
        public Occurrence(DocNode master, IList<ComponentNode> path)
        {
            Master = master;
            Path = path.ToArray();
        }

        public DocNode Master { get; }

        /// <summary>The components it is reached through, outermost first.</summary>
        public IList<ComponentNode> Path { get; }

        /// <summary>The outermost component.</summary>
        public ComponentNode Instance => Path[0];

        /// <summary>The same object one component further in: the master when there is none.</summary>
        public IEvaluation Original => Path.Count == 1 ? (IEvaluation)Master : Master.CreateOccurrence(Path.Skip(1).ToList());

        /// <summary>The parent occurrence; the template part's parent is the innermost component.</summary>
        public IEvaluation Parent
        {
            get
            {
                var inner = Path[Path.Count - 1];
                if (Master == inner.Template)
                    return Path.Count == 1 ? (IEvaluation)inner : inner.CreateOccurrence(Path.Take(Path.Count - 1).ToList());
                return Master.Parent?.CreateOccurrence(Path);
            }
        }

        public ICollection<T> GetChildren<T>()
        {
            return Master.Children.Select(c => (IEvaluation)c.CreateOccurrence(Path)).OfType<T>().ToArray();
        }

        public bool Equals(Occurrence other)
        {
            return other != null && other.Master == Master && other.Path.SequenceEqual(Path);
        }

        public override bool Equals(object obj) { return Equals(obj as Occurrence); }

        public override int GetHashCode() { return Path.Aggregate(Master.GetHashCode(), (h, c) => h * 31 + c.GetHashCode()); }
    }

    /// <summary>A document of the application: its parts, its drawing sheets, its file path.</summary>
    public partial class IDocument
    {
        public IDocument(string name)
        {
            MainPart = AddPart(new PartNode { Name = name });
            UserInterface.Session.Current.Add(this);
        }

        public string Path { get; set; } = "";

        public bool IsModified { get; set; }

        public bool IsRemoved { get; set; }

        public bool IsLocked { get; set; }

        public bool MainPartDisplaysFileName { get; set; } = true;

        public PartNode MainPart { get; }

        readonly List<PartNode> parts = new List<PartNode>();

        public IList<PartNode> Parts => parts.ToArray();

        public PartNode AddPart(PartNode part)
        {
            part.Owner = this;
            parts.Add(part);
            return part;
        }

        /// <summary>The drawing sheets, in their order.</summary>
        public Drawing.Drawing Drawing { get; set; }

        public IList<SheetNode> Sheets => Drawing == null ? new SheetNode[0] : Drawing.GetChildren<SheetNode>().ToArray();

        public Dictionary<string, string> CustomProperties { get; } = new Dictionary<string, string>();

        /// <summary>The documents whose parts this document's components instantiate.</summary>
        public ICollection<IDocument> GetReferencedDocuments(bool recursive)
        {
            var found = new List<IDocument>();
            var pending = new Queue<IDocument>(new[] { this });
            while (pending.Count > 0)
                foreach (var part in pending.Dequeue().Parts)
                    foreach (var component in part.GetChildren<ComponentNode>())
                    {
                        var doc = component.Template?.Document;
                        if (doc == null || doc == this || found.Contains(doc)) continue;
                        found.Add(doc);
                        if (recursive) pending.Enqueue(doc);
                    }
            return found;
        }

        /// <summary>Raised before the document is written to a path, and after.</summary>
        public static event Action<IDocument, string> Saving, Saved;

        /// <summary>Raised when a custom property of the document is set or removed, with its name.</summary>
        public static event Action<IDocument, string> CustomPropertyChanged;

        internal void OnCustomPropertyChanged(string name) { CustomPropertyChanged?.Invoke(this, name); }

        /// <summary>Writes the document to the path (a plain list of its parts and sheets).</summary>
        public void Save(string path)
        {
            Saving?.Invoke(this, path);
            System.IO.File.WriteAllLines(path, Parts.Select(p => "PART " + p.Name).Concat(Sheets.Select(s => "SHEET " + s.Name)));
            Path = path;
            IsModified = false;
            Saved?.Invoke(this, path);
        }
    }

    public enum PartKind { Rigid, Sheet, Unfolded }

    public partial class PartNode : DocNode
    {
        public IDocument Owner { get; set; }

        public override IDocument Document => Owner;

        public PartKind Kind { get; set; }

        public Dictionary<string, string> CustomProperties { get; } = new Dictionary<string, string>();
    }

    /// <summary>An instance of a template part inside another part.</summary>
    public partial class ComponentNode : DocNode
    {
        public PartNode Template { get; set; }

        public Api.V242.Geometry.Matrix Placement { get; set; } = Api.V242.Geometry.Matrix.Identity;
    }

    public partial class SheetNode : DocNode
    {
        public double Width { get; set; }

        public double Height { get; set; }

        public IList<SheetViewNode> Views => GetChildren<SheetViewNode>().ToArray();
    }

    /// <summary>A view of a part on a drawing sheet.</summary>
    public partial class SheetViewNode : DocNode
    {
        public PartNode Part { get; set; }
    }

    /// <summary>The application's per-document context.</summary>
    public class DocContext
    {
        internal DocContext(IDocument document)
        {
            Document = document;
        }

        public IDocument Document { get; }
    }

    public class DocManager
    {
        public static DocManager Instance { get; } = new DocManager();

        public DocContext GetContext(IDocument document) { return new DocContext(document); }
    }

    /// <summary>The design content of a document.</summary>
    public class Design
    {
        Design(IDocument document)
        {
            Document = document;
        }

        public IDocument Document { get; }

        public static Design GetDesign(DocContext context) { return new Design(context.Document); }
    }
}

namespace OblaLio.Drawing
{
    /// <summary>The drawing of a document: it holds the drawing sheets.</summary>
    public class Drawing : DocNode
    {
        readonly IDocument owner;

        Drawing(IDocument owner)
        {
            this.owner = owner;
            Name = "Drawing";
        }

        public override IDocument Document => owner;

        public static Drawing DemandDrawing(Design design)
        {
            return design.Document.Drawing ?? (design.Document.Drawing = new Drawing(design.Document));
        }
    }

    public static class DrawingSheetFactory
    {
        public static SheetNode CreateSimpleDrawingSheet(Drawing drawing, double width, double height)
        {
            int number = drawing.GetChildren<SheetNode>().Count + 1;
            return drawing.Add(new SheetNode { Name = "Sheet" + number, Width = width, Height = height });
        }
    }
}
