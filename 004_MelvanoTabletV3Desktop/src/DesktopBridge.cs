/*
 * Gives the host one static entry point that runs the BackgroundProcess library's link test.
 */
using BackgroundProcess;
using System.Diagnostics;

namespace Melvano.TabletV3.Desktop;

public class DesktopBridge
{
    #region MSIL which links us to Background Process

    /// <summary>
    /// Links this assembly to the Background Process library by running its link test.
    /// </summary>
    public static void Link()
    {
        // Nothing here catches exceptions, so any failure from the link test reaches the host's
        // caller.
        Linker.TestLink();
    }

    #endregion MSIL which links us to Background Process

}
