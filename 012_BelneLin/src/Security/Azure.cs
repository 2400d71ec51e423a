/*
 * Signs a desktop user in through MSAL and checks RS256 bearer tokens against the tenant's
 * published signing keys. It also looks up users, groups and applications in Microsoft Graph with
 * an app-only client-credentials token, and stores MSAL's token cache in a file protected with
 * DPAPI. All state is static: the cached key set with its tenant and load time, the last app-only
 * token, one CachedQuery per principal kind, and one per user for group memberships. Graph calls
 * get their token from getApiToken, which reuses m_apiToken while it is still valid for the
 * configured app and tenant. sendRequest then performs a single GET or POST, parses the JSON and
 * turns a failed status into an exception. Lookups check the matching cache before querying Graph
 * directly, and listings follow @odata.nextLink until no page remains.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Identity.Client;
using BelneLin.Common;
using BelneLin.Network;
using Newtonsoft.Json.Linq;
using BelneLin.Exceptions;
using System.Net.Http.Headers;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GALVETIX.Lock;
using GALVETIX.Time;
using static GALVETIX.Logger.Settings;
using BelneLin.Logger;
using BelneLin.Extensions;
using JetBrains.Annotations;

namespace BelneLin.Security
{
	/// <summary>
	/// Every member is static, so the caches, the key set and the app-only token are shared by all
	/// callers in the process.
	/// </summary>
	public static class Azure
	{
		/// <summary>
		/// Serves as the HTTP wait limit in sendRequest (15 000 ms) and as the timeout given to
		/// each CachedQuery created here.
		/// </summary>
		private static readonly TimeSpan						c_api_timeout				= TimeSpan.FromSeconds(15.0);
		/// <summary>
		/// Refresh period handed to every CachedQuery in this class, including the per-user group
		/// caches.
		/// </summary>
		private static readonly TimeSpan						c_cache_refresh				= TimeSpan.FromSeconds(30.0);

		/// <summary>
		/// Filled lazily by the cacheFileName property; empty means not yet computed.
		/// </summary>
		private static string									m_cacheFileName				= String.Empty;
		/// <summary>
		/// Tenant whose keys are currently held in m_keys; when a different tenant is asked for,
		/// getRsaKey reloads.
		/// </summary>
		private static string									m_keysTenantId				= String.Empty;
		/// <summary>
		/// Maps a key id (kid) to the raw RSA modulus and exponent bytes, in that order.
		/// </summary>
		private static SyncDictionary<string, (byte[], byte[])>	m_keys						= new SyncDictionary<string, (byte[], byte[])>();
		/// <summary>
		/// Set to MinValue at the start of loadKeys and to the current time only when the response
		/// held a keys array, so a failed load looks stale and is retried on the next lookup.
		/// </summary>
		private static DateTimeEx								m_keysLoaded				= DateTimeEx.MinValue;
		/// <summary>
		/// A key set older than this (24 h) is fetched again before the next lookup.
		/// </summary>
		private static readonly TimeSpan						C_KEYS_TIMEOUT				= TimeSpan.FromHours(24.0);

		private static CachedQuery<SystemPrincipalInfo>		m_domainUsersCache				= new CachedQuery<SystemPrincipalInfo>(c_cache_refresh, c_api_timeout);
		/// <summary>
		/// Serializes reading and writing of the MSAL cache file between Login's before-access and
		/// after-access callbacks when several threads sign in.
		/// </summary>
		private static object								m_cache_sync					= new object();
		private static CachedQuery<SystemPrincipalInfo>		m_domainGroupsCache				= new CachedQuery<SystemPrincipalInfo>(c_cache_refresh, c_api_timeout);
		private static CachedQuery<SystemPrincipalInfo>		m_domainApplicationsCache		= new CachedQuery<SystemPrincipalInfo>(c_cache_refresh, c_api_timeout);
		private static CachedQuery<SystemPrincipalInfo>		m_clientApplicationsCache		= new CachedQuery<SystemPrincipalInfo>(c_cache_refresh, c_api_timeout);
		/// <summary>
		/// One group-membership cache per user id, created on demand under the dictionary's
		/// SyncRoot lock by GetTokenUser and GetUserDomainGroups.
		/// </summary>
		private static SyncDictionary<string, CachedQuery<SystemPrincipalInfo>>	m_userGroupsCache	= new SyncDictionary<string, CachedQuery<SystemPrincipalInfo>>();

		/// <summary>
		/// Last app-only Graph token from a non-forced getApiToken call; reused while its claims
		/// match the configuration and it has more than 30 s left.
		/// </summary>
		private static string									m_apiToken					= String.Empty;

		/// <summary>
		/// Escapes backslashes first and double quotes second, so the backslashes added for quotes
		/// are not doubled again; e.g. a"b becomes a\"b and c:\x becomes c:\\x. The result is
		/// placed inside the quoted $search value.
		/// </summary>
		private static string EscapeForKql(string input) =>
			input.Replace("\\", "\\\\")
				.Replace("\"", "\\\""); //'\"' for SearchTerm;'\\"'for '$filter'

		/// <summary>
		/// Doubles single quotes to end an OData string literal correctly, then percent-encodes the
		/// whole value for the URL; e.g. Sales &amp; Ops becomes Sales%20%26%20Ops.
		/// </summary>
		private static string EscapeForFilter(string input) =>
			Uri.EscapeDataString(input.Replace("'", "''"));

		/// <summary>
		/// Returns false for null, empty or whitespace before calling Guid.TryParse; any GUID
		/// format that method accepts counts as an id.
		/// </summary>
		public static bool IsId([CanBeNull] string value)
		{
			if (String.IsNullOrWhiteSpace(value)) return false;
			return Guid.TryParse(value, out var _);
		}

		/// <summary>
		/// Builds LocalApplicationData\CompanyName\ProductName.msal once and creates its folder, so
		/// the readers and writers of the file need not check the directory.
		/// </summary>
		private static string cacheFileName
		{
			get
			{
				if (String.IsNullOrWhiteSpace(m_cacheFileName))
				{
					m_cacheFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.Environment.CompanyName, $"{Application.Environment.ProductName}.msal");
					Directory.CreateDirectory(Path.GetDirectoryName(m_cacheFileName));
				}
				return m_cacheFileName;
			}
		}

		/// <summary>
		/// Reads the DPAPI-protected MSAL cache file for the current Windows user and returns the
		/// username of its first account. The result is an empty string when the file is missing or
		/// unreadable, or when it holds no RefreshToken section.
		/// </summary>
		public static string GetCurrentUserName()
		{
			try
			{
				if (File.Exists(cacheFileName))
				{
					var bytes									= ProtectedData.Unprotect(File.ReadAllBytes(cacheFileName), null, DataProtectionScope.CurrentUser);
					var data									= JObject.Parse(Encoding.UTF8.GetString(bytes));
					if (data["RefreshToken"] == null) return String.Empty;
					// Account is an object keyed by account id; First.First steps from the first
					// property to its value, which carries username.
					return data["Account"]?.First?.First?["username"]?.ToString() ?? String.Empty;
				}
			}
			catch
			{ }
			// Reached when the file is absent or when any step above threw.
			return String.Empty;
		}

		/// <summary>
		/// Deleting the file removes the stored refresh token, so the next Login finds no account
		/// and cannot sign in silently; errors are ignored.
		/// </summary>
		public static void ClearCurrentUser()
		{
			try
			{
				if (File.Exists(cacheFileName)) File.Delete(cacheFileName);
			}
			catch
			{ }
		}

		/// <summary>
		/// Checks a compact JWT in a fixed order: format, typ, issuer, audience, presence of nbf
		/// and exp, not-before, alg, kid, signature and finally expiry. It stops at the first
		/// failure with errorText set. expired is true only when everything up to and including the
		/// signature passed and exp is in the past, so a caller can tell a stale but genuine token
		/// from a bad one.
		/// </summary>
		public static bool ValidateToken([NotNull] AuthInfoAzure config, [NotNull] string token, out string errorText, out bool expired)
		{
			errorText								= String.Empty;
			expired									= false;
			bool validate							= false;
			string[] parts 							= null;
			JObject? headerJson						= null;
			JObject? dataJson						= null;
			try
			{
				// A compact JWT is header.payload.signature; any other number of segments is
				// rejected before decoding.
				parts								= token.Split('.');
				if (parts.Length != 3)
				{
					errorText						= "Invalid token format";
					return false;
				}

				// A decoding or JSON error here throws, and the catch below turns its message into
				// errorText.
				headerJson							= JObject.Parse(Encoding.UTF8.GetString(base64UrlDecode(parts[0])));
				dataJson							= JObject.Parse(Encoding.UTF8.GetString(base64UrlDecode(parts[1])));

				var typ 							= headerJson["typ"]?.ToString() ?? String.Empty;
				if (!typ.Equals("JWT", StringComparison.InvariantCultureIgnoreCase))
				{
					errorText						= $"Invalid token type: {typ}";
					return false;
				}
				var issuer               			= dataJson["iss"]?.ToString() ?? String.Empty;
				// Both the v1 issuer form (sts.windows.net) and the v2 form
				// (login.microsoftonline.com/…/v2.0) are accepted for the configured tenant,
				// compared without case.
				if (!issuer.Equals($"https://sts.windows.net/{config.TenantId}/", StringComparison.InvariantCultureIgnoreCase)
					&& !issuer.Equals($"https://login.microsoftonline.com/{config.TenantId}/v2.0", StringComparison.InvariantCultureIgnoreCase))
				{
					errorText						= $"Invalid issuer: {issuer}";
					return false;
				}
				var audience 						= dataJson["aud"]?.ToString() ?? String.Empty;
				var scope							= config.Scope;
				var ix								= config.Scope.LastIndexOf("/");
				if (ix > 0) scope					= scope.Substring(0, ix);
				if (!audience.Equals(scope, StringComparison.InvariantCultureIgnoreCase))
				{
					errorText						= $"Invalid audience: {audience}";
					return false;
				}

				// Unix seconds, the same unit as the nbf and exp claims.
				long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				if (!Int64.TryParse(dataJson["nbf"]?.ToString() ?? String.Empty, out var nbf))
				{
					errorText						= "Can't load Not before time";
					return false;
				}
				if (!Int64.TryParse(dataJson["exp"]?.ToString() ?? String.Empty, out var exp))
				{
					errorText						= "Can't load Expired time";
					return false;
				}
				// Only not-before is checked at this point; expiry is tested after the signature,
				// so expired is set only for a token whose signature is valid.
				if (nbf > now)
				{
					errorText						= $"Not before time ({DateTimeOffset.FromUnixTimeSeconds(nbf).ToLocalTime().ToString("o")}) > current time ({DateTimeOffset.FromUnixTimeSeconds(now).ToLocalTime().ToString("o")})";
					return false;
				}

				var alg 							= headerJson["alg"]?.ToString() ?? String.Empty;
				if (!alg.Equals("RS256", StringComparison.InvariantCultureIgnoreCase))
				{
					errorText						= $"Invalid algorithm: {alg}";
					return false;
				}
				var kid								= headerJson["kid"]?.ToString();
				if (String.IsNullOrWhiteSpace(kid))
				{
					errorText						= "Can't load key id";
					return false;
				}

				// getRsaKey returns a new RSA object on each call, which is disposed here. When
				// the kid is unknown even after a reload it throws, and the catch reports that as
				// errorText.
				using (var rsa						= getRsaKey(config.TenantId, kid))
				{
					// The signed input is the original base64url text of header and payload joined
					// by a dot, not the decoded JSON, so it is rebuilt from parts as ASCII.
					var data						= Encoding.ASCII.GetBytes($"{parts[0]}.{parts[1]}");
					var signature   				= base64UrlDecode(parts[2]);
					// RS256 is an RSASSA-PKCS1-v1_5 signature over SHA-256, which is what this
					// call checks with the key's modulus and exponent.
					if (!rsa.VerifyData(data, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
					{
						errorText					= "Invalid signature";
						return false;
					}
				}

				if (exp < now)
				{
					expired							= true;
					errorText						= $"Expired time ({DateTimeOffset.FromUnixTimeSeconds(exp).ToLocalTime().ToString("o")}) < current time ({DateTimeOffset.FromUnixTimeSeconds(now).ToLocalTime().ToString("o")})";
					return false;
				}

				// validate feeds the trace in the finally block and is true only on this path.
				validate							= true;
				return true;
			}
			catch (Exception e)
			{
				errorText							= e.Message;
				return false;
			}
			finally
			{
				// Tracing runs on every return and after exceptions. token is replaced by
				// header.payload, so the signature part is not written to the trace.
				if (Tracer.IsTrace("AZURE"))
				{
					var data						= "TOKEN";
					if (parts != null && parts.Length == 3)
					{
						token						= $"{parts[0]}.{parts[1]}";
					}
					if (headerJson != null)
					{
						data						+= Environment.NewLine + "HEADER" + Environment.NewLine + headerJson.ToString();
					}
					if (dataJson != null)
					{
						data						+= Environment.NewLine + "DATA" + Environment.NewLine + dataJson.ToString();
					}
					data							+= Environment.NewLine + $"VALIDATE: {(validate ? "OK" : errorText)}";
					Tracer.Write("AZURE", "RECEIVE", String.Empty, token, data);
				}
			}
		}

		/// <summary>
		/// Diagnoses an app-only configuration. It gets a fresh client-credentials token and reads
		/// its app claims and roles, then asks Graph for the tenant and for the service principal
		/// to see whether the given scope is exposed. A missing role or scope adds a warning
		/// instead of throwing; a disabled config, a token failure or a token without a payload
		/// throw.
		/// </summary>
		public static AzureAppInfo TestApi(AuthApiCredentialsAzure config, string scope)
		{
			if (!config.Enabled) throw new UnauthorizedAccessException();
			using (var client								= new HttpClient())
			{
				// force=true bypasses m_apiToken and does not replace it.
				var token									= getApiToken(client, config, true);
				var arr										= token.Split('.');
				if (arr.Length >= 2)
				{
					JObject json							= JObject.Parse(Encoding.UTF8.GetString(base64UrlDecode(arr[1])));
					// In an app-only token, oid is the service principal's object id; it is used
					// below to fetch that principal.
					string appId           					= json["oid"]?.ToString() ?? String.Empty;

					var ret               					= new AzureAppInfo() { Application = new SystemPrincipalInfo(true, json["appid"]?.ToString() ?? String.Empty, json["app_displayname"]?.ToString() ?? String.Empty, String.Empty)};
					var roles								= new List<string>();
					if (json["roles"] != null) roles.AddRange(json["roles"].Select(r => r.ToString()));
					// Only the application roles carried in the token are checked; a missing
					// Directory.Read.All adds a warning and the method carries on.
					if (!roles.Contains("Directory.Read.All")) ret.Warnings.Add(String.Format(BelneLin.Properties.Resources.Warning_AzureRoleRequired, "Directory.Read.All"));
					client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

					//Load tenant information
					try
					{
						// Only the first organization entry is used; if this request fails, Tenant
						// stays unset and the error is ignored.
						json									= sendRequest(client, "https://graph.microsoft.com/v1.0/organization");
						if (json["value"] != null)
						{
							foreach (JToken info in json["value"])
							{
								ret.Tenant						= new SystemPrincipalInfo(true, info["id"].ToString(), info["displayName"].ToString(), String.Empty);
								break;
							}
						}
					}
					catch
					{ }

					//Load service information
					bool found								= false;
					try
					{
						json									= sendRequest(client, $"https://graph.microsoft.com/v1.0/servicePrincipals/{appId}");
						if (json["servicePrincipalNames"] != null)
						{
							var rUrl							= json["servicePrincipalNames"].Select(r => r.ToString()).Where(a => a.StartsWith("api:"));
							foreach (string url in rUrl)
							{
								if (json["oauth2PermissionScopes"] != null)
								{
									foreach (JToken sInfo in json["oauth2PermissionScopes"])
									{
										if ($"{url}/{sInfo["value"]}" == $"api://{config.ApiId}/{scope}")
										{
											found						= true;
											break;
										}
									}
									// Leaves the outer loop as soon as any name and scope pair
									// matched.
									if (found) break;
								}
							}
						}
					}
					catch
					{ }
					// Also reached when the service principal request failed, since found then
					// stays false.
					if (!found) ret.Warnings.Add(string.Format(BelneLin.Properties.Resources.Warning_ScopeNotFound, $"api://{config.ApiId}/{scope}"));
					return ret;
				}
				// Reached when the token has no payload segment.
				throw new Exception("Invalid token");
			}
		}

		/// <summary>
		/// Reloads the keys when the tenant changed or the key set is older than 24 h, then looks
		/// up kid. If kid is missing and no reload has happened yet in this call, it reloads once
		/// and retries; a second miss throws.
		/// </summary>
		private static RSA getRsaKey(string tenantId, string kid)
		{
			bool checkCache										= false;
			if (m_keysTenantId != tenantId || DateTimeEx.Now - m_keysLoaded > C_KEYS_TIMEOUT)
			{
				checkCache										= true;
				loadKeys(tenantId);
			}
			while (true)
			{
				if (m_keys.TryGetValue(kid, out var key))
				{
					// Builds a public key from the modulus and exponent only; the caller owns and
					// disposes it.
					var rsa                       				= RSA.Create();
					rsa.ImportParameters(new RSAParameters { Modulus = key.Item1, Exponent = key.Item2 });
					return rsa;
				}
				if (checkCache) throw new Exception("RSA Key not found");
				checkCache										= true;
				loadKeys(tenantId);
			}
		}

		/// <summary>
		/// Replaces the key set under the m_keys lock: it records the tenant, clears the old keys,
		/// then fetches the tenant's v2.0 keys document. Only RSA keys with use=sig and a non-blank
		/// kid are kept. For a duplicated kid the first entry wins, and entries whose n or e is
		/// blank are skipped. If the request throws, m_keys stays empty and m_keysLoaded stays
		/// MinValue, so the next getRsaKey reloads.
		/// </summary>
		private static void loadKeys(string tenantId)
		{
			using (LockManager.Lock(m_keys.SyncRoot))
			{
				m_keysTenantId									= tenantId;
				m_keysLoaded									= DateTimeEx.MinValue;
				m_keys.Clear();

				var url										= $"https://login.microsoftonline.com/{tenantId}/discovery/v2.0/keys";
				using (var client							= new HttpClient())
				{
					var json								= sendRequest(client, url);
					if (json["keys"] != null)
					{
						foreach (JToken key in json["keys"])
						{
							var kid							= key["kid"]?.ToString();
							if (String.IsNullOrWhiteSpace(kid)) continue;
							var kty							= key["kty"]?.ToString() ?? String.Empty;
							var use							= key["use"]?.ToString() ?? String.Empty;
							if (!kty.Equals("RSA", StringComparison.InvariantCultureIgnoreCase)
								|| !use.Equals("sig", StringComparison.InvariantCultureIgnoreCase)
								|| m_keys.ContainsKey(kid)) continue;
							var n							= base64UrlDecode(key["n"]?.ToString());
							var e							= base64UrlDecode(key["e"]?.ToString());
							if (n == null || e == null) continue;
							m_keys.Add(kid, (n, e));
						}
						m_keysLoaded							= DateTimeEx.Now;
					}
				}
			}
		}

		/// <summary>
		/// Reads payload claims without checking the signature, and returns null when the token has
		/// no payload segment.
		/// </summary>
		public static SystemPrincipalInfo GetTokenUser(string token, bool refreshGroups = false)
		{
			string[] tokenParts 							= token.Split('.');
			if (tokenParts.Length >= 2)
			{
				JObject json								= JObject.Parse(Encoding.UTF8.GetString(base64UrlDecode(tokenParts[1])));
				// The user name falls back through preferred_username, upn, email, unique_name,
				// name and sub, in that order, taking the first value that is not blank.
				var userName								= json["preferred_username"]?.ToString();
				if (String.IsNullOrWhiteSpace(userName)) userName	= json["upn"]?.ToString();
				if (String.IsNullOrWhiteSpace(userName)) userName	= json["email"]?.ToString();
				if (String.IsNullOrWhiteSpace(userName)) userName	= json["unique_name"]?.ToString();
				if (String.IsNullOrWhiteSpace(userName)) userName	= json["name"]?.ToString();
				if (String.IsNullOrWhiteSpace(userName)) userName	= json["sub"]?.ToString();
				// The id is the oid claim; the last argument is the name claim, whether or not
				// that claim was also used as the user name.
				var ret										= new SystemPrincipalInfo(true, json["oid"]?.ToString() ?? String.Empty, userName ?? String.Empty, json["name"]?.ToString() ?? String.Empty);
				// With refreshGroups, the groups claim is passed to this user's group cache
				// through Validate. A token without that claim clears the user's existing cache
				// entry, if there is one.
				if (refreshGroups)
				{
					if (json["groups"] != null)
					{
						List<SystemPrincipalInfo>	groups  = new List<SystemPrincipalInfo>();
						foreach (JToken groupInfo in json["groups"])
						{
							// The claim carries only group ids, so names stay empty.
							groups.Add(new SystemPrincipalInfo(true, groupInfo.ToString(), String.Empty, String.Empty));
						}
						CachedQuery<SystemPrincipalInfo>	values;

						// Get-or-create under the dictionary lock, the same as in
						// GetUserDomainGroups, so both methods share one CachedQuery per user id.
						using (LockManager.Lock(m_userGroupsCache.SyncRoot))
						{
							if (!m_userGroupsCache.TryGetValue(ret.Id, out values))
							{
								values						= new CachedQuery<SystemPrincipalInfo>(c_cache_refresh, c_api_timeout);
								m_userGroupsCache[ret.Id]	= values;
							}
						}
						// Validate runs after the lock is released.
						values.Validate(groups);
					}
					else
					{
						ClearUserGroupsCache(ret.Id);
					}
				}
				return ret;
			}
			return null;
		}

		/// <summary>
		/// Turns base64url into standard base64 by mapping - to + and _ to /, then pads it; e.g. a
		/// length of 10 (10 % 4 = 2) gets == and a length of 11 gets =. A remainder of 1 is not
		/// padded, and Convert.FromBase64String then throws. Null or blank input returns null.
		/// </summary>
		private static byte[]? base64UrlDecode(string input)
		{
			if (String.IsNullOrWhiteSpace(input)) return null;
			input													= input.Replace('-', '+').Replace('_', '/');
			switch (input.Length % 4)
			{
				case 2: input += "=="; break;
				case 3: input += "="; break;
			}
			return Convert.FromBase64String(input);
		}

		/// <summary>
		/// Looks in the user cache by id first. On a miss it fetches that one user from Graph,
		/// where an unknown id gives a failed status and sendRequest throws instead of returning
		/// null.
		/// </summary>
		public static SystemPrincipalInfo? GetUserById(AuthApiCredentialsAzure config, string userId)
		{
			if (!config.Enabled) return null;

			var ret													= m_domainUsersCache.TryFindInCache((g) => g.Id.Equals(userId, StringComparison.InvariantCultureIgnoreCase), out var found);
			if (found) return ret;

			using (var client									= new HttpClient())
			{
				var tokken										= getApiToken(client, config);
				client.DefaultRequestHeaders.Authorization      = new AuthenticationHeaderValue("Bearer", tokken);
				var json										= sendRequest(client, $"https://graph.microsoft.com/v1.0/users/{userId}?$select=id,displayName,userPrincipalName,accountEnabled");
				return new SystemPrincipalInfo(Convert.ToBoolean(json["accountEnabled"]), json["id"].ToString(), json["userPrincipalName"].ToString(), json["displayName"].ToString());
			}
		}

		/// <summary>
		/// On a cache miss it matches userPrincipalName exactly through $filter eq and returns the
		/// first user in the response, or null when there is none.
		/// </summary>
		public static SystemPrincipalInfo? GetUserByName(AuthApiCredentialsAzure config, string userName)
		{
			if (!config.Enabled) return null;

			var ret													= m_domainUsersCache.TryFindInCache((g) => g.Name.Equals(userName, StringComparison.InvariantCultureIgnoreCase), out var found);
			if (found) return ret;

			using (var client									= new HttpClient())
			{
				var tokken										= getApiToken(client, config);
				client.DefaultRequestHeaders.Authorization      = new AuthenticationHeaderValue("Bearer", tokken);
				var json										= sendRequest(client, $"https://graph.microsoft.com/v1.0/users?$select=id,displayName,userPrincipalName,accountEnabled&$filter=userPrincipalName eq '{EscapeForFilter(userName)}'");
				if (json["value"] != null)
				{
					foreach (JToken info in json["value"])
					{
						return new SystemPrincipalInfo(Convert.ToBoolean(info["accountEnabled"]), info["id"].ToString(), info["userPrincipalName"].ToString(), info["displayName"].ToString());
					}
				}
			}
			return null;
		}

		public static IEnumerable<SystemPrincipalInfo> GetAllDomainUsers(AuthApiCredentialsAzure config, string filter, bool force = false)
		{
			if (!config.Enabled) return EnumHelper.Empty<SystemPrincipalInfo>();
			try
			{
				// The first flag passed to Query is true only for an unforced call without a
				// filter, and the second is true whenever the filter is blank.
				return m_domainUsersCache.Query(() =>
				{
					var ret											= new List<SystemPrincipalInfo>();
					using (var client							= new HttpClient())
					{
						var tokken                              = getApiToken(client, config, force);
						client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", tokken);
						string url									= "https://graph.microsoft.com/v1.0/users?$select=id,displayName,userPrincipalName,accountEnabled";
						if (!String.IsNullOrWhiteSpace(filter))
						{
							client.DefaultRequestHeaders.Add("ConsistencyLevel", "eventual");
							// E.g. the filter Ann produces $search="displayName%3AAnn", because
							// EscapeDataString also encodes the colon.
							url										+= "&$search=\"" + Uri.EscapeDataString("displayName:" + EscapeForKql(filter)) + "\"";
						}
						while (url != null)
						{
							var json								= sendRequest(client, url);
							// A page without value ends paging early, and the entries collected so
							// far are kept.
							if (json["value"] == null) break;

							foreach (JToken info in json["value"])
							{
								ret.Add(new SystemPrincipalInfo(Convert.ToBoolean(info["accountEnabled"]), info["id"].ToString(), info["userPrincipalName"].ToString(), info["displayName"].ToString()));
							}
							url										= json["@odata.nextLink"]?.ToString();
						}
					}
					return ret;
				}, !force && String.IsNullOrWhiteSpace(filter), String.IsNullOrWhiteSpace(filter));
			}
			catch (Exception e)
			{
				GALVETIX.Logger.Settings.Logger.WriteLog(e);
				if (force) throw;
				return EnumHelper.Empty<SystemPrincipalInfo>();
			}
		}

		/// <summary>
		/// Signs the user in with MSAL as a public client for the configured tenant and returns an
		/// access token for info.Scope. It first tries a silent refresh with the first cached
		/// account, then falls back to the system browser when there is no account or the silent
		/// call fails. When the caller gives no token, the internal limits are 10 s and 5 min, and
		/// running out of either surfaces as TimeoutException. With allowInteractive false, a
		/// failure throws NSException InvalidAuthorization instead of opening a browser.
		/// </summary>
		public static string Login([NotNull] AuthInfoAzure info, bool allowInteractive = true, CancellationToken? cancellation = default(CancellationToken?), IntPtr? parentWindowHandle = default(IntPtr?))
		{
			// Makes the before-access callback load the file only on its first call for this app
			// instance; later accesses use MSAL's in-memory cache.
			bool cache_initialized								= false;
			var builder											= PublicClientApplicationBuilder.Create(info.ClientId)
				.WithAuthority(AzureCloudInstance.AzurePublic, info.TenantId, true)
				.WithRedirectUri("http://localhost");
			//Set parent window handle
			if (parentWindowHandle.HasValue && parentWindowHandle.Value != IntPtr.Zero)
			{
				// Lets the browser sign-in attach to the caller's window; a zero handle is
				// ignored.
				builder											= builder.WithParentActivityOrWindow(() => parentWindowHandle.Value);
			}
			var app												= builder
				.Build();
			// offline_access requests a refresh token, which later silent sign-ins use and which
			// GetCurrentUserName checks for.
			var scopes											= new string[] { info.Scope, "offline_access" };
			//Initialize cache
			app.UserTokenCache.SetBeforeAccess((args) =>
			{
				try
				{
					if (cache_initialized) return;
					cache_initialized							= true;
					lock (m_cache_sync)
					{
						if (File.Exists(cacheFileName))
						{
							// The file is protected with DPAPI for the current Windows user; a
							// read or decrypt error leaves MSAL's cache empty.
							var bytes							= ProtectedData.Unprotect(File.ReadAllBytes(cacheFileName), null, DataProtectionScope.CurrentUser);
							args.TokenCache.DeserializeMsalV3(bytes);
						}
					}
				}
				catch
				{ }
			});
			app.UserTokenCache.SetAfterAccess((args) =>
			{
				try
				{
					// The file is written back only when MSAL changed the cache, e.g. after a new
					// or refreshed token.
					if (args.HasStateChanged)
					{
						lock (m_cache_sync)
						{
							var bytes					= ProtectedData.Protect(args.TokenCache.SerializeMsalV3(), null, DataProtectionScope.CurrentUser);
							File.WriteAllBytes(cacheFileName, bytes);
						}
					}
				}
				catch
				{ }
			});

			AuthenticationResult? result				= null;
			try
			{
				// Only the first cached account is tried.
				var account								= app.GetAccountsAsync().Sync().FirstOrDefault();
				if (account != null)
				{
					CancellationTokenSource tokenSource = null;
					if (cancellation == null)
					{
						// 10 000 ms limit for the silent call when the caller passed no
						// cancellation token.
						tokenSource						= new CancellationTokenSource(10000);
					}
					try
					{
						result							= app.AcquireTokenSilent(scopes, account).ExecuteAsync(cancellation ?? tokenSource.Token).Sync();
					}
					finally
					{
						tokenSource?.Dispose();
					}
				}
			}
			catch (TaskCanceledException)
			{
				if (cancellation != null) throw;
				throw new TimeoutException();
            }
			catch (Exception e)
			{
				// Other silent failures, such as a refresh token that can no longer be used, fall
				// through to interactive sign-in when it is allowed.
				if (!allowInteractive) throw new NSException(Exceptions.ExceptionCodes.InvalidAuthorization, e.Message);
			}

			if (result == null)
			{
				if (!allowInteractive) throw new NSException(Exceptions.ExceptionCodes.InvalidAuthorization, BelneLin.Properties.Resources.Error_AuthorizationRequired);
				// All cached accounts are removed before the browser prompt, so the new sign-in
				// replaces them in the cache file.
				foreach (var acc in app.GetAccountsAsync().Sync())
				{
					app.RemoveAsync(acc).Sync();
				}

				CancellationTokenSource tokenSource			= null;
				if (cancellation == null)
				{
					tokenSource								= new CancellationTokenSource(300000); //5:00
				}
				try
				{
					// WithUseEmbeddedWebView(false) uses the system browser, which returns to the
					// localhost redirect URI set on the builder.
					result									= app.AcquireTokenInteractive(scopes).WithUseEmbeddedWebView(false).ExecuteAsync(cancellation ?? tokenSource.Token).Sync();
				}
				catch (TaskCanceledException)
				{
					if (cancellation != null) throw;
					throw new TimeoutException();
				}
				catch (Exception e)
				{
					GALVETIX.Logger.Settings.Logger.WriteLog(e);
					throw;
				}
				finally
				{
					tokenSource?.Dispose();
				}
			}
			// result is non-null here, because the silent call succeeded or the interactive call
			// either returned or threw.
			return result.AccessToken;
		}

		/// <summary>
		/// Looks in the cache by name first, then queries Graph with a $filter on displayName and
		/// returns only the first matching group.
		/// </summary>
		public static SystemPrincipalInfo? GetGroupByName(AuthApiCredentialsAzure config, string groupName)
		{
			if (!config.Enabled) return null;

			var ret													= m_domainGroupsCache.TryFindInCache((g) => g.Name.Equals(groupName, StringComparison.InvariantCultureIgnoreCase), out var found);
			if (found) return ret;

			using (var client									= new HttpClient())
			{
				var tokken										= getApiToken(client, config);
				client.DefaultRequestHeaders.Authorization      = new AuthenticationHeaderValue("Bearer", tokken);
				var json										= sendRequest(client, $"https://graph.microsoft.com/v1.0/groups?$select=id,displayName&$filter=displayName eq '{EscapeForFilter(groupName)}'");
				if (json["value"] != null)
				{
					foreach (JToken  info in json["value"])
					{
						return new SystemPrincipalInfo(true, info["id"].ToString(), info["displayName"].ToString(), String.Empty);
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Unlike the name lookup, an unknown id makes the Graph request fail, so this method
		/// throws instead of returning null.
		/// </summary>
		public static SystemPrincipalInfo? GetGroupById(AuthApiCredentialsAzure config, string groupId)
		{
			if (!config.Enabled) return null;

			var ret													= m_domainGroupsCache.TryFindInCache((g) => g.Id.Equals(groupId, StringComparison.InvariantCultureIgnoreCase), out var found);
			if (found) return ret;

			using (var client									= new HttpClient())
			{
				var tokken										= getApiToken(client, config);
				client.DefaultRequestHeaders.Authorization      = new AuthenticationHeaderValue("Bearer", tokken);
				var json										= sendRequest(client, $"https://graph.microsoft.com/v1.0/groups/{groupId}?$select=id,displayName");
				return new SystemPrincipalInfo(true, json["id"].ToString(), json["displayName"].ToString(), String.Empty);
			}
		}

		/// <summary>
		/// Follows the same paging, search, flag and error rules as GetAllDomainUsers, but for
		/// groups, and marks every result as enabled.
		/// </summary>
		public static IEnumerable<SystemPrincipalInfo> GetAllDomainGroups(AuthApiCredentialsAzure config, string filter, bool force = false)
		{
			if (!config.Enabled) return EnumHelper.Empty<SystemPrincipalInfo>();
			try
			{
				return m_domainGroupsCache.Query(() =>
				{
					var ret											= new List<SystemPrincipalInfo>();
					using (var client							= new HttpClient())
					{
						var tokken                              = getApiToken(client, config, force);
						client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", tokken);
						string url									= "https://graph.microsoft.com/v1.0/groups?$select=id,displayName";
						if (!String.IsNullOrWhiteSpace(filter))
						{
							client.DefaultRequestHeaders.Add("ConsistencyLevel", "eventual");
							url										+= "&$search=\"" + Uri.EscapeDataString("displayName:" + EscapeForKql(filter)) + "\"";
						}
						while (url != null)
						{
							var json								= sendRequest(client, url);
							if (json["value"] == null) break;

							foreach (JToken info in json["value"])
							{
								ret.Add(new SystemPrincipalInfo(true, info["id"].ToString(), info["displayName"].ToString(), String.Empty));
							}
							url										= json["@odata.nextLink"]?.ToString();
						}
						return ret;
					}
				}, !force && String.IsNullOrWhiteSpace(filter), String.IsNullOrWhiteSpace(filter));
			}
			catch (Exception e)
			{
				GALVETIX.Logger.Settings.Logger.WriteLog(e);
				if (force) throw;
				return EnumHelper.Empty<SystemPrincipalInfo>();
			}
		}

		/// <summary>
		/// Applications are keyed by appId rather than by the application object id, both in the
		/// results and in the cache lookups.
		/// </summary>
		public static SystemPrincipalInfo? GetApplicationByName(AuthApiCredentialsAzure config, string appName)
		{
			if (!config.Enabled) return null;

			var ret													= m_domainApplicationsCache.TryFindInCache((g) => g.Name.Equals(appName, StringComparison.InvariantCultureIgnoreCase), out var found);
			if (found) return ret;

			using (var client									= new HttpClient())
			{
				var tokken										= getApiToken(client, config);
				client.DefaultRequestHeaders.Authorization      = new AuthenticationHeaderValue("Bearer", tokken);
				var json										= sendRequest(client, $"https://graph.microsoft.com/v1.0/Applications?$select=appId,displayName&$filter=displayName eq '{EscapeForFilter(appName)}'");
				if (json["value"] != null)
				{
					foreach (JToken info in json["value"])
					{
						return new SystemPrincipalInfo(true, info["appId"].ToString(), info["displayName"].ToString(), String.Empty);
					}
				}
				return null;
			}
		}

		public static SystemPrincipalInfo? GetApplicationById(AuthApiCredentialsAzure config, string appId)
		{
			if (!config.Enabled) return null;

			var ret													= m_domainApplicationsCache.TryFindInCache((g) => g.Id.Equals(appId, StringComparison.InvariantCultureIgnoreCase), out var found);
			if (found) return ret;

			using (var client									= new HttpClient())
			{
				var tokken										= getApiToken(client, config);
				client.DefaultRequestHeaders.Authorization      = new AuthenticationHeaderValue("Bearer", tokken);
				// appId is matched through $filter, so an unknown id yields null here rather than
				// an exception.
				var json										= sendRequest(client, $"https://graph.microsoft.com/v1.0/Applications?$select=appId,displayName&$filter=appId eq '{EscapeForFilter(appId)}'");
				if (json["value"] != null)
				{
					foreach (JToken info in json["value"])
					{
						return new SystemPrincipalInfo(true, info["appId"].ToString(), info["displayName"].ToString(), String.Empty);
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Works like the group listing, but the configured API app itself (appId == config.ApiId)
		/// is left out of the results.
		/// </summary>
		public static IEnumerable<SystemPrincipalInfo> GetAllDomainApplications(AuthApiCredentialsAzure config, string filter, bool force = false)
		{
			if (!config.Enabled) return EnumHelper.Empty<SystemPrincipalInfo>();
			try
			{
				return m_domainApplicationsCache.Query(() =>
				{
					var ret											= new List<SystemPrincipalInfo>();
					using (var client							= new HttpClient())
					{
						var tokken									= getApiToken(client, config, force);
						client.DefaultRequestHeaders.Authorization	= new AuthenticationHeaderValue("Bearer", tokken);
						string url									= "https://graph.microsoft.com/v1.0/Applications?$select=appId,displayName";
						if (!String.IsNullOrWhiteSpace(filter))
						{
							client.DefaultRequestHeaders.Add("ConsistencyLevel", "eventual");
							url										+= "&$search=\"" + Uri.EscapeDataString("displayName:" + EscapeForKql(filter)) + "\"";
						}
						while (url != null)
						{
							var json								= sendRequest(client, url);
							if (json["value"] == null) break;

							foreach (JToken info in json["value"])
							{
								if (info["appId"].ToString() != config.ApiId)
								{
									ret.Add(new SystemPrincipalInfo(true, info["appId"].ToString(), info["displayName"].ToString(), String.Empty));
								}
							}
							url										= json["@odata.nextLink"]?.ToString();
						}
					}
					return ret;
				}, !force && String.IsNullOrWhiteSpace(filter), String.IsNullOrWhiteSpace(filter));
			}
			catch (Exception e)
			{
				GALVETIX.Logger.Settings.Logger.WriteLog(e);
				if (force) throw;
				return EnumHelper.Empty<SystemPrincipalInfo>();
			}
		}

		/// <summary>
		/// Returns the applications linked to the configured API app. These are the apps whose
		/// requiredResourceAccess names config.ApiId, plus those the API app lists as
		/// knownClientApplications or preAuthorizedApplications. Every other app on the pages is
		/// collected into ret and dropped by the final filter, and the API app itself is never
		/// returned.
		/// </summary>
		public static IEnumerable<SystemPrincipalInfo> GetClientApplications(AuthApiCredentialsAzure config, string filter, bool force = false)
		{
			if (!config.Enabled) return EnumHelper.Empty<SystemPrincipalInfo>();
			try
			{
				return m_clientApplicationsCache.Query(() =>
				{
					// Holds the app ids found through either direction of the link.
					var authorizedApps							= new HashSet<string>();
					var ret										= new List<SystemPrincipalInfo>();

					void addAppId(string? id)
					{
						// Blank ids are ignored, and ids already in the set are not added again.
						if (!String.IsNullOrWhiteSpace(id) && !authorizedApps.Contains(id)) authorizedApps.Add(id);
					}

					using (var client							= new HttpClient())
					{
						var tokken								= getApiToken(client, config, force);
						client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", tokken);
						string url                              = "https://graph.microsoft.com/v1.0/Applications?$select=appId,displayName,requiredResourceAccess,api";
						if (!String.IsNullOrWhiteSpace(filter))
						{
							client.DefaultRequestHeaders.Add("ConsistencyLevel", "eventual");
							url                                 += "&$search=\"" + Uri.EscapeDataString("displayName:" + EscapeForKql(filter)) + "\"";
						}
						while (url != null)
						{
							var json                            = sendRequest(client, url);
							if (json["value"] == null) break;

							foreach (JToken info in json["value"])
							{
								var appId						= info["appId"].ToString();
								if (appId != config.ApiId)
								{
									ret.Add(new SystemPrincipalInfo(true, appId, info["displayName"].ToString(), String.Empty));
									if (info["requiredResourceAccess"] != null)
									{
										foreach (JToken rInfo in info["requiredResourceAccess"])
										{
											// Adds this client app's own appId when one of its
											// required resources is the API app.
											if (rInfo["resourceAppId"]?.ToString() == config.ApiId) addAppId(info["appId"].ToString());
										}
									}
								}
								else
								{
									// Reached only for the API app's own entry, whose api section
									// lists client app ids.
									if (info["api"]?["knownClientApplications"] != null)
									{
										foreach (JToken id in info["api"]["knownClientApplications"])
										{
											addAppId(id?.ToString());
										}
									}

									if (info["api"]?["preAuthorizedApplications"] != null)
									{
										foreach (JToken paInfo in info["api"]["preAuthorizedApplications"])
										{
											addAppId(paInfo["appId"]?.ToString());
										}
									}
								}
							}
							url                                 = json["@odata.nextLink"]?.ToString();
						}
					}
					// The filter is applied after all pages are read, because the API app's lists
					// can name apps from any page. With a search filter, the API app may be
					// missing from the results, and then only requiredResourceAccess links count.
					return new List<SystemPrincipalInfo>(ret.Where((a) => authorizedApps.Contains(a.Id)));
				}, !force && String.IsNullOrWhiteSpace(filter), String.IsNullOrWhiteSpace(filter));
			}
			catch (Exception e)
			{
				GALVETIX.Logger.Settings.Logger.WriteLog(e);
				if (force) throw;
				return EnumHelper.Empty<SystemPrincipalInfo>();
			}
		}

		/// <summary>
		/// Lists one user's groups through that user's own CachedQuery, reading memberOf cast to
		/// microsoft.graph.group so that non-group memberships are excluded. The flags passed to
		/// Query are !force and true. Unlike the other listings, errors are logged and an empty
		/// list is returned even when force is set.
		/// </summary>
		public static IEnumerable<SystemPrincipalInfo>? GetUserDomainGroups(AuthApiCredentialsAzure config, string userId, bool force)
		{
			if (!config.Enabled) return EnumHelper.Empty<SystemPrincipalInfo>();
			CachedQuery<SystemPrincipalInfo> values;
			using (LockManager.Lock(m_userGroupsCache.SyncRoot))
			{
				if (!m_userGroupsCache.TryGetValue(userId, out values))
				{
					values									= new CachedQuery<SystemPrincipalInfo>(c_cache_refresh, c_api_timeout);
					m_userGroupsCache[userId]				= values;
				}
			}
			try
			{
				return values.Query(() =>
				{
					var ret								= new List<SystemPrincipalInfo>();
					using (var client					= new HttpClient())
					{
						var tokken						= getApiToken(client, config, force);
						client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", tokken);
						string url                      = $"https://graph.microsoft.com/v1.0/users/{userId}/memberOf/microsoft.graph.group?$select=id,displayName";
						while (url != null)
						{
							var json                    = sendRequest(client, url);
							if (json["value"] == null) break;

							foreach (JToken info in json["value"])
							{
								ret.Add(new SystemPrincipalInfo(true, info["id"].ToString(), info["displayName"].ToString(), String.Empty));
							}
							url                         = json["@odata.nextLink"]?.ToString();
						}
					}
					return ret;
				}, !force, true);
			}
			catch (Exception e)
			{
				GALVETIX.Logger.Settings.Logger.WriteLog(e);
				return EnumHelper.Empty<SystemPrincipalInfo>();
			}
		}

		/// <summary>
		/// Empties an existing per-user cache but keeps its entry; an unknown id does nothing.
		/// </summary>
		public static void ClearUserGroupsCache(string userId)
		{
			using (LockManager.Lock(m_userGroupsCache.SyncRoot))
			{
				if (m_userGroupsCache.TryGetValue(userId, out var values))
				{
					values.Clear();
				}
			}
		}

		/// <summary>
		/// Returns an app-only Graph token obtained through the client-credentials grant. Without
		/// force, the stored token is reused when its appid and tid claims match the config, nbf is
		/// set and already past, and exp is more than 30 s away. E.g. with now = 1000, exp = 1031
		/// passes and exp = 1030 does not. The client is used only to send the token request;
		/// callers set the Authorization header themselves.
		/// </summary>
		private static string getApiToken([NotNull] HttpClient client, [NotNull] AuthApiCredentialsAzure config, bool force = false)
		{
			if (!config.Enabled) throw new UnauthorizedAccessException();

			if (!force && !String.IsNullOrWhiteSpace(m_apiToken))
			{
				var arr												= m_apiToken.Split('.');
				if (arr.Length >= 2)
				{
					var data										= JObject.Parse(Encoding.UTF8.GetString(base64UrlDecode(arr[1])));
					var tenantId                        			= data["tid"]?.ToString() ?? String.Empty;
					var appId                           			= data["appid"]?.ToString() ?? String.Empty;
					var now											= DateTimeOffset.UtcNow.ToUnixTimeSeconds();
					// A missing or unparsable claim leaves 0, which the check below treats as
					// invalid.
					Int64.TryParse(data["nbf"]?.ToString() ?? String.Empty, out var nbf);
					Int64.TryParse(data["exp"]?.ToString() ?? String.Empty, out var exp);

					if (appId == config.ApiId && tenantId == config.TenantId && nbf != 0 && nbf < now && exp != 0 && exp > (now + 30)) return m_apiToken;
				}
			}

			// The .default scope asks for all the application permissions granted to the app on
			// Graph.
			var url												= $"https://login.microsoftonline.com/{config.TenantId}/oauth2/v2.0/token";
			var content											= new FormUrlEncodedContent(new []
				{
					new KeyValuePair<string, string>("client_id", config.ApiId),
					new KeyValuePair<string, string>("client_secret", config.Secret),
					new KeyValuePair<string, string>("grant_type", "client_credentials"),
					new KeyValuePair<string, string>("scope", "https://graph.microsoft.com/.default")
				});
			var json											= sendRequest(client, url, content);
			var ret												= json["access_token"]?.ToString() ?? String.Empty;
			if (String.IsNullOrWhiteSpace(ret)) throw new Exception("Access token not found");

			// A forced token is returned but not stored, so forced callers such as TestApi do not
			// replace the shared token.
			if (!force) m_apiToken								= ret;
			return ret;
		}

		/// <summary>
		/// Sends a GET, or a POST when content is given, waiting up to 15 s for the response and
		/// again for the body, and returns the parsed JSON of a success status. Any other status
		/// throws an Exception carrying the body's error_description. The reason phrase is used
		/// instead when the body is empty, is not JSON or has no such field. With AZURE tracing on,
		/// it logs the URL, status, elapsed time and body under the URL without its query string.
		/// </summary>
		private static JObject sendRequest([NotNull] HttpClient client, [NotNull] string url, HttpContent content = null)
		{
			bool tracer                             			= Tracer.IsTrace("AZURE");
			var time                                			= ThreadManager.SyncTime;
			StringBuilder buff                      			= null;
			if (tracer)
			{
				buff                                			= new StringBuilder();
				buff.AppendLine($"Request: {url}");
			}
			try
			{
				HttpResponseMessage response;
				try
				{
					response                        			= (content == null ? client.GetAsync(url) : client.PostAsync(url, content)).Sync(millisecondsTimeout: (int)c_api_timeout.TotalMilliseconds);
					if (tracer)
					{
						buff.AppendLine($"Response: {(int)response.StatusCode} {response.ReasonPhrase}");
						buff.AppendLine($"Time: {(int)(ThreadManager.SyncTime - time).TotalMilliseconds} ms");
					}
				}
				catch (Exception e)
				{
					if (tracer)
					{
						buff.AppendLine("Error: " + e.Message);
						buff.AppendLine($"Time: {(int)(ThreadManager.SyncTime - time).TotalMilliseconds} ms");
					}
					throw;
				}
				if (response.IsSuccessStatusCode)
				{
					var ret                         			= JObject.Parse(response.Content.ReadAsStringAsync().Sync(millisecondsTimeout: (int)c_api_timeout.TotalMilliseconds));
					if (tracer)
					{
						var traced								= (JObject)ret.DeepClone();
						// The trace copy replaces access_token with asterisks, so token responses
						// are not written out in clear; the returned object is left untouched.
						if (traced["access_token"] != null) traced["access_token"] = "***";
						buff.AppendLine($"Content:\r\n{traced}");
					}
					return ret;
				}

				string error                        			= null;
				try
				{
					var str                         			= response.Content.ReadAsStringAsync().Sync(millisecondsTimeout: (int)c_api_timeout.TotalMilliseconds);
					if (tracer)
					{
						buff.AppendLine("Content:\r\n" + str);
					}
					if (!String.IsNullOrWhiteSpace(str))
					{
						error								= JObject.Parse(str)["error_description"]?.ToString();
					}
				}
				catch
				{
				}

				if (String.IsNullOrWhiteSpace(error))
				{
					error                           		= response.ReasonPhrase;
				}
				throw new Exception(error);
			}
			finally
			{
				if (tracer)
				{
					// Removing the query string groups traces for one endpoint under a single key;
					// e.g. …/users?$select=id becomes …/users.
					var acKey                       			= url;
					var ix                          			= acKey.IndexOf('?');
					if (ix >= 0)
					{
						acKey                       			= acKey.Substring(0, ix);
					}
					Tracer.Write("AZURE", "QUERY", acKey, string.Empty, buff.ToString());
				}
			}
		}
	}
}
