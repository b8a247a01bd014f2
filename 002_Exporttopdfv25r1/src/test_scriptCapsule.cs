#region Using directives

using OblaLio.Api.V242.Extensibility;
using OblaLio.Api.V242.Geometry;
using OblaLio.Api.V242.Examples.Properties;
using OblaLio.Api.V242.Modeler;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Unsupported;
using System.Drawing;
 
#endregion

namespace OblaLio.Api.V242.Examples
{
    /// <summary>
    /// Command gated by a license or trial check that runs a single script command on the root
    /// part.
    /// </summary>
    internal class test_scriptCapsule : CommandCapsule
    {
        // This is the unique identifier of the command.  The ribbon and the add-ins page refer to this identifier

        public const string CommandName = "Export_v25r1.test_script";

        #region Constructor

        public test_scriptCapsule()
            : base(CommandName,
                    Resources.test_scriptText,
                    Resources.export_stp,
                    Resources.test_scriptHint)
        {
        }

        #endregion

        #region Event Implementation


        protected override void OnInitialize(Command command)
        { //initialize the command as disabled
            command.IsEnabled = false;

        }
        protected override void OnUpdate(Command command)
        //enable only if there is a license
        {
            // Disabled first, so a LexActivatorException, which the empty catch below swallows,
            // leaves it disabled.
            command.IsEnabled = false;
            try {

                    // Specify library version and version GUID for offline activation
		            Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");

		            // Set your LexActivator Product FULL Version GUID
	                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                    // Both checks run after the product data and ID are set, so they check against
                    // that product.
                    int gnLicense = Cryptlex.LexActivator.IsLicenseGenuine();//check for offline license
                    int gnTrial = Cryptlex.LexActivator.IsTrialGenuine();
                    if (gnLicense == Cryptlex.LexActivator.LA_OK || gnTrial == Cryptlex.LexActivator.LA_OK)
                    {
                        command.IsEnabled = true;//if client is activated and on a valid license then the command is activated
                    }
                    else //case for if license is deactivated
                    {
                        command.IsEnabled = false;

                    }

                } catch (Cryptlex.LexActivatorException) {
                }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {

            Window window = Window.ActiveWindow;
            if (window == null) return; // no document open
            window.InteractionMode = InteractionMode.Solid;
            // Reuses the script environment if one exists rather than creating a new one each
            // time.
            ScriptEnvironment env = ScriptEnvironment.GetOrCreate(false);

            // Indexes Bodies[0] and Faces[0], so it needs a root part with at least one body that
            // has a face.
            bool result = env.RunCommand("Selection.Create(GetRootPart().Bodies[0].Faces[0]).GetTangentChain()");

        }
        #endregion
    }
}
