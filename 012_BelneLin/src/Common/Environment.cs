namespace BelneLin.Application
{
    /// <summary>
    /// Names of the running product and of where it runs.
    /// </summary>
    public static class Environment
    {
        public static string CompanyName => GALVETIX.Description.Config.CompanyName;
        public static string ProductName => GALVETIX.Description.Config.ProductName;
        public static string MachineName => System.Environment.MachineName;
        public static string UserName => System.Environment.UserName;
    }
}
