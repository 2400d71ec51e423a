namespace CylaVan.ClientAPI.UpgradeClient
{
    public enum ConsoleApplicationType
    {
        /// <summary>
        /// Explicit values matter if these are stored or sent as numbers.
        /// </summary>
        RalreNexDispatch = 0, 
        /// <summary>Older name of the console application (UpgradeManager).</summary>
        RalreNex = RalreNexDispatch,
        RalreNexOne = 1
    }

    public enum IdentityType
    {
        /// <summary>
        /// Numeric values are fixed; do not reorder.
        /// </summary>
        RalreNex = 0,
        /// <summary>Older name: a login checked against the server's own users (UserLoginType).</summary>
        SQLOnly = RalreNex,
        Windows = 1,
        Azure = 2
    }
}
