// Stand-in for the CAD application (OblaLio): what a part offers the add-ins beyond its structure:
// its type, its custom properties and its exports (written by the Exporter).
using System;
using System.Collections.Generic;
using System.Linq;

namespace OblaLio.Api.V242
{
    public enum PartExportFormat
    {
        STEP,
        Iges
    }

    public partial interface IPart
    {
        PartType Type { get; }
    }

    public partial class Part
    {
        public IDictionary<string, CustomPartProperty> CustomProperties =>
            Node.CustomProperties.Keys.ToDictionary(name => name, name => new CustomPartProperty(Node, name));

        /// <summary>Writes the part to a file in the given format.</summary>
        public void Export(PartExportFormat format, string path) { Exporter.Write(Node, format.ToString(), path); }

        /// <summary>Writes the part to a file in the given format (options of the real formats are not used).</summary>
        public void Export(PartExportFormat format, string path, bool exportHidden, ExportOptions options) { Export(format, path); }
    }

    public partial class PartGeneral
    {
        public PartType Type => Master.Type;
    }

    /// <summary>A named value stored with a part.</summary>
    public class CustomPartProperty
    {
        readonly PartNode part;

        internal CustomPartProperty(PartNode part, string name)
        {
            this.part = part;
            Name = name;
        }

        public string Name { get; }

        public string Value => part.CustomProperties[Name];

        public static CustomPartProperty Create(Part part, string name, string value)
        {
            Argument.ObjectIsNotNull("part", part);
            Argument.StringIsNotNullOrEmpty("name", name);
            var node = Part.Unwrap("part", part);
            node.CustomProperties[name] = value;
            return new CustomPartProperty(node, name);
        }

        public void Delete() { part.CustomProperties.Remove(Name); }
    }

    public enum StlFileGranularity
    {
        OnePerPart,
        OnePerBody
    }

    public enum StlExportFormat
    {
        Ascii,
        Binary
    }

    /// <summary>The options of STL exports.</summary>
    public class StlExportOptions
    {
        public StlFileGranularity FileGranularity { get; set; }

        public StlExportFormat Format { get; set; }
    }

    public partial class ExportOptions
    {
        public StlExportOptions Stl { get; } = new StlExportOptions();
    }
}
