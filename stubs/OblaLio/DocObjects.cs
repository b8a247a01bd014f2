// Stand-in for the CAD application (OblaLio): the API's document objects around the application's
// model. Wrappers are found through the nested Creator classes marked [Extension(typeof(subject))],
// as the API's own classes declare them; one subject always gives back the same wrapper.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using OblaLio.Collections;

namespace OblaLio.Api.V242
{
    /// <summary>Marks a nested Creator class with the type of subject it wraps.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExtensionAttribute : Attribute
    {
        public ExtensionAttribute(Type subjectType)
        {
            SubjectType = subjectType;
        }

        public Type SubjectType { get; }
    }

    public abstract class WrapperCreator
    {
        internal abstract object Create(object subject);
    }

    /// <summary>Creates the API wrapper of a subject.</summary>
    public abstract class WrapperCreator<TSubject, TWrapper> : WrapperCreator
    {
        public abstract TWrapper CreateWrapper(TSubject subject);

        internal override object Create(object subject) { return CreateWrapper((TSubject)subject); }
    }

    /// <summary>Base of the API's wrappers of the application's subjects.</summary>
    public abstract partial class Base : MarshalByRefObject
    {
        static Dictionary<Type, WrapperCreator> creators;
        static readonly Dictionary<object, Base> wrappers = new Dictionary<object, Base>();

        protected Base(object subject)
        {
            RawSubject = subject;
        }

        internal object RawSubject { get; }

        static WrapperCreator FindCreator(Type subjectType)
        {
            if (creators == null)
            {
                creators = new Dictionary<Type, WrapperCreator>();
                foreach (var type in typeof(Base).Assembly.GetTypes())
                    foreach (ExtensionAttribute attribute in type.GetCustomAttributes(typeof(ExtensionAttribute), false))
                        creators[attribute.SubjectType] = (WrapperCreator)Activator.CreateInstance(type, true);
            }
            var matches = creators.Keys.Where(t => t.IsAssignableFrom(subjectType)).ToList();
            var best = matches.FirstOrDefault(t => matches.All(other => other == t || !t.IsAssignableFrom(other)));
            return best == null ? null : creators[best];
        }

        /// <summary>The wrapper of a subject: the same one each time.</summary>
        internal static Base CreateWrapper(object subject)
        {
            if (subject == null) return null;
            lock (wrappers)
            {
                if (wrappers.TryGetValue(subject, out var wrapper)) return wrapper;
                var creator = FindCreator(subject.GetType());
                if (creator == null) throw new InvalidOperationException("No API wrapper for " + subject.GetType().Name + ".");
                wrapper = (Base)creator.Create(subject);
                wrappers[subject] = wrapper;
                return wrapper;
            }
        }

        internal static object Unwrap(string argName, Base wrapper)
        {
            return wrapper?.RawSubject;
        }

        internal static Base Wrap(object subject) { return CreateWrapper(subject); }
    }

    /// <summary>An object of a document, master or occurrence.</summary>
    public interface IDocObject
    {
        Document Document { get; }

        IDocObject Parent { get; }

        DocObject Master { get; }

        IDocObject Original { get; }

        Instance Instance { get; }

        bool IsDeleted { get; }

        T GetAncestor<T>() where T : class, IDocObject;

        ICollection<T> GetDescendants<T>() where T : class, IDocObject;

        ICollection<T> GetChildren<T>() where T : class, IDocObject;

        void Delete();
    }

    /// <summary>Walks the application's model for the document objects.</summary>
    static class DocObjectTree
    {
        internal static IEnumerable<IEvaluation> Children(IEvaluation subject)
        {
            if (subject is ComponentNode component)
                return component.Template == null ? new IEvaluation[0] : new[] { component.Template.CreateOccurrence(new[] { component }) };
            if (subject is Occurrence occurrence && occurrence.Master is ComponentNode inner)
                return inner.Template == null ? new IEvaluation[0] : new[] { inner.Template.CreateOccurrence(occurrence.Path.Concat(new[] { inner }).ToList()) };
            return subject.GetChildren<IEvaluation>();
        }

        static IEnumerable<IEvaluation> SelfAndDescendants(IEvaluation subject)
        {
            yield return subject;
            foreach (var child in Children(subject))
                foreach (var item in SelfAndDescendants(child))
                    yield return item;
        }

