namespace GALVETIX.Controls
{
    /// <summary>
    /// Cancel is also the result when that button was not available.
    /// </summary>
    public enum NS_MessageBoxResult
    {
        OK,       // «OK» սեղմվեց
        Yes,      // «Yes» սեղմվեց
        No,       // «No» սեղմվեց
        Cancel    // «Cancel» սեղմվեց (կամ կոճակը անջատված էր)
    }
}
