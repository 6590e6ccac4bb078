using System;
using System.Configuration;

namespace ConHist
{
    /// <summary>
    /// Settings shared by every form: the connection string named ConHist in App.config and the
    /// user logged in to the machine, whom the procedures record as the author of each change.
    /// </summary>
    internal sealed class GlobalSettings
    {
        private static readonly GlobalSettings instance = new GlobalSettings();

        private GlobalSettings()
        {
            ConnectionString = ConfigurationManager.ConnectionStrings["ConHist"].ConnectionString;
            UserId = Environment.UserName;
        }

        internal static GlobalSettings Instance
        {
            get { return instance; }
        }

        internal string ConnectionString { get; private set; }

        internal string UserId { get; private set; }
    }
}
