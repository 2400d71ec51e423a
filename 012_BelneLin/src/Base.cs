/*
 * Holds one shared logger behind a static property; it starts as a LoggerEmpty, so writes are
 * dropped until it is replaced.
 */
using System.Net.NetworkInformation;
using System.Security.Principal;
using BelneLin.Common;
using BelneLin.Helpers;
using GALVETIX.Logger;

namespace BelneLin
{
    public static class Base
    {
        private static ILogger m_logger = new LoggerEmpty();

        public static ILogger Logger
        {
            get { return m_logger; }
            set { m_logger = value; }
        }
    }
}
