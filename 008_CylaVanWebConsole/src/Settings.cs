/*
 * Central static access point for app-settings values, geocoding service lists, logging, image
 * storage and the server connections used by web requests. Server managers live in the shared
 * Clients list. A request is matched to its manager by ASP.NET session ID or, failing that, by the
 * clientGuid cookie written on connect. connectEx runs the blocking connect on a worker thread and
 * returns once it connects, fails or is asked for a one-time code. It then stores the credentials
 * in the session so that GetOrCreateServerManager can reconnect later without the user.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.Security;
using GALVETIX.Logger;
using CylaVan.ClientAPI;
using CylaVan.ClientAPI.UpgradeClient;
using CylaVan.Objects;
using CylaVan.Objects.Users;
using CylaVan.Vault;
using CylaVan.Vault.Images;
using BelneLin;
using BelneLin.Common;
using BelneLin.Geocoding;
using BelneLin.Logic.Utils;
using BelneLin.Network;

namespace CylaVan.WebConsole {
	public abstract class Settings {
		/// <summary>
		/// Built on first use from the invariant culture's LCID, with "." set as the decimal
		/// separator, then reused.
		/// </summary>
		private static CultureInfo m_invariantCulture;

		public static CultureInfo InvariantCulture {
			get {

				if ( m_invariantCulture == null ) {
					m_invariantCulture = new CultureInfo( System.Globalization.CultureInfo.InvariantCulture.LCID );
					m_invariantCulture.NumberFormat.NumberDecimalSeparator = ".";
				}
				return m_invariantCulture;
			}
		}

		public static string CustomDateTimeFormat {
			get {
				var result = ConfigurationManager.AppSettings["dateTimeFormat"];
				// A missing or empty key yields an empty string rather than null.
				return string.IsNullOrEmpty( result ) ? string.Empty : result;
			}
		}

		public static string GoogleClientID {
			get {
				var result = ConfigurationManager.AppSettings["GoogleClientId"];
				return string.IsNullOrWhiteSpace( result ) ? string.Empty : result;
			}
		}

		public static string GoogleSignature {
			get {
				var result = ConfigurationManager.AppSettings["GoogleSignature"];
				return string.IsNullOrWhiteSpace( result ) ? string.Empty : result;
			}
		}

		/// <summary>
		/// Falls back to 120 when the key is missing, blank or not an integer; "300" gives 300,
		/// "abc" gives 120.
		/// </summary>
		public static int AutokickTimeout {
			get {
				var userTimeout = ConfigurationManager.AppSettings["AutokickTimeout"];
				if ( string.IsNullOrWhiteSpace( userTimeout ) ) {
					return 120;
				}

				int timeout;
				return int.TryParse( userTimeout, out timeout ) ? timeout : 120;
			}
		}

		#region geocoding

		/// <summary>
		/// Missing or unparsable values default to true here and for Google, but to false for the
		/// custom server.
		/// </summary>
		static bool UseNominatimGeocoding {
			get {
				bool value;
				return bool.TryParse( ConfigurationManager.AppSettings["UseOpenStreetMapToResolveNames"], out value ) ? value : true;
			}
		}

		static string UrlGetStreetNameNominatim {
			get {
				var urlGetStreetNameNominatim = ConfigurationManager.AppSettings["UrlGetStreetNameNominatim"];
				// The built-in template is used only when the key is missing or whitespace; any
				// other value is returned unchanged.
				return string.IsNullOrWhiteSpace( urlGetStreetNameNominatim )
						? @"http://nominatim.openstreetmap.org/reverse?format=xml&lat={lat}&lon={lon}&zoom=18&addressdetails=1"
						: urlGetStreetNameNominatim;
			}
		}

		static string UrlGetCoordinatesNominatim {
			get {
				var urlGetCoordinatesNominatim = ConfigurationManager.AppSettings["UrlGetCoordinatesNominatim"];
				return string.IsNullOrWhiteSpace( urlGetCoordinatesNominatim )
						? @"http://nominatim.openstreetmap.org/search?q={address}&format=xml"
						: urlGetCoordinatesNominatim;
			}
		}

		static bool UseGoogleGeocoding {
			get {
				bool value;
				return bool.TryParse( ConfigurationManager.AppSettings["UseGoogleToResolveNames"], out value ) ? value : true;
			}
		}

		static string UrlGetStreetNameGoogle {
			get {
				var urlGetStreetNameGoogle = ConfigurationManager.AppSettings["UrlGetStreetNameGoogle"];
				return string.IsNullOrWhiteSpace( urlGetStreetNameGoogle ) ? @"https://maps.googleapis.com/maps/api/geocode/xml?latlng={lat},{lon}&sensor=true" : urlGetStreetNameGoogle;
			}
		}

		static string UrlGetCoordinatesGoogle {
			get {
				var urlGetCoordinatesGoogle = ConfigurationManager.AppSettings["UrlGetCoordinatesGoogle"];
				return string.IsNullOrWhiteSpace( urlGetCoordinatesGoogle ) ? @"https://maps.googleapis.com/maps/api/geocode/xml?address={address}&sensor=true" : urlGetCoordinatesGoogle;
			}
		}

		static bool UseCustomGeocoding {
			get {
				bool value;
				return bool.TryParse( ConfigurationManager.AppSettings["UseCustomServerToResolveNames"], out value ) ? value : false;
			}
		}

		static string UrlGetStreetNameCustom {
			get {
				var value = ConfigurationManager.AppSettings["UrlGetStreetNameCustom"];
				return string.IsNullOrWhiteSpace( value ) ? string.Empty : value;
			}
		}

		static string UrlGetCoordinatesCustom {
			get {
				var value = ConfigurationManager.AppSettings["UrlGetCoordinatesCustom"];
				return string.IsNullOrWhiteSpace( value ) ? string.Empty : value;
			}
		}

		/// <summary>
		/// Builds a new list on every read, in the fixed order custom, Google, Nominatim, adding
		/// each only when its flag is on. With no keys set, this gives Google then Nominatim. The
		/// custom entry gets empty URLs when its keys are blank.
		/// </summary>
		public static List<GeocodingParam> GeoGeocodingUrlParams {
			get {
				var result = new List<GeocodingParam>( 3 );
				if ( UseCustomGeocoding ) {
					var customServerParam = new GeocodingParam {
						UrlGetCoordinates = UrlGetCoordinatesCustom,
						UrlGetStreetName = UrlGetStreetNameCustom,
						GeoParser = GeoParser.Xml
					};
					result.Add( customServerParam );
				}
				if ( UseGoogleGeocoding ) {
					var googleParam = GeocodingParam.GetStaticGoogle();
					// The URL getters never return empty because they fall back to built-in
					// templates, so the configured or built-in URL always replaces the one from
					// GetStaticGoogle; the same holds for Nominatim below.
					googleParam.UrlGetCoordinates = string.IsNullOrEmpty( UrlGetCoordinatesGoogle ) ? googleParam.UrlGetCoordinates : UrlGetCoordinatesGoogle;
					googleParam.UrlGetStreetName = string.IsNullOrEmpty( UrlGetStreetNameGoogle ) ? googleParam.UrlGetStreetName : UrlGetStreetNameGoogle;
					result.Add( googleParam );
				}
				if ( UseNominatimGeocoding ) {
					var nominatimParam = GeocodingParam.GetStaticNominatim();
					nominatimParam.UrlGetCoordinates = string.IsNullOrEmpty( UrlGetCoordinatesNominatim ) ? nominatimParam.UrlGetCoordinates : UrlGetCoordinatesNominatim;
					nominatimParam.UrlGetStreetName = string.IsNullOrEmpty( UrlGetStreetNameNominatim ) ? nominatimParam.UrlGetStreetName : UrlGetStreetNameNominatim;
					result.Add( nominatimParam );
				}

				return result;
			}
		}
		#endregion

		#region Vault.ImageContainer

		public static ImageContainer Images {
			get {
				return Vault.Settings.Images;
			}
		}

		#endregion

		#region Clients

		/// <summary>
		/// Shared list owned by IndividualServerManager; the lookups below walk it in order and
		/// take the first match.
		/// </summary>
		public static SyncList<IndividualServerManager> Clients {
			get {
				return IndividualServerManager.Clients;
			}
		}

		public static void Logout()
		{
			Logout(null);
		}

		/// <summary>
		/// Disposes the manager before clearing and abandoning its session. Forms sign-out runs
		/// only inside a request, so calling this with null just signs the current user out.
		/// </summary>
		public static void Logout( IndividualServerManager manager ) {
			if ( manager != null )
			{
				manager.Dispose();
				manager.Session?.Clear();
				manager.Session?.Abandon();
			}

			if ( HttpContext.Current != null ) {
				FormsAuthentication.SignOut();
			}
		}

		public static bool GetServerManager( out IndividualServerManager manager ) {
			return GetServerManager( HttpContext.Current, out manager );
		}

		public static bool GetServerManager( HttpContext context, out IndividualServerManager manager ) {
			manager = null;

			// Outside a request there is nothing to match, so the search stops with manager null.
			if ( HttpContext.Current == null ) {
				return false;
			}

			if ( HttpContext.Current.Session != null ) {
				// First pass: looks for a manager whose stored session has the same SessionID as
				// this request; entries with no Client are skipped.
				foreach ( var ism in Clients ) {
					if ( ism?.Client == null ) {
						continue;
					}

					if ( ism.Session?.SessionID == context.Session.SessionID ) {
						manager = ism;
						return true;
					}
				}
			}

			// Second pass: the clientGuid cookie set in connectEx identifies the manager.
			// Guid.Parse throws FormatException if the cookie value is not a GUID.
			var cookie = HttpContext.Current.Request?.Cookies["clientGuid"];
			if ( cookie == null ) {
				return false;
			}
			return GetServerManagerByClientGuid( Guid.Parse( cookie.Value ), out manager );
		}

		public static bool GetServerManagerByClientGuid( Guid clientGuid, out IndividualServerManager manager ) {
			manager = null;

			foreach ( var serverManager in Clients ) {
				if ( ( serverManager?.Client != null ) && ( serverManager.Client.ClientGuid == clientGuid ) ) {
					manager = serverManager;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the existing manager for this request when one is found. Otherwise it reconnects
		/// silently with the user, password and time difference kept in the session. Returns null
		/// when there is no session or no stored credentials, or when the connect throws; the
		/// exception is logged.
		/// </summary>
		public static IndividualServerManager GetOrCreateServerManager( HttpResponse response = null ) {
			IndividualServerManager result;
			if ( GetServerManager( out result ) ) {
				return result;
			}

			if ( HttpContext.Current?.Session == null ) {
				return null;
			}

			var user = HttpContext.Current.Session["user"]?.ToString();
			var pwd = HttpContext.Current.Session["pwd"]?.ToString();

			if ( string.IsNullOrEmpty( user ) || string.IsNullOrEmpty( pwd ) ) {
				return null;
			}

			// timeDiff defaults to zero when the session never stored one.
			var timeDiff = (TimeSpan)( HttpContext.Current.Session["timeDiff"] ?? TimeSpan.Zero );

			response = response ?? HttpContext.Current.Response;
			try {
				result = connectEx( user, pwd, true, timeDiff, timeout: 120, response: response );
			} catch ( Exception ex ) {
				Logger.WriteLog( ex );
			}

			return result;
		}

		/// <summary>
		/// Differs from Connect only by connecting silently, which adds the WebClient init flag.
		/// </summary>
		public static IndividualServerManager ConnectAsService( string login, string password, TimeSpan diffTime = default(TimeSpan), int timeout = 120, HttpResponse response = null ) {
			return connectEx( login, password, silent: true, diffTime: diffTime, timeout: timeout, response: response );
		}

		public static IndividualServerManager Connect( string login, string password, TimeSpan diffTime = default(TimeSpan), int timeout = 120, HttpResponse response = null ) {
			return connectEx( login, password, silent: false, diffTime: diffTime, timeout: timeout, response: response );
		}

		private static IndividualServerManager connectEx( string login, string password, bool silent, TimeSpan diffTime = default(TimeSpan), int timeout = 120, HttpResponse response = null ) {
			var client = new Client( new ClientManager() );
			var userInfo = new UserInfo( AuthMethods.PasswordSimple, login, password );
			// Uses the first address that DNS lists for this machine's own name as the user's web
			// IP; if there is none, WebIpAddress is left unset.
			var ip = Dns.GetHostEntry( Dns.GetHostName() ).AddressList.FirstOrDefault();
			if ( ip != null ) {
				userInfo.WebIpAddress = ip;
			}
			var initFlags = ClientInitFlags.AllowCustomLanguage | ( ClientInitFlags.AllowConfig | ClientInitFlags.AllowLocationFormat );

			if ( silent ) {
				initFlags |= ClientInitFlags.WebClient;
			}

			// The list gets a default entry marked Used, then an entry for the host and port taken
			// from the ip and port app settings.
			var connection = new ConnectionParameters();
			connection.ServersList.Add( new ServerParameters {
				Used = true
			} );

			connection.ServerHost = ConfigurationManager.AppSettings["ip"];
			connection.ServerPort = Convert.ToInt32( ConfigurationManager.AppSettings["port"] );
			connection.Login = login;
			connection.Password = password;
			connection.ServersList.Add( new ServerParameters( connection.ServerHost, connection.ServerPort ) );

			bool modeCodeRequest = false;
			bool modeConnected = false;
			bool modeError = false;
			string errorText = string.Empty;

			IndividualServerManager manager = null;

			// A one-time-code request is accepted and sets the flag that ends the wait loop. The
			// caller then gets a manager that waits for the code instead of blocking until Connect
			// finishes.
			AuthRequestEventHandler authRequestEventHandler = (sender, args)=>
			{
				if (args.AuthMethod == AuthMethods.OneTimeCode)
				{
					args.Accepted = true;
					modeCodeRequest = true;
				}
			};
			client.AuthRequest += authRequestEventHandler;
			try
			{
				// Connect blocks, so it runs on a worker thread, and the loop below polls every 10
				// ms until one of the three flags is set. When Connect ends, by success or
				// exception, it also clears modeCodeRequest.
				ThreadManager.QueueUserWorkItem("Connect", () =>
				{
					try
					{
						client.Connect(connection, initFlags, ClientConnectionType.Control);
						modeConnected = true;
					}
					catch (Exception e)
					{
						errorText = e.Message;
						modeError = true;
					}
					modeCodeRequest = false;
					// manager is the captured local assigned further down. If Connect finishes
					// after a code request has already returned the manager, this clears the
					// manager's waiting and connecting flags. If Connect finishes first, manager
					// is still null here, and the flags are set from the mode values at the end.
					if (manager != null)
					{
						manager.IsCodeWaiting = false;
						manager.IsConnecting = false;
					}
				});
				while (!modeConnected && !modeError && !modeCodeRequest)
				{
					ThreadManager.Sleep(10);
				}
			}
			finally
			{
				// ReSharper disable DelegateSubtraction
				client.AuthRequest -= authRequestEventHandler;
				// ReSharper restore DelegateSubtraction
			}

			// The worker's exception is rethrown as a new Exception carrying only its message.
			if (modeError)
			{
				throw new Exception(errorText);
			}

			client.ClientManager.CollectionProvider = new WebCollectionProvider();

			manager = new IndividualServerManager( client, userInfo, true );
			manager.Timeout = timeout;
			manager.WebClientTimeDiff = diffTime;

			// The location format is copied into the shared UnitConverter. It is sent as a cookie
			// holding the format's byte value, together with the clientGuid cookie that
			// GetServerManager later reads.
			if ( manager.IsConnected ) {
				if ( UnitConverter.LocationFormat != client.Config.LocationFormatTypes ) {
					UnitConverter.LocationFormat = client.Config.LocationFormatTypes;
				}

				if ( response != null ) {
					response.Cookies.Set( new HttpCookie( "coordinates", ((byte)client.Config.LocationFormatTypes).ToString() ) );
					response.Cookies.Set( new HttpCookie( "clientGuid", manager.Client.ClientGuid.ToString() ) );
				}
			}
			// Credentials are saved even while the connection is still pending;
			// GetOrCreateServerManager and Ping read them to reconnect.
			if ( HttpContext.Current?.Session != null ) {
				HttpContext.Current.Session["pwd"] = password;
				HttpContext.Current.Session["user"] = login;
				HttpContext.Current.Session["timeDiff"] = diffTime;
			}

			// A code request returns with IsCodeWaiting true and IsConnecting true, while a normal
			// success gives both false.
			manager.IsCodeWaiting = modeCodeRequest;
			manager.IsConnecting = !modeConnected && !modeError;
			return manager;
		}

		/// <summary>The ASP.NET session of the current request; null outside a session.</summary>
		public static string CurrentSessionID {
			get {
				return HttpContext.Current?.Session?.SessionID;
			}
		}

		/// <summary>
		/// True when a server manager is found for the current request, by session or by clientGuid
		/// cookie.
		/// </summary>
		public static bool IsUserAuthenticated {
			get {
				IndividualServerManager result;
				return GetServerManager( out result );
			}
		}

		#endregion

		#region directories

		/// <summary>
		/// Path.Combine is skipped when appendPath is null or empty. Directory.CreateDirectory also
		/// creates missing parent folders, and the final path is returned either way.
		/// </summary>
		public static string CreateDirIfNotExists( string directory, string appendPath ) {
			if ( !string.IsNullOrEmpty( appendPath ) ) {
				directory = Path.Combine( directory, appendPath );
			}
			if ( !Directory.Exists( directory ) ) {
				Directory.CreateDirectory( directory );
			}
			return directory;
		}

		public static string GeocodingScriptsDirectory {
			get {
				return CreateDirIfNotExists(MainFolder, "GeocodingScripts");
			}
		}

		/// <summary>
		/// Physical path of the application root.
		/// </summary>
		public static string MainFolder {
			get {
				return HostingEnvironment.MapPath( "~/" );
			}
		}

		#endregion

		#region Logger

		public static ILogger Logger {
			get {
				return GALVETIX.Logger.Settings.Logger;
			}
		}

		#endregion

		#region running sessions

		/// <summary>
		/// Instance property on an abstract class that reads the application-wide "Clients" entry
		/// and casts it. The cast throws if another type is stored there, while null passes
		/// through.
		/// </summary>
		public ConcurrentDictionary<string, System.Web.SessionState.HttpSessionState> Sessions {
			get {
				return (ConcurrentDictionary<string, System.Web.SessionState.HttpSessionState>)( HttpContext.Current.Application["Clients"] );
			}
		}

		#endregion
	}
}