        internal static IDocObject Wrap(IEvaluation subject)
        {
            return subject == null ? null : (IDocObject)Base.CreateWrapper(subject);
        }

        internal static T GetAncestor<T>(IEvaluation subject) where T : class, IDocObject
        {
            for (var item = subject; item != null; item = item.Parent)
                if (Wrap(item) is T found) return found;
            return null;
        }

        internal static ICollection<T> GetDescendants<T>(IEvaluation subject) where T : class, IDocObject
        {
            return SelfAndDescendants(subject).Select(Wrap).OfType<T>().ToArray();
        }

        internal static ICollection<T> GetChildren<T>(IEvaluation subject) where T : class, IDocObject
        {
            return Children(subject).Select(Wrap).OfType<T>().ToArray();
        }
    }

    /// <summary>A master object of a document.</summary>
    public abstract partial class DocObject : Base, IDocObject
    {
        protected DocObject(IEvaluation subject) : base(subject)
        {
        }

        internal new IEvaluation RawSubject => (IEvaluation)base.RawSubject;

        internal DocNode Node => (DocNode)base.RawSubject;

        internal static DocObject Wrap(IEvaluation subject) { return (DocObject)CreateWrapper(subject); }

        internal static IEvaluation Unwrap(string argName, DocObject wrapper) { return wrapper?.RawSubject; }

        public Document Document => Document.Wrap(Node.Document);

        public IDocObject Parent => DocObjectTree.Wrap(RawSubject.Parent);

        public DocObject Master => this;

        public IDocObject Original => this;

        public Instance Instance => null;

        public Moniker<DocObject> Moniker => Moniker<DocObject>.GetMoniker(RawSubject);

        public virtual bool IsDeleted => Node.IsDeleted;

        public virtual void Delete() { Node.Delete(); }

        public IDocObject GetOccurrence(Instance instance)
        {
            return DocObjectGeneral.Wrap(Node.CreateOccurrence(new[] { (ComponentNode)instance.RawSubject }));
        }

        public IDocObject GetOccurrence(IList<Instance> instancePath)
        {
            return DocObjectGeneral.Wrap(Node.CreateOccurrence(instancePath.Select(i => (ComponentNode)i.RawSubject).ToList()));
        }

        public IDocObject GetOccurrence(IDocObject companionOcc)
        {
            return companionOcc is DocObjectGeneral general ? DocObjectGeneral.Wrap(Node.CreateOccurrence(general.Subject.Path)) : this;
        }

        public T GetAncestor<T>() where T : class, IDocObject { return DocObjectTree.GetAncestor<T>(RawSubject); }

        public ICollection<T> GetDescendants<T>() where T : class, IDocObject { return DocObjectTree.GetDescendants<T>(RawSubject); }

        public ICollection<T> GetChildren<T>() where T : class, IDocObject { return DocObjectTree.GetChildren<T>(RawSubject); }
    }

    /// <summary>An object of a document seen through components (an occurrence).</summary>
    public abstract partial class DocObjectGeneral : Base, IDocObject
    {
        protected DocObjectGeneral(IEvaluation subject) : base(subject)
        {
        }

        internal new IEvaluation RawSubject => (IEvaluation)base.RawSubject;

        internal Occurrence Subject => (Occurrence)base.RawSubject;

        /// <summary>The wrapper of a master or an occurrence.</summary>
        internal static IDocObject Wrap(IEvaluation subject) { return DocObjectTree.Wrap(subject); }

        internal static ICollection<IDocObject> Wrap(ICollection<IEvaluation> subjects) { return subjects.ToArray(Wrap); }

        internal static IEvaluation Unwrap(string argName, IDocObject wrapper) { return (IEvaluation)((Base)wrapper)?.RawSubject; }

        internal static ICollection<IEvaluation> Unwrap(string argName, ICollection<IDocObject> wrappers) { return wrappers.ToArray(w => Unwrap(argName, w)); }

        public Document Document => Master.Document;

        public IDocObject Parent => DocObjectTree.Wrap(Subject.Parent);

        public DocObject Master => DocObject.Wrap(Subject.Master);

        public IDocObject Original => DocObjectTree.Wrap(Subject.Original);

        public Instance Instance => (Instance)DocObject.Wrap(Subject.Instance);

        public Moniker<IDocObject> Moniker => Moniker<IDocObject>.GetMoniker(RawSubject);

