using System;

namespace AdManagement
{
    /// <summary>
    /// Passed to an AdWebRequestHandler when an ad's web request ends.
    /// </summary>
    public class AdWebEventArgs : EventArgs
    {
    }
}
