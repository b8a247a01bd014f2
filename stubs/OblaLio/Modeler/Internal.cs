// Stand-in for the CAD application (OblaLio): the parts of its internal model that the API's modeler
// classes reach (design objects' interfaces, inspection results and options, locks,
// configurations, stored selections, id paths of objects).
using System;
using System.Collections.Generic;
using System.Linq;
using OblaLio.Modeler;

namespace OblaLio
{
    public partial interface INominalBody : IEvaluation
    {
    }

    public interface INominalFace : IEvaluation
    {
    }

    public interface INominalEdge : IEvaluation
    {
    }

    /// <summary>A design face: a face of a design body.</summary>
    public interface IDesignFace : INominalFace
    {
        IFace ModelerFace { get; }
    }

    public enum ModificationLockType
    {
        None,
        Weak
    }

    public interface IHasModificationLock
    {
        ModificationLockType ModificationLock { get; set; }
    }

    public static class NominalBodyHelper
    {
        /// <summary>The design body whose shape the body is, if any.</summary>
        public static DesignBodyNode GetNominalBody(ISolidBody body) { return (body as ModelerBody)?.Nominal; }
    }

    public static class NominalBody
    {
        public static DesignBodyNode GetNominalBody(ISolidBody body) { return NominalBodyHelper.GetNominalBody(body); }
    }

    /// <summary>Follows the changes of a target body and its tool bodies.</summary>
    public class BodyTracker : ITracker
    {
        public BodyTracker(INominalBody target, ICollection<INominalBody> tools, ITracker parent = null)
        {
        }
    }

    public enum CheckMessageType
    {
        Warning,
        Error
    }

    public enum CheckMessageID
    {
        InvalidGeometry,
        SelfIntersection,
        SliverEdge,
        SliverFace,
        G1Discontinuity
    }

    /// <summary>An issue found by the modeler's inspection.</summary>
    public class CheckMessage
    {
        public CheckMessage(ICollection<ITopology> entities, CheckMessageType type, CheckMessageID id, string message)
        {
            ModelerEntities = entities;
            MessageType = type;
            MessageID = id;
            ModelerMessage = message;
        }

        public ICollection<ITopology> ModelerEntities { get; }

        public CheckMessageType MessageType { get; }

        public CheckMessageID MessageID { get; }

        public string ModelerMessage { get; }

        public double ScalarValue { get; set; }
    }

    public class InspectResult
    {
        readonly List<CheckMessage> issues = new List<CheckMessage>();

        public ICollection<CheckMessage> Issues => issues.ToArray();

        public void AddIssue(CheckMessage message) { issues.Add(message); }
    }

    public enum ModelerCheckLevel
    {
        Minimum,
        Medium,
        Aggressive
    }

    public class InspectOptions
    {
        public bool CheckSelfIntersections { get; set; }
        public bool FindG1Discontinuities { get; set; }
        public bool CheckGeometry { get; set; } = true;
        public double SliverEdgeTolerance { get; set; } = 1e-5;
        public double SliverFaceTolerance { get; set; } = 1e-5;
        public int MaxNumberOfIssues { get; set; } = -1;

        /// <summary>Each level checks more than the one before and finds larger slivers.</summary>
        public static InspectOptions MakeOptions(ModelerCheckLevel level)
        {
            return new InspectOptions
            {
                CheckSelfIntersections = level >= ModelerCheckLevel.Medium,
                FindG1Discontinuities = level == ModelerCheckLevel.Aggressive,
                SliverEdgeTolerance = level == ModelerCheckLevel.Aggressive ? 1e-4 : 1e-5,
                SliverFaceTolerance = level == ModelerCheckLevel.Aggressive ? 1e-4 : 1e-5,
                MaxNumberOfIssues = level == ModelerCheckLevel.Minimum ? 100 : -1
            };
        }
    }

    /// <summary>An object whose active configuration can be suppressed.</summary>
    public interface IConfigurable
    {
        bool SuppressActiveConfiguration { get; set; }
    }

    public partial class PartNode : IConfigurable
    {
        public bool SuppressActiveConfiguration { get; set; }
    }

    public interface IStoredSelectionTable
    {
    }

    public interface IStoredSelection
    {
    }

    public interface INamedSelection : IStoredSelection
    {
    }

    public interface INamedFilletSelection : INamedSelection
    {
    }

    public interface INamedScriptParameter : IStoredSelection
    {
    }

    /// <summary>The table of a part's groups.</summary>
    public class SelectionTableNode : DocNode, IStoredSelectionTable
    {
    }

    /// <summary>A group: a named selection.</summary>
    public class NamedSelectionNode : DocNode, INamedSelection
    {
    }

    public abstract partial class DocNode
    {
        static int lastId;

        /// <summary>The node's identifier, unique in the session.</summary>
        public int Id { get; } = System.Threading.Interlocked.Increment(ref lastId);
    }

    /// <summary>Paths of identifiers: the components an object is reached through, then the object.</summary>
    public static class NominalPathHelper
    {
        public static string ToIdPath(IEvaluation subject)
        {
            var nodes = subject is Occurrence occurrence ? occurrence.Path.Concat(new[] { occurrence.Master }) : new[] { (DocNode)subject };
            return string.Join("/", nodes.Select(n => n.Id));
        }

        public static IEvaluation FromIdPath(DocContext context, string path, bool mustExist)
        {
            var document = context.Document;
            var all = document.Parts.Concat(document.GetReferencedDocuments(true).SelectMany(d => d.Parts)).SelectMany(Descendants).ToList();
            var nodes = path.Split('/').Select(id => all.FirstOrDefault(n => n.Id.ToString() == id)).ToList();
            if (nodes.Contains(null))
            {
                if (mustExist) throw new ArgumentException("No object has the path " + path + ".", nameof(path));
                return null;
            }
            var master = nodes[nodes.Count - 1];
            return nodes.Count == 1 ? (IEvaluation)master : master.CreateOccurrence(nodes.Take(nodes.Count - 1).Cast<ComponentNode>().ToList());
        }

        static IEnumerable<DocNode> Descendants(DocNode node) { return new[] { node }.Concat(node.Children.SelectMany(Descendants)); }
    }
}