        public bool IsDeleted => Subject.Master.IsDeleted || Subject.Path.Any(c => c.IsDeleted);

        /// <summary>Deleting an occurrence deletes its master.</summary>
        public void Delete() { Subject.Master.Delete(); }

        public IDocObject GetOccurrence(Instance instance) { return Master.GetOccurrence(instance); }

        public IDocObject GetOccurrence(IList<Instance> instancePath) { return Master.GetOccurrence(instancePath); }

        public IDocObject GetOccurrence(IDocObject companionOcc) { return Master.GetOccurrence(companionOcc); }

        public T GetAncestor<T>() where T : class, IDocObject { return DocObjectTree.GetAncestor<T>(RawSubject); }

        public ICollection<T> GetDescendants<T>() where T : class, IDocObject { return DocObjectTree.GetDescendants<T>(RawSubject); }

        public ICollection<T> GetChildren<T>() where T : class, IDocObject { return DocObjectTree.GetChildren<T>(RawSubject); }
    }

    /// <summary>A persistent reference to a document object.</summary>
    [Serializable]
    public class Moniker<TDocObject> where TDocObject : class, IDocObject
    {
        Moniker(IEvaluation subject)
        {
            Subject = subject;
        }

        internal IEvaluation Subject { get; }

        internal static Moniker<TDocObject> GetMoniker(IEvaluation subject) { return new Moniker<TDocObject>(subject); }

        internal static IEvaluation Unwrap(string argName, Moniker<TDocObject> moniker) { return moniker?.Subject; }

        public TDocObject Resolve(Document document) { return document.Resolve(this); }
    }

    /// <summary>A part: the content of a document or of a component.</summary>
    public partial interface IPart : IDocObject
    {
        new Part Master { get; }

        string Name { get; }

        string DisplayName { get; }

        ICollection<IComponent> Components { get; }
    }

    /// <summary>A component: an instance of a template part.</summary>
    public partial interface IComponent : IDocObject
    {
        new Component Master { get; }

        string Name { get; }

        IPart Content { get; }

        Part Template { get; }
    }

    public enum PartType
    {
        Rigid,
        Sheet,
        Unfolded
    }

    public partial class Part : DocObject, IPart
    {
        Part(PartNode subject) : base(subject)
        {
        }

        internal new PartNode Node => (PartNode)base.Node;

        internal static Part Wrap(PartNode subject) { return (Part)CreateWrapper(subject); }

        internal static PartNode Unwrap(string argName, Part wrapper) { return (PartNode)wrapper?.RawSubject; }

        public static Part Create(Document document, string name)
        {
            Argument.ObjectIsNotNull("document", document);
            return Wrap(Document.Unwrap("document", document).AddPart(new PartNode { Name = name }));
        }

        public new Part Master => this;

        public string Name
        {
            get => Node.Name;
            set => Node.Name = value;
        }

        /// <summary>A document's main part shows its file's name once saved; other parts show their name.</summary>
        public string DisplayName
        {
            get
            {
                var document = Node.Document;
                bool showsFile = document != null && document.MainPart == Node && document.MainPartDisplaysFileName && document.Path != "";
                return showsFile ? System.IO.Path.GetFileNameWithoutExtension(document.Path) : Node.Name;
            }
        }

        public PartType Type
        {
            get => (PartType)Node.Kind;
            set => Node.Kind = (PartKind)value;
        }

        public ICollection<Component> Components => Node.GetChildren<ComponentNode>().Select(c => (Component)Wrap(c)).ToArray();

        ICollection<IComponent> IPart.Components => Components.ToArray<Component, IComponent>(c => c);

        [Extension(typeof(PartNode))]
        internal class Creator : WrapperCreator<IEvaluation, DocObject>
        {
            public override DocObject CreateWrapper(IEvaluation subject) { return new Part((PartNode)subject); }
        }
    }

    public partial class PartGeneral : DocObjectGeneral, IPart
    {
        PartGeneral(PartOccurrence subject) : base(subject)
        {
        }

        public new Part Master => (Part)base.Master;

        public string Name => Master.Name;

        public string DisplayName => Master.DisplayName;

        public ICollection<IComponent> Components => GetChildren<IComponent>();

