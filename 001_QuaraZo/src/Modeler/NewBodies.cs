/*
 * Static registry of solid bodies: callers add them, and DeleteUnusedBodies later disposes each
 * live one that has no nominal body, then empties the list.
 */
using OblaLio.Modeler;
using System.Collections.Generic;

namespace OblaLio.Api.V242.Modeler
{

    internal static class NewBodies
    {
        #region Internal declarations

        static readonly List<ISolidBody> newBodies = new List<ISolidBody>();

        #endregion Internal declarations


        public static void Add(ISolidBody body)
        {
            newBodies.Add(body);
        }

        public static void AddRange(IEnumerable<ISolidBody> bodies)
        {
            newBodies.AddRange(bodies);
        }

        public static void DeleteUnusedBodies()
        {
            if (newBodies.Count == 0) return;
            foreach (var body in newBodies)
            {
                if (body is null) continue;
                if (body.IsDeleted) continue;
                // A body that has a nominal body is kept rather than disposed.
                if (NominalBodyHelper.GetNominalBody(body) != null) continue;
                body.Dispose();
            }
            // Skipped bodies are dropped from tracking too, so a later call will not revisit them.
            newBodies.Clear();
        }

    }
}
