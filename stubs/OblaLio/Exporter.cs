// Stand-in for the CAD application (OblaLio): its file exports. It is not a renderer: an export
// writes one file at the given path (adding the format's extension when it has none), in a plain
// text form of what is exported. DXF holds the scene's curves as LINE and CIRCLE entities; PDF,
// STEP, IGES and STL hold the sheet's or part's name and its bodies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OblaLio.Modeler;

namespace OblaLio
{
    /// <summary>A curve that a DXF export writes as one entity.</summary>
    public interface IDxfEntity
    {
        /// <summary>The entity's group codes and values, one per line.</summary>
        IEnumerable<string> DxfEntity { get; }
    }

    public static partial class Exporter
    {
        /// <summary>Writes the scene in the format named by an export format member (Dxf, Pdf, Step, ...).</summary>
        public static string Write(DocNode scene, string format, string path)
        {
            if (string.IsNullOrEmpty(path)) throw new ArgumentException("The path must not be empty.", nameof(path));
            string extension = ExtensionOf(format);
            if (!Path.HasExtension(path)) path += extension;
            var lines = extension == ".dxf" ? Dxf(scene) : Describe(scene, format);
            File.WriteAllLines(path, lines);
            return path;
        }

        static string ExtensionOf(string format)
        {
            switch (format.ToLowerInvariant())
            {
                case "step": return ".stp";
                case "iges": return ".igs";
                case "displayview": return ".png";
                default: return "." + format.ToLowerInvariant();
            }
        }

        /// <summary>The nodes shown by a scene: a part with its components' parts, or a sheet's views' parts.</summary>
        static IEnumerable<DocNode> Shown(DocNode node)
        {
            yield return node;
            var inner = node is ComponentNode component ? new DocNode[] { component.Template }
                : node is SheetViewNode view ? new DocNode[] { view.Part }
                : node.Children.ToArray();
            foreach (var child in inner.Where(c => c != null))
                foreach (var item in Shown(child))
                    yield return item;
        }

        static IEnumerable<string> Describe(DocNode scene, string format)
        {
            yield return format.ToUpperInvariant();
            yield return "NAME " + scene.Name;
            foreach (var body in Shown(scene).Where(n => n is INominalBody))
                yield return "BODY " + body.Name;
        }

        static IEnumerable<string> Dxf(DocNode scene)
        {
            yield return "0";
            yield return "SECTION";
            yield return "2";
            yield return "ENTITIES";
            foreach (var curve in Shown(scene).OfType<IDxfEntity>())
                foreach (var line in curve.DxfEntity)
                    yield return line;
            yield return "0";
            yield return "ENDSEC";
            yield return "0";
            yield return "EOF";
        }
    }
}

namespace OblaLio
{
    /// <summary>A design body of a document (its master).</summary>
    public partial interface INominalBody
    {
    }
}
