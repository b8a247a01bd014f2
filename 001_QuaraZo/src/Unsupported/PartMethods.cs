/*
 * Exposes two part operations as static calls that forward to a helper created on first use and
 * then reused. Suppression unwraps the part and sets its configuration flag inside a write-access
 * task. The group test runs as a read-access evaluation: it finds the part's stored-selection
 * table and checks whether that table has any named selections, other than fillet selections, or
 * any named script parameters. Both helper methods reject a null part before any remote work
 * starts.
 */
using System.Collections.Generic;
using System.Linq;
using OblaLio.Collections;

namespace OblaLio.Api.V242.Unsupported
{
    /// <summary>
    /// part methods
    /// </summary>
    public class PartMethods
    {
        /// <summary>
        /// Filled by the Static getter below on its first access and returned on every later call.
        /// </summary>
        private static UnsupportedPartMethodsStatic factory;
        private static UnsupportedPartMethodsStatic Static
        {
            get
            {
                return factory ?? (factory = SingleCall.Create<UnsupportedPartMethodsStatic>());
            }
        }

        /// <summary>
        /// Suppress/Unsuppress the Active configuration of a Part.
        /// </summary>
        /// <param name="part"></param>
        /// <param name="suppress"></param>
        public static void SuppressActiveConfiguration(Part part, bool suppress)
        {
            Static.SuppressActiveConfiguration(part, suppress);
        }

        /// <summary>
        /// Test if a part has groups
        /// </summary>
        /// <param name="part"></param>
        /// <returns>true if the part has groups</returns>
        public static bool HasGroups(Part part)
        {
            return Static.HasGroups(part);
        }

    }

    internal class UnsupportedPartMethodsStatic : RemoteStatic
    {
         /// <summary>
        /// Suppress/Unsuppress the Active configuration of a Part.
        /// </summary>
        /// <param name="part"></param>
        /// <param name="suppress"></param>
        public void SuppressActiveConfiguration(Part part, bool suppress)
        {
            // Checked here so a null part fails in the caller, before the task is queued.
            Argument.ObjectIsNotNull("part", part);
            // Write access is requested because the task changes the part's configuration state.
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any,
                                              new Task(() => {
                                                                       ((IConfigurable)Part.Unwrap("part", part)).SuppressActiveConfiguration = suppress; 
                                                                   }));
        }

        /// <summary>
        /// Test if a part has groups
        /// </summary>
        /// <param name="part"></param>
        /// <returns>true if the part has groups</returns>
        public bool HasGroups(Part part)
        {
            Argument.ObjectIsNotNull("part", part);
            return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any,
                                              new GetValue<bool>(() => {
                                                                       IStoredSelectionTable table;
                                                                       // When TryGetSingleMember yields no table, the part
                                                                       // is treated as having no groups.
                                                                       if (!((IEvaluation) Part.Unwrap("part", part)).GetChildren<IStoredSelectionTable>().TryGetSingleMember(out table))
                                                                       {
                                                                           return false;
                                                                       }
                                                                       LazyList<IStoredSelection> items = new LazyList<IStoredSelection>();
                                                                       // Fillet selections are filtered out, so a table
                                                                       // holding two fillet selections and no script
                                                                       // parameters leaves the list empty and the answer is
                                                                       // false.
                                                                       items.AddRange(((IEvaluation) table).GetChildren<INamedSelection>().Filter((selection) => { return !(selection is INamedFilletSelection); }));
                                                                       items.AddRange(((IEvaluation) table).GetChildren<INamedScriptParameter>());
        
                                                                       // Any one remaining selection or script parameter
                                                                       // makes the result true.
                                                                       return !items.IsEmpty;
                                                                   }));
        }
    }
}
