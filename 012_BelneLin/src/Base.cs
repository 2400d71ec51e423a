using System.Net.NetworkInformation;
using System.Security.Principal;
using ICSharpCode.SharpZipLib.Zip;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.Logger;

namespace BelneLin
{
    public static class Base
    {
        /// <summary>
        /// Logging is a silent no-op until a real logger is assigned here. Assigning null makes
        /// later calls through Logger throw.
        /// </summary>
        private static ILogger m_logger = new LoggerEmpty();

        public static ILogger Logger
        {
            get { return m_logger; }
            set { m_logger = value; }
        }
    }
}
