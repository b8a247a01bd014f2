/*
 * Lets callers query and change incubator options by name. Each static method forwards to one
 * lazily created UnsupportedIncubatorOptionsStatic, which calls global::OblaLio.IncubatorOptions.
 * IsEnabled and HasOption use that type's static checks, while SetOption writes through its
 * Default instance.
 */
namespace OblaLio.Api.V242.Unsupported
{
    public class IncubatorOptions
    {
        static UnsupportedIncubatorOptionsStatic factory;

        static UnsupportedIncubatorOptionsStatic Static
        {
            // Created on first access and reused for all later calls.
            get { return factory ?? (factory = SingleCall.Create<UnsupportedIncubatorOptionsStatic>()); }
        }

        #region Static API
        public static bool IsEnabled(string name)
        {
            return Static.IsEnabled(name);
        }

        public static void SetOption(string name, bool value)
        {
            Static.SetOption(name, value);
        }

        public static bool HasOption(string name)
        {
            return Static.HasOption(name);
        }
        #endregion
    }

    internal class UnsupportedIncubatorOptionsStatic : RemoteStatic
    {
        public bool IsEnabled(string name)
        {
            return global::OblaLio.IncubatorOptions.Checked(name);
        }

        public void SetOption(string name, bool value)
        {
            global::OblaLio.IncubatorOptions.Default.SetOption(name, value);
        }

        public bool HasOption(string name)
        {
            return global::OblaLio.IncubatorOptions.HasOption(name);
        }
    }
}