        [Extension(typeof(PartOccurrence))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject) { return new PartGeneral((PartOccurrence)subject); }
        }
    }

    /// <summary>An object that places a template part.</summary>
    public abstract partial class Instance : DocObject
    {
        protected Instance(ComponentNode subject) : base(subject)
        {
        }

        public Part Template => Part.Wrap(((ComponentNode)RawSubject).Template);
    }

    public partial class Component : Instance, IComponent
    {
        Component(ComponentNode subject) : base(subject)
        {
        }

        internal new ComponentNode Node => (ComponentNode)base.Node;

        public static Component Create(Part parent, Part template)
        {
            Argument.ObjectIsNotNull("parent", parent);
            Argument.ObjectIsNotNull("template", template);
            var node = Part.Unwrap("parent", parent).Add(new ComponentNode { Name = template.Name, Template = Part.Unwrap("template", template) });
            return (Component)Wrap(node);
        }

        public new Component Master => this;

        public string Name => Node.Name;

        public IPart Content => (IPart)DocObjectTree.Wrap(Node.Template.CreateOccurrence(new[] { Node }));

        [Extension(typeof(ComponentNode))]
        internal class Creator : WrapperCreator<IEvaluation, DocObject>
        {
            public override DocObject CreateWrapper(IEvaluation subject) { return new Component((ComponentNode)subject); }
        }
    }

    public partial class ComponentGeneral : DocObjectGeneral, IComponent
    {
        ComponentGeneral(ComponentOccurrence subject) : base(subject)
        {
        }

        public new Component Master => (Component)base.Master;

        public string Name => Master.Name;

        public Part Template => Master.Template;

        public IPart Content => GetChildren<IPart>().First();

        [Extension(typeof(ComponentOccurrence))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject) { return new ComponentGeneral((ComponentOccurrence)subject); }
        }
    }

    /// <summary>A drawing sheet of a document.</summary>
    public partial class DrawingSheet : DocObject
    {
        private static DrawingSheetStatic Static => DrawingSheetStatic.Instance;

        DrawingSheet(SheetNode subject) : base(subject)
        {
        }

        internal new SheetNode Node => (SheetNode)base.Node;

        internal static DrawingSheet Wrap(SheetNode subject) { return (DrawingSheet)CreateWrapper(subject); }

        internal static SheetNode Unwrap(string argName, DrawingSheet wrapper) { return (SheetNode)wrapper?.RawSubject; }

        public static DrawingSheet Create(Document doc, double width, double height) { return Static.Create(doc, width, height); }

        public string Name
        {
            get => Node.Name;
            set => Node.Name = value;
        }

        public double Width => Node.Width;

        public double Height => Node.Height;

        public ICollection<DrawingView> Views => Node.Views.Select(v => (DrawingView)Wrap(v)).ToArray();

        [Extension(typeof(SheetNode))]
        internal class Creator : WrapperCreator<IEvaluation, DocObject>
        {
            public override DocObject CreateWrapper(IEvaluation subject) { return new DrawingSheet((SheetNode)subject); }
        }
    }

    /// <summary>A view of a part on a drawing sheet.</summary>
    public partial class DrawingView : DocObject
    {
        DrawingView(SheetViewNode subject) : base(subject)
        {
        }

        public static DrawingView Create(DrawingSheet sheet, Part part)
        {
            Argument.ObjectIsNotNull("sheet", sheet);
            Argument.ObjectIsNotNull("part", part);
            var node = DrawingSheet.Unwrap("sheet", sheet).Add(new SheetViewNode { Name = part.Name, Part = Part.Unwrap("part", part) });
            return (DrawingView)Wrap(node);
        }

        [Extension(typeof(SheetViewNode))]
        internal class Creator : WrapperCreator<IEvaluation, DocObject>
        {
            public override DocObject CreateWrapper(IEvaluation subject) { return new DrawingView((SheetViewNode)subject); }
        }
    }
}

namespace OblaLio
{
    public partial class PartNode
    {
        public override Occurrence CreateOccurrence(IList<ComponentNode> path) { return new PartOccurrence(this, path); }
    }

    public partial class ComponentNode
    {
        public override Occurrence CreateOccurrence(IList<ComponentNode> path) { return new ComponentOccurrence(this, path); }
    }

    public class PartOccurrence : Occurrence
    {
        public PartOccurrence(PartNode master, IList<ComponentNode> path) : base(master, path)
        {
        }
    }

    public class ComponentOccurrence : Occurrence
    {
        public ComponentOccurrence(ComponentNode master, IList<ComponentNode> path) : base(master, path)
        {
        }
    }
}
