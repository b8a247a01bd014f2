// Stand-in for the CAD application (OblaLio): the hexa blocking of a body and the Icem hexa mesher
// it is attached to. The blocking starts as one mapped block (8 corners, 12 edges, 6 faces); each
// command is kept, not interpreted. Meshing is the mesher's work: the stand-in makes no elements.
using System.Collections.Generic;

namespace OblaLio.BlockModeler
{
    /// <summary>A hexa blocking of a body.</summary>
    public class IHexaBlocking
    {
        public IcemHexaBlocking IcemHexaBlocking { get; } = new IcemHexaBlocking();

        public IcemHexaBlocking GetIcemHexaBlocking() { return IcemHexaBlocking; }

        public int GetNumMeshNodes() { return 0; }

        public int GetNumElements() { return 0; }

        /// <summary>The worst element quality; 0 when there are no elements.</summary>
        public double GetMinElementQuality() { return 0; }
    }

    /// <summary>The Icem hexa mesher's blocking.</summary>
    public class IcemHexaBlocking
    {
        readonly List<string> commands = new List<string>();

        /// <summary>The commands processed so far, in their order.</summary>
        public IList<string> Commands => commands.ToArray();

        /// <summary>Keeps a command; an empty one is refused with a non-zero return value and a message.</summary>
        public void ProcessHexaCommandWithMessage(string command, ref int returnValue, ref string errorMessage)
        {
            if (string.IsNullOrWhiteSpace(command))
            {
                returnValue = 1;
                errorMessage = "The command is empty.";
                return;
            }
            commands.Add(command);
            returnValue = 0;
        }

        public void CreateMeshEZ() { }

        public int GetNumSuperNodesEZ() { return 8; }

        public int GetNumSuperEdgesEZ() { return 12; }

        public int GetNumSuperFacesEZ() { return 6; }

        public int GetNumSuperBlocksEZ() { return 1; }

        public int GetNumSBlocksEZ() { return 0; }

        public int GetNumUBlocksEZ() { return 0; }
    }
}
