/*
 * Answers a keep-alive poll from the browser by making sure the session has a live server
 * connection. If a connected manager is found for the session, it replies with plain-text success
 * at once. Otherwise it tests the credentials kept in the session against the server from the app
 * settings, disposes any stale manager, and has Settings.GetOrCreateServerManager build a new one.
 * Status 900 means the session holds no stored credentials, and 901 means the server did not
 * answer.
 */
using System;
using System.Web;
using System.Web.Security;
using CylaVan.Objects.Commands.Users;

namespace CylaVan.WebConsole
{
  public class Ping : IHttpHandler, System.Web.SessionState.IRequiresSessionState
  {
    public void ProcessRequest(HttpContext context)
    {
      IndividualServerManager manager;
      // GetServerManager leaves manager null when it returns false, so the null check below
      // separates having no manager from having a manager that lost its link.
      if (!Settings.GetServerManager(out manager) || !manager.IsConnected)
      {
        var user = System.Web.HttpContext.Current.Session["user"]?.ToString();
        var pwd = System.Web.HttpContext.Current.Session["pwd"]?.ToString();

        if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd))
        {
          context.Response.StatusCode = 900;
          return;
        }

        if (manager != null)
        {
          manager.LastCallback = GALVETIX.Time.DateTimeEx.Now;

          string description = null;
          LogonTestResponse.ErrorCodes errorCode = default(LogonTestResponse.ErrorCodes);
          var connectionParams = new BelneLin.Network.NetworkConnectionParam(System.Configuration.ConfigurationManager.AppSettings["ip"], Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["port"]));
          var userInfo = new Objects.Users.UserInfo(BelneLin.Network.AuthMethods.PasswordSimple, user, pwd);
          if (!manager.Client.TestConnection(connectionParams, userInfo, Objects.Users.ClientConnectionType.Control, out description, out errorCode))
          {
            // These three codes dispose the manager and sign the user out, returning no body and
            // no custom status, unlike other test failures, which get 901.
            if (errorCode == LogonTestResponse.ErrorCodes.AlreadyConnected
                || errorCode == LogonTestResponse.ErrorCodes.DifferentProtocolVersion
                || errorCode == LogonTestResponse.ErrorCodes.InvalidPassword)
            {
              manager.Dispose();
              FormsAuthentication.SignOut();
              return;
            }
            serverNotResponseError(context);
            return;
          }

          // The test passed, so the old manager is dropped and a fresh one is built below from the
          // same session credentials.
          manager.Dispose();
        }

        manager = Settings.GetOrCreateServerManager(context.Response);
        if (manager != null)
        {
          connectionRestoredSuccess(context);
          return;
        }

        serverNotResponseError(context);
        return;
      }

      connectionRestoredSuccess(context);
    }

    private static void connectionRestoredSuccess(HttpContext context)
    {
      context.Response.ContentType = "text/plain";
      context.Response.Write("Connection restored");
    }

    private static void serverNotResponseError(HttpContext context)
    {
      context.Response.StatusCode = 901;
      context.Response.ContentType = "text/plain";
      context.Response.Write("RalreNex server does not respond");
    }

    /// <summary>
    /// False makes ASP.NET create a new handler instance for each request.
    /// </summary>
    public bool IsReusable
    {
      get { return false; }
    }
  }
}
