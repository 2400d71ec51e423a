using CylaVan.WebConsole.Exceptions;
using System;
using System.IO;
using System.Linq;

namespace CylaVan.WebConsole
{
    public partial class DownloadPage : System.Web.UI.Page
    {
        /// <summary>
        /// Requires a connected session and the save-audio permission; either failure throws
        /// instead of returning an empty response.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            IndividualServerManager m_manager;



            if (!Settings.GetServerManager(out m_manager))
                throw new ClientNotFoundException();

            if (!m_manager.Client.User.TestPermission(Objects.Users.Permission.AllowSaveAudio))
                throw new Exception("No available rights");

            string filename = Request["filename"];
            string type = Request["type"];

            if (!string.IsNullOrWhiteSpace(filename) && !string.IsNullOrWhiteSpace(type) && type == "Audio")
            {
                // Path.GetFileName drops any directory part, so only files directly inside ~/Audio
                // can be served.
                var path = Path.Combine(Server.MapPath("~/Audio"), Path.GetFileName(filename));
                if (File.Exists(path))
                {
                    Response.ContentType = "application/octet-stream";
                    // The attachment name is the text after the last backslash of the request
                    // value, e.g. "rec\a.wav" gives "a.wav".
                    Response.AddHeader("Content-Disposition", $"attachment; filename={filename.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries).Last()}");
                    Response.WriteFile(path);
                    Response.End();
                }
            }
        }
    }
}
