/*
 * Looks up Active Directory users and groups of the machine's domain, by account name or by SID,
 * using DirectorySearcher queries rooted at the domain's default naming context. Each lookup
 * builds an LDAP filter from an escaped name (EscapeLdap) or from a SID written as byte escapes
 * (SidToLdap). It runs the query and, in a finally block, passes a trace of it to the LDAP tracer
 * through Dump, which turns any SID back into text. SID and name lookups reject principals whose
 * account domain differs from the one GetCurrentDomainSid reads. Domain-wide user and group lists,
 * and each user's group list, go through CachedQuery instances held in static fields, while the
 * LDAP root entry and the domain SID are read once and kept.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using GALVETIX.Lock;
using GALVETIX.Logger;
using BelneLin.Common;
using BelneLin.Logger;
using BelneLin.Properties;

namespace BelneLin.Security
{
    /// <summary>
    /// All state is static, so the caches, the root entry and the domain SID are shared by every
    /// caller in the process.
    /// </summary>
    public static class Windows
    {
        /// <summary>
        /// Tracer category checked before each query trace; Dump is only built when this category
        /// is enabled.
        /// </summary>
        private const string c_ldap_cat = "LDAP";
        /// <summary>
        /// This value and c_cache_refresh are passed as the two constructor arguments of every
        /// CachedQuery created here, including each per-user group cache made in
        /// GetUserDomainGroups.
        /// </summary>
        private static readonly TimeSpan c_api_timeout = TimeSpan.FromSeconds(15);
        private static readonly TimeSpan c_cache_refresh = TimeSpan.FromSeconds(30);

        /// <summary>
        /// One instance serves every call of GetAllDomainUsers whatever its filter; the lambda
        /// handed to Query captures the filter of the call that supplies it.
        /// </summary>
        private static CachedQuery<SystemPrincipalInfo> m_domainUsersCache = new CachedQuery<SystemPrincipalInfo>(c_cache_refresh, c_api_timeout);
        private static CachedQuery<SystemPrincipalInfo> m_domainGroupsCache = new CachedQuery<SystemPrincipalInfo>(c_cache_refresh, c_api_timeout);
        /// <summary>
        /// Holds one CachedQuery per userId string passed to GetUserDomainGroups; entries are added
        /// under SyncRoot, and nothing in this class removes them, since ClearUserGroupsCache only
        /// clears an existing one.
        /// </summary>
        private static SyncDictionary<string, CachedQuery<SystemPrincipalInfo>> m_userGroupsCache = new SyncDictionary<string, CachedQuery<SystemPrincipalInfo>>();

        /// <summary>
        /// Created on first use by GetDefaultLdapRoot and then reused as the SearchRoot of every
        /// searcher; the searchers are disposed after each query but this field keeps its entry.
        /// </summary>
        private static DirectoryEntry m_ldapRoot = null;
        /// <summary>
        /// Read once by GetCurrentDomainSid from the domain object's objectSid, then compared by
        /// IsSidFromCurrentDomain against a principal's AccountDomainSid.
        /// </summary>
        private static SecurityIdentifier m_domainSid = null;

        /// <summary>
        /// Escapes the characters that carry meaning in an LDAP filter value as a backslash plus
        /// two hex digits, so caller text can sit inside the filters built below; for example
        /// a*b(c) becomes a\2ab\28c\29.
        /// </summary>
        private static string EscapeLdap(string value)
        {
            // The backslash must be replaced first; if it were replaced later it would also hit
            // the backslashes inserted for the other characters, turning \2a into \5c2a.
            return value
                .Replace("\\", "\\5c")
                .Replace("*", "\\2a")
                .Replace("(", "\\28")
                .Replace(")", "\\29")
                .Replace("\0", "\\00");
        }

        /// <summary>
        /// Checks only the textual shape of a SID, S- followed by at least two dash-separated
        /// numbers: S-1-5 passes, while S-1 and S-1-x fail; it does not check that the SID exists
        /// or that its numbers fit their fields.
        /// </summary>
        public static bool IsId(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return false;

            return Regex.IsMatch(value, @"^S-\d+(-\d+)+$", RegexOptions.CultureInvariant);
        }

        /// <summary>
        /// Resolves an account name to its SID string by searching user objects on sAMAccountName;
        /// any failure, including a missing user, is logged and rethrown as a plain Exception
        /// carrying the Info_SysUserNotFound text.
        /// </summary>
        public static string GetIdByUserName(string userName)
        {
            try
            {
                // Because this check sits inside the try, the ArgumentNullException is caught by
                // the outer handler and reaches the caller as the generic not-found Exception.
                if (string.IsNullOrWhiteSpace(userName))
                {
                    GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, "Invalid usage: BelneLin.Security.Windows.GetIdByUserName: userName is null");
                    throw new ArgumentNullException("userName");
                }

                int idx = userName.IndexOf(@"\");
                if (idx >= 0)
                    userName = userName.Substring(idx + 1);

                // Searches the whole domain subtree for user objects with exactly that
                // sAMAccountName and loads only objectSid; because of EscapeLdap, a * in the name
                // is not a wildcard, so a*b matches only an account literally named a*b.
                using (var searcher = new DirectorySearcher(
                    GetDefaultLdapRoot(),
                    $"(&(objectClass=user)(sAMAccountName={EscapeLdap(userName)}))",
                    new[] { "objectSid" },
                    System.DirectoryServices.SearchScope.Subtree))
                {
                    // One entry is expected per account name, so paging and the size limit are set
                    // to one and results are not cached on the client.
                    searcher.PageSize = 1;
                    searcher.SizeLimit = 1;
                    searcher.CacheResults = false;

                    // start and cnt exist only for the trace in the finally block: cnt stays 0
                    // when nothing is found or the lookup throws, and becomes 1 on a hit.
                    var start = ThreadManager.SyncTime;
                    int cnt = 0;
                    try
                    {
                        var res = searcher.FindOne();
                        if (res == null)
                        {
                            // Thrown inside the inner try so the finally still traces the query;
                            // the outer handler then logs it and replaces it with an Exception
                            // carrying the same message.
                            throw new Exception(string.Format(Properties.Resources.Info_SysUserNotFound, userName));
                        }

                        cnt++;
                        // objectSid holds the binary SID; SecurityIdentifier reads it from offset
                        // 0, and Value gives the S-1-... text form.
                        return new SecurityIdentifier((byte[])res.Properties["objectSid"][0], 0).Value;
                    }
                    finally
                    {
                        // Runs on every exit path (success, not found or exception), so each
                        // executed query is traced whenever the LDAP category is enabled.
                        if (Tracer.IsTrace(c_ldap_cat))
                            Tracer.Write(c_ldap_cat, "QUERY", searcher.SearchRoot?.Path ?? "LDAP://RootDSE", string.Empty, Dump(searcher, cnt, ThreadManager.SyncTime - start));
                    }
                }
            }
            catch (Exception ex)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                // The caller sees only this message; the original exception is recorded only by
                // the log call just above.
                throw new Exception(string.Format(Properties.Resources.Info_SysUserNotFound, userName));
            }
        }

        /// <summary>
        /// Resolves a SID string to DOMAIN\sAMAccountName and refuses SIDs outside the current
        /// domain before any search is made.
        /// </summary>
        public static string GetUserNameById(string userId)
        {
            try
            {
                // An unparsable SID makes IsSidFromCurrentDomain throw inside the try, so it also
                // ends as the not-found Exception.
                if (!IsSidFromCurrentDomain(userId))
                {
                    GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, $"User (sid={userId}) is not from current domain (sid={GetCurrentDomainSid()})");
                    throw new Exception(string.Format(Properties.Resources.Info_SysUserNotFound, userId));
                }

                // SidToLdap writes the binary SID as \XX byte escapes, the form in which a binary
                // attribute such as objectSid is matched in an LDAP filter.
                using (var searcher = new DirectorySearcher(
                    GetDefaultLdapRoot(),
                    $"(&(objectClass=user)(objectSid={SidToLdap(userId)}))",
                    new[] { "sAMAccountName" },
                    SearchScope.Subtree))
                {
                    searcher.PageSize = 1;
                    searcher.SizeLimit = 1;
                    searcher.CacheResults = false;

                    var start = ThreadManager.SyncTime;
                    int cnt = 0;
                    try
                    {
                        var res = searcher.FindOne();
                        if (res == null)
                        {
                            throw new Exception(string.Format(Properties.Resources.Info_SysUserNotFound, userId));
                        }

                        cnt++;
                        var sAMAccountName = (string)res.Properties["sAMAccountName"][0];
                        // The domain prefix comes from Environment.UserDomainName, the domain of
                        // the account running this process, not from the directory entry that was
                        // found.
                        return System.Environment.UserDomainName + "\\" + sAMAccountName;
                    }
                    finally
                    {
                        if (Tracer.IsTrace(c_ldap_cat))
                            Tracer.Write(c_ldap_cat, "QUERY", searcher.SearchRoot?.Path ?? "LDAP://RootDSE", string.Empty, Dump(searcher, cnt, ThreadManager.SyncTime - start));
                    }
                }
            }
            catch (Exception ex)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                throw new Exception(string.Format(Properties.Resources.Info_SysUserNotFound, userId));
            }
        }

        /// <summary>
        /// Returns a SystemPrincipalInfo for a user SID, or null when the configuration is
        /// disabled, the SID is foreign or invalid, the user is missing, or the search fails;
        /// disabled or expired accounts are still returned, but marked invalid.
        /// </summary>
        public static SystemPrincipalInfo GetUserById(AuthApiCredentialsWindows config, string userId)
        {
            if (!config.Enabled)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, "Invalid usage: BelneLin.Security.Windows.GetUserById: configuration disabled");
                return null;
            }

            try
            {
                // Checked before searching, unlike GetUserByName, which can only check after it
                // has read the SID from the directory.
                if (!IsSidFromCurrentDomain(userId))
                {
                    GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, $"User (sid={userId}) is not from current domain (sid={GetCurrentDomainSid()})");
                    return null;
                }

                // Loads the attributes needed for the result and for the disabled and expiry
                // checks below.
                using (var searcher = new DirectorySearcher(
                    GetDefaultLdapRoot(),
                    $"(&(objectClass=user)(objectSid={SidToLdap(userId)}))",
                    new[]
                    {
                        "objectSid", "sAMAccountName", "displayName", "userAccountControl", "accountExpires"
                    },
                    SearchScope.Subtree))
                {
                    searcher.PageSize = 1;
                    searcher.SizeLimit = 1;
                    searcher.CacheResults = false;

                    var start = ThreadManager.SyncTime;
                    int cnt = 0;
                    try
                    {
                        var res = searcher.FindOne();
                        if (res == null)
                        {
                            return null;
                        }

                        cnt++;
                        string sid = new SecurityIdentifier((byte[])res.Properties["objectSid"][0], 0).Value;
                        string domain = System.Environment.UserDomainName;
                        string account = res.Properties["sAMAccountName"]?[0]?.ToString();
                        // displayName is optional; an account without one gets an empty title
                        // rather than null.
                        string title = res.Properties["displayName"]?.Count > 0 ? res.Properties["displayName"][0].ToString() : string.Empty;

                        // isValid starts true and only the checks below clear it; if reading these
                        // attributes throws, the error is logged and the user is returned with
                        // whatever isValid was set to by that point.
                        bool isValid = true;
                        try
                        {
                            if (res.Properties.Contains("userAccountControl"))
                            {
                                // userAccountControl is a bit field and only the bit tested next
                                // is used; for example 0x0202 has it set and marks the user
                                // invalid, while 0x0200 does not.
                                int uac = (int)res.Properties["userAccountControl"][0];
                                if ((uac & 0x0002) != 0) // ADS_UF_ACCOUNTDISABLE
                                {
                                    isValid = false;
                                    GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, $"User '{domain}\\{account}' disabled (uac=0x{uac.ToString("X8")})");
                                }
                            }
                            else
                            {
                                GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, $"Can't read 'userAccountControl' property for user '{domain}\\{account}'");
                            }

                            if (res.Properties.Contains("accountExpires"))
                            {
                                DateTime? expires = null;
                                if (res.Properties["accountExpires"]?.Count > 0)
                                {
                                    // accountExpires is a Windows FILETIME in UTC; 0 and
                                    // long.MaxValue are both treated as no expiry, so expires
                                    // stays null and the account never counts as expired.
                                    var raw = (long)res.Properties["accountExpires"][0];
                                    if (raw != 0 && raw != long.MaxValue)
                                    {
                                        expires = DateTime.FromFileTimeUtc(raw);
                                    }

                                    // An expiry equal to or earlier than the current UTC time
                                    // makes the account invalid; a future expiry leaves it valid.
                                    if (expires != null && expires <= DateTime.UtcNow)
                                    {
                                        isValid = false;
                                        GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, $"User '{domain}\\{account}' expired ({raw}:{expires})");
                                    }
                                }
                            }
                            else
                            {
                                GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, $"Can't read 'accountExpires' property for user '{domain}\\{account}'");
                            }
                        }
                        catch (Exception ex)
                        {
                            GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                        }

                        // The name is the current domain, a backslash and the sAMAccountName, the
                        // same shape GetUserNameById returns.
                        return new SystemPrincipalInfo(
                            isValid, sid, domain + "\\" + account, title);
                    }
                    finally
                    {
                        if (Tracer.IsTrace(c_ldap_cat))
                            Tracer.Write(c_ldap_cat, "QUERY", searcher.SearchRoot?.Path ?? "LDAP://RootDSE", string.Empty, Dump(searcher, cnt, ThreadManager.SyncTime - start));
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike GetUserNameById, failures here are logged and turned into null instead of
                // an exception.
                GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Name-based counterpart of GetUserById, with the same validity checks and result shape; a
        /// blank name throws ArgumentNullException directly, because that check comes before the
        /// try.
        /// </summary>
        public static SystemPrincipalInfo GetUserByName(AuthApiCredentialsWindows config, string userName)
        {
            if (string.IsNullOrWhiteSpace(userName))
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, $"Invalid usage: BelneLin.Security.Windows.GetUserByName: userName is null");
                throw new ArgumentNullException(nameof(userName));
            }

            // The blank-name check runs first, so a blank name throws even when the configuration
            // is disabled.
            if (!config.Enabled)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, $"Invalid usage: BelneLin.Security.Windows.GetUserByName: configuration disabled");
                return null;
            }

            try
            {
                int idx = userName.IndexOf(@"\");
                if (idx >= 0)
                    userName = userName.Substring(idx + 1);

                using (var searcher = new DirectorySearcher(
                    GetDefaultLdapRoot(),
                    $"(&(objectClass=user)(sAMAccountName={EscapeLdap(userName)}))",
                    new[]
                    {
                        "objectSid", "sAMAccountName", "displayName", "userAccountControl", "accountExpires"
                    },
                    SearchScope.Subtree))
                {
                    searcher.PageSize = 1;
                    searcher.SizeLimit = 1;
                    searcher.CacheResults = false;

                    var start = ThreadManager.SyncTime;
                    int cnt = 0;
                    try
                    {
                        var res = searcher.FindOne();
                        if (res == null)
                        {
                            return null;
                        }

                        cnt++;
                        string sid = new SecurityIdentifier((byte[])res.Properties["objectSid"][0], 0).Value;

                        // The domain check needs the SID, so it can only happen after the search;
                        // an account with this name whose SID lies outside the current domain
                        // gives null.
                        if (!IsSidFromCurrentDomain(sid))
                        {
                            GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, $"User '{userName}' (sid={sid}) is not from current domain (sid={GetCurrentDomainSid()})");
                            return null;
                        }

                        string domain = System.Environment.UserDomainName;
                        // userName is replaced with the directory's sAMAccountName, so the
                        // returned name and the log messages below use the spelling stored in the
                        // directory rather than the caller's input.
                        userName = res.Properties["sAMAccountName"]?[0]?.ToString();
                        string title = res.Properties["displayName"]?.Count > 0 ? res.Properties["displayName"][0].ToString() : string.Empty;

                        bool isValid = true;
                        try
                        {
                            if (res.Properties.Contains("userAccountControl"))
                            {
                                int uac = (int)res.Properties["userAccountControl"][0];
                                if ((uac & 0x0002) != 0) // ADS_UF_ACCOUNTDISABLE
                                {
                                    isValid = false;
                                    GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, $"User '{domain}\\{userName}' disabled (uac=0x{uac.ToString("X8")})");
                                }
                            }
                            else
                            {
                                GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, $"Can't read 'userAccountControl' property for user '{domain}\\{userName}'");
                            }

                            if (res.Properties.Contains("accountExpires"))
                            {
                                DateTime? expires = null;
                                if (res.Properties["accountExpires"]?.Count > 0)
                                {
                                    var raw = (long)res.Properties["accountExpires"][0];
                                    if (raw != 0 && raw != long.MaxValue)
                                    {
                                        expires = DateTime.FromFileTimeUtc(raw);
                                    }

                                    if (expires != null && expires <= DateTime.UtcNow)
                                    {
                                        isValid = false;
                                        GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, $"User '{domain}\\{userName}' expired ({raw}:{expires})");
                                    }
                                }
                            }
                            else
                            {
                                GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Error, $"Can't read 'accountExpires' property for user '{domain}\\{userName}'");
                            }
                        }
                        catch (Exception ex)
                        {
                            GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                        }

                        return new SystemPrincipalInfo(
                            isValid, sid, domain + "\\" + userName, title);
                    }
                    finally
                    {
                        if (Tracer.IsTrace(c_ldap_cat))
                            Tracer.Write(c_ldap_cat, "QUERY", searcher.SearchRoot?.Path ?? "LDAP://RootDSE", string.Empty, Dump(searcher, cnt, ThreadManager.SyncTime - start));
                    }
                }
            }
            catch (Exception ex)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Group counterpart of GetIdByUserName, with the same prefix stripping and single-result
        /// search and Info_SysGroupNotFound as the failure message; unlike the user version it
        /// writes no log line before throwing on a blank name.
        /// </summary>
        public static string GetIdByGroupName(string groupName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(groupName))
                {
                    // Caught by the outer handler like any other failure, so callers receive the
                    // generic not-found Exception.
                    throw new ArgumentNullException("groupName");
                }

                int idx = groupName.IndexOf(@"\");
                if (idx >= 0)
                    groupName = groupName.Substring(idx + 1);

                // Same search shape as the user lookup, but on group objects.
                using (var searcher = new DirectorySearcher(
                    GetDefaultLdapRoot(),
                    $"(&(objectClass=group)(sAMAccountName={EscapeLdap(groupName)}))",
                    new[] { "objectSid" },
                    SearchScope.Subtree))
                {
                    searcher.PageSize = 1;
                    searcher.SizeLimit = 1;
                    searcher.CacheResults = false;

                    var start = ThreadManager.SyncTime;
                    int cnt = 0;
                    try
                    {
                        var res = searcher.FindOne();
                        if (res == null)
                        {
                            throw new Exception(string.Format(Properties.Resources.Info_SysGroupNotFound, groupName));
                        }

                        cnt++;
                        return new SecurityIdentifier((byte[])res.Properties["objectSid"][0], 0).Value;
                    }
                    finally
                    {
                        if (Tracer.IsTrace(c_ldap_cat))
                            Tracer.Write(c_ldap_cat, "QUERY", searcher.SearchRoot?.Path ?? "LDAP://RootDSE", string.Empty, Dump(searcher, cnt, ThreadManager.SyncTime - start));
                    }
                }
            }
            catch (Exception ex)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                throw new Exception(string.Format(Properties.Resources.Info_SysGroupNotFound, groupName));
            }
        }

        /// <summary>
        /// Returns the bare sAMAccountName of a group SID, without the domain prefix that
        /// GetUserNameById adds.
        /// </summary>
        public static string GetGroupNameById(string groupId)
        {
            try
            {
                // A foreign SID throws without the separate error line that GetUserNameById
                // writes, though the outer catch still logs the exception itself.
                if (!IsSidFromCurrentDomain(groupId))
                    throw new Exception(string.Format(Properties.Resources.Info_SysGroupNotFound, groupId));

                using (var searcher = new DirectorySearcher(
                    GetDefaultLdapRoot(),
                    $"(&(objectClass=group)(objectSid={SidToLdap(groupId)}))",
                    new[] { "sAMAccountName" },
                    SearchScope.Subtree))
                {
                    searcher.PageSize = 1;
                    searcher.SizeLimit = 1;
                    searcher.CacheResults = false;

                    var start = ThreadManager.SyncTime;
                    int cnt = 0;
                    try
                    {
                        var res = searcher.FindOne();
                        if (res == null)
                        {
                            throw new Exception(string.Format(Properties.Resources.Info_SysGroupNotFound, groupId));
                        }

                        cnt++;
                        return (string)res.Properties["sAMAccountName"][0];
                    }
                    finally
                    {
                        if (Tracer.IsTrace(c_ldap_cat))
                            Tracer.Write(c_ldap_cat, "QUERY", searcher.SearchRoot?.Path ?? "LDAP://RootDSE", string.Empty, Dump(searcher, cnt, ThreadManager.SyncTime - start));
                    }
                }
            }
            catch (Exception ex)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                throw new Exception(string.Format(Properties.Resources.Info_SysGroupNotFound, groupId));
            }
        }

        /// <summary>
        /// Returns group details for a SID, or null. A disabled configuration, a foreign SID or a
        /// missing group gives null without a log line; exceptions are logged. Groups are always
        /// marked valid because no account-state attributes are read for them.
        /// </summary>
        public static SystemPrincipalInfo GetGroupById(AuthApiCredentialsWindows config, string groupId)
        {
            if (!config.Enabled)
                return null;

            try
            {
                if (!IsSidFromCurrentDomain(groupId))
                    return null;

                using (var searcher = new DirectorySearcher(
                    GetDefaultLdapRoot(),
                    $"(&(objectClass=group)(objectSid={SidToLdap(groupId)}))",
                    new[]
                    {
                        "objectSid", "sAMAccountName", "displayName"
                    },
                    SearchScope.Subtree))
                {
                    searcher.PageSize = 1;
                    searcher.SizeLimit = 1;
                    searcher.CacheResults = false;

                    var start = ThreadManager.SyncTime;
                    int cnt = 0;
                    try
                    {
                        var res = searcher.FindOne();
                        if (res == null)
                        {
                            return null;
                        }

                        cnt++;
                        string sid = new SecurityIdentifier((byte[])res.Properties["objectSid"][0], 0).Value;
                        string account = res.Properties["sAMAccountName"]?[0]?.ToString();
                        string title = res.Properties["displayName"]?.Count > 0 ? res.Properties["displayName"][0].ToString() : string.Empty;

                        // The account name is the bare sAMAccountName, unlike users, whose names
                        // carry the domain prefix.
                        return new SystemPrincipalInfo(true, sid, account, title);
                    }
                    finally
                    {
                        if (Tracer.IsTrace(c_ldap_cat))
                            Tracer.Write(c_ldap_cat, "QUERY", searcher.SearchRoot?.Path ?? "LDAP://RootDSE", string.Empty, Dump(searcher, cnt, ThreadManager.SyncTime - start));
                    }
                }
            }
            catch (Exception ex)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Name-based counterpart of GetGroupById; as with users, the SID domain check follows the
        /// search.
        /// </summary>
        public static SystemPrincipalInfo GetGroupByName(AuthApiCredentialsWindows config, string groupName)
        {
            if (string.IsNullOrWhiteSpace(groupName))
            {
                throw new ArgumentNullException(nameof(groupName));
            }

            if (!config.Enabled)
                return null;

            try
            {
                int idx = groupName.IndexOf(@"\");
                if (idx >= 0)
                    groupName = groupName.Substring(idx + 1);

                using (var searcher = new DirectorySearcher(
                    GetDefaultLdapRoot(),
                    $"(&(objectClass=group)(sAMAccountName={EscapeLdap(groupName)}))",
                    new[]
                    {
                        "objectSid", "sAMAccountName", "displayName"
                    },
                    SearchScope.Subtree))
                {
                    searcher.PageSize = 1;
                    searcher.SizeLimit = 1;
                    searcher.CacheResults = false;

                    var start = ThreadManager.SyncTime;
                    int cnt = 0;
                    try
                    {
                        var res = searcher.FindOne();
                        if (res == null)
                        {
                            return null;
                        }

                        cnt++;
                        string sid = new SecurityIdentifier((byte[])res.Properties["objectSid"][0], 0).Value;

                        if (!IsSidFromCurrentDomain(sid))
                            return null;

                        string account = res.Properties["sAMAccountName"]?[0]?.ToString();
                        string title = res.Properties["displayName"]?.Count > 0 ? res.Properties["displayName"][0].ToString() : string.Empty;

                        return new SystemPrincipalInfo(true, sid, account, title);
                    }
                    finally
                    {
                        if (Tracer.IsTrace(c_ldap_cat))
                            Tracer.Write(c_ldap_cat, "QUERY", searcher.SearchRoot?.Path ?? "LDAP://RootDSE", string.Empty, Dump(searcher, cnt, ThreadManager.SyncTime - start));
                    }
                }
            }
            catch (Exception ex)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                return null;
            }
        }


        /// <summary>
        /// Returns the name of the Windows identity the code is running under, in the DOMAIN\name
        /// form that WindowsIdentity reports.
        /// </summary>
        public static string GetCurrentUserName()
        {
            return System.Security.Principal.WindowsIdentity.GetCurrent().Name;
        }

        /// <summary>
        /// The SID of that same identity in S-1-... form; unlike the lookups above, it needs no
        /// directory access.
        /// </summary>
        public static string GetCurrentUserId()
        {
            return System.Security.Principal.WindowsIdentity.GetCurrent().User.Value;
        }

        /// <summary>
        /// Lists enabled, human-looking domain users through the shared users cache, optionally
        /// narrowed by a substring matched against displayName or sAMAccountName. The second Query
        /// argument is true only for an unfiltered, non-forced call; the third is true for any
        /// unfiltered call.
        /// </summary>
        public static IEnumerable<SystemPrincipalInfo> GetAllDomainUsers(AuthApiCredentialsWindows config, string filter, bool force = false)
        {
            if (!config.Enabled)
                return EnumHelper.Empty<SystemPrincipalInfo>();

            try
            {
                return m_domainUsersCache.Query(() =>
                {
                    var users = new List<SystemPrincipalInfo>();

                    // The filter combines user objects, an optional OR of two substring matches,
                    // and a clause excluding accounts whose userAccountControl has bit 2 set under
                    // the bitwise-AND matching rule; with filter ab the middle part is
                    // (|(displayName=*ab*)(sAMAccountName=*ab*)), and with a blank filter it is
                    // empty.
                    using (var searcher = new DirectorySearcher(
                        GetDefaultLdapRoot(),
                        "(&(objectClass=user)" +
                            (string.IsNullOrWhiteSpace(filter) ? string.Empty : $"(|(displayName=*{EscapeLdap(filter)}*)(sAMAccountName=*{EscapeLdap(filter)}*))") +
                            "(!(userAccountControl:1.2.840.113556.1.4.803:=2)))",
                        new[]
                        {
                            "objectSid", "sAMAccountName", "displayName", "userPrincipalName"
                        },
                        SearchScope.Subtree))
                    {
                        // Setting a page size makes the server return results in pages of 1000, so
                        // a directory with more users than one response holds is still read in
                        // full.
                        searcher.PageSize = 1000;
                        var start = BelneLin.Common.ThreadManager.SyncTime;
                        int cnt = 0;

                        try
                        {
                            // The SearchResultCollection is disposed once enumeration ends, which
                            // releases the underlying search.
                            using (var results = searcher.FindAll())
                            foreach (SearchResult result in results)
                            {
                                cnt++;
                                string sid = string.Empty;
                                // An entry without objectSid keeps an empty sid; IsRealDomainUser
                                // does not look at the sid, so such an entry can still be listed.
                                if (result.Properties["objectSid"].Count > 0)
                                {
                                    sid = new SecurityIdentifier((byte[])result.Properties["objectSid"][0], 0).ToString();
                                }

                                string title = result.Properties["displayName"].Count > 0 ? (string)result.Properties["displayName"][0] : string.Empty;
                                string account = result.Properties["sAMAccountName"].Count > 0 ? (string)result.Properties["sAMAccountName"][0] : string.Empty;
                                string upn = result.Properties["userPrincipalName"].Count > 0 ? (string)result.Properties["userPrincipalName"][0] : string.Empty;
                                string domain = System.Environment.UserDomainName;

                                // реальный пользователь только если:
                                // - UPN задан
                                // - учётка активна (уже отфильтровано UAC в LDAP-фильтре)
                                // - не учётка компьютера / системная учётка
                                if (IsRealDomainUser(sid, account, upn))
                                    users.Add(new SystemPrincipalInfo(true, sid, domain + "\\" + account, title));
                            }
                        }
                        finally
                        {
                            if (BelneLin.Logger.Tracer.IsTrace(c_ldap_cat))
                                BelneLin.Logger.Tracer.Write(c_ldap_cat, "QUERY", searcher.SearchRoot?.Path ?? "LDAP://RootDSE", string.Empty, Dump(searcher, cnt, BelneLin.Common.ThreadManager.SyncTime - start));
                        }
                    }

                    return users;
                }, (!force && string.IsNullOrWhiteSpace(filter)), string.IsNullOrWhiteSpace(filter));
            }
            catch (Exception ex)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                // With force the exception reaches the caller; otherwise, after logging, an empty
                // sequence is returned.
                if (force)
                    throw;
                return EnumHelper.Empty<SystemPrincipalInfo>();
            }
        }


        /// <summary>
        /// The rules run in order, and the first one that fails rejects the account; the sid
        /// parameter is not consulted. Example: user1 with a UPN set passes, while PC01$ is
        /// rejected by the trailing-dollar rule.
        /// </summary>
        private static bool IsRealDomainUser(string sid, string samAccountName, string userPrincipalName)
        {
            // нет логина — точно не человек
            if (string.IsNullOrEmpty(samAccountName))
                return false;

            // учётки компьютеров всегда заканчиваются на $
            if (samAccountName.EndsWith("$", StringComparison.Ordinal))
                return false;

            // системная служебная учётка
            if (string.Equals(samAccountName, "krbtgt", StringComparison.OrdinalIgnoreCase))
                return false;

            // нет UPN — вероятнее всего служебная учётка
            if (string.IsNullOrEmpty(userPrincipalName))
                return false;

            return true;
        }

        /// <summary>
        /// Adds an account-state test first: Enabled must be exactly true, so an unknown (null)
        /// state is rejected along with false.
        /// </summary>
        private static bool IsRealDomainUser(UserPrincipal user)
        {
            if (user == null || user.Enabled != true)
                return false;

            return IsRealDomainUser(
                user.Sid.Value,
                user.SamAccountName,
                user.UserPrincipalName);
        }

        /// <summary>
        /// Looks the SID up through AccountManagement in the current domain rather than by a raw
        /// LDAP search, then applies the same rules. Only IdentityNotMappedException becomes false;
        /// a malformed SID string or a failure to reach the domain propagates to the caller.
        /// </summary>
        public static bool IsRealDomainUser(string userId)
        {
            try
            {
                var sid = new SecurityIdentifier(userId);
                using (var context = new PrincipalContext(ContextType.Domain))
                {
                    UserPrincipal user = UserPrincipal.FindByIdentity(
                        context,
                        IdentityType.Sid,
                        sid.Value);

                    if (user != null)
                    {
                        return IsRealDomainUser(user);
                    }

                    return false;
                }
            }
            catch (IdentityNotMappedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Same caching and argument scheme as GetAllDomainUsers, but with no enabled-state clause,
        /// and a group is kept only when IsCustomDomainGroup accepts its SID.
        /// </summary>
        public static IEnumerable<SystemPrincipalInfo> GetAllDomainGroups(AuthApiCredentialsWindows config, string filter, bool force = false)
        {
            if (!config.Enabled)
                return EnumHelper.Empty<SystemPrincipalInfo>();

            try
            {
                return m_domainGroupsCache.Query(() =>
                {
                    var groups = new List<SystemPrincipalInfo>();

                    using (var searcher = new DirectorySearcher(
                        GetDefaultLdapRoot(),
                        string.IsNullOrWhiteSpace(filter)
                        ? "(objectClass=group)"
                        : $"(&(objectClass=group)(|(displayName=*{EscapeLdap(filter)}*)(sAMAccountName=*{EscapeLdap(filter)}*)))",
                        new[]
                        {
                            "objectSid", "sAMAccountName", "displayName"
                        },
                        SearchScope.Subtree))
                    {
                        searcher.PageSize = 1000;
                        var start = BelneLin.Common.ThreadManager.SyncTime;
                        int cnt = 0;

                        try
                        {
                            using (var results = searcher.FindAll())
                            foreach (SearchResult result in results)
                            {
                                cnt++;
                                string sid = string.Empty;
                                if (result.Properties["objectSid"].Count > 0)
                                {
                                    sid = new SecurityIdentifier((byte[])result.Properties["objectSid"][0], 0).ToString();
                                }

                                string title = result.Properties["displayName"].Count > 0 ? (string)result.Properties["displayName"][0] : string.Empty;
                                string account = result.Properties["sAMAccountName"].Count > 0 ? (string)result.Properties["sAMAccountName"][0] : string.Empty;

                                // Entries without objectSid keep an empty sid and are dropped
                                // here, because IsCustomDomainGroup rejects blank input.
                                if (IsCustomDomainGroup(sid))
                                    groups.Add(new SystemPrincipalInfo(true, sid, account, title));
                            }
                        }
                        finally
                        {
                            if (BelneLin.Logger.Tracer.IsTrace(c_ldap_cat))
                                BelneLin.Logger.Tracer.Write(c_ldap_cat, "QUERY", searcher.SearchRoot?.Path ?? "LDAP://RootDSE", string.Empty, Dump(searcher, cnt, BelneLin.Common.ThreadManager.SyncTime - start));
                        }
                    }
                    return groups;
                }, (!force && string.IsNullOrWhiteSpace(filter)), string.IsNullOrWhiteSpace(filter));
            }
            catch (Exception ex)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                if (force)
                    throw;
                return EnumHelper.Empty<SystemPrincipalInfo>();
            }
        }

        /// <summary>
        /// Returns the groups whose member attribute lists the user, cached per userId.
        /// Lookup-or-create runs under SyncRoot, so concurrent first calls for one user share a
        /// single CachedQuery; the directory query itself runs outside that lock.
        /// </summary>
        public static IEnumerable<SystemPrincipalInfo> GetUserDomainGroups(AuthApiCredentialsWindows config, string userId, bool force)
        {
            if (!config.Enabled)
                return EnumHelper.Empty<SystemPrincipalInfo>();

            CachedQuery<SystemPrincipalInfo> cache;
            using (var l = LockManager.Lock(m_userGroupsCache.SyncRoot))
            {
                if (!m_userGroupsCache.TryGetValue(userId, out cache))
                {
                    cache = new CachedQuery<SystemPrincipalInfo>(c_cache_refresh, c_api_timeout);
                    m_userGroupsCache[userId] = cache;
                }
            }

            try
            {
                // The second argument is !force and the third is always true; failures are logged
                // and give an empty sequence even when force is set.
                return cache.Query(() =>
                {
                    var groups = new List<SystemPrincipalInfo>();

                    // When the user's DN cannot be found, the lambda returns an empty list instead
                    // of querying groups.
                    string userDn = GetUserDnBySid(userId);
                    if (!string.IsNullOrEmpty(userDn))
                    {
                        // Plain equality on member matches only groups that list this DN directly,
                        // so nested membership is not followed; EscapeLdap also turns backslashes
                        // and parentheses inside the DN into filter escapes, for example CN=a\, b
                        // becomes CN=a\5c, b.
                        using (var searcher = new DirectorySearcher(
                            GetDefaultLdapRoot(),
                            $"(&(objectClass=group)(member={EscapeLdap(userDn)}))",
                            new[] { "objectSid", "cn", "displayName" },
                            SearchScope.Subtree))
                        {
                            var start = BelneLin.Common.ThreadManager.SyncTime;
                            int cnt = 0;
                            try
                            {
                                using (var results = searcher.FindAll())
                                foreach (SearchResult result in results)
                                {
                                    cnt++;
                                    var gpSid = new SecurityIdentifier((byte[])result.Properties["objectSid"][0], 0).Value;
                                    // The group name comes from cn rather than sAMAccountName,
                                    // unlike the other group lookups, and it carries no domain
                                    // prefix.
                                    var gpName = result.Properties["cn"]?[0]?.ToString();
                                    var gpTitle = result.Properties["displayName"]?.Count > 0 ? result.Properties["displayName"][0]?.ToString() : string.Empty;
                                    groups.Add(new SystemPrincipalInfo(true, gpSid, gpName, gpTitle));
                                }
                            }
                            finally
                            {
                                if (BelneLin.Logger.Tracer.IsTrace(c_ldap_cat))
                                    BelneLin.Logger.Tracer.Write(c_ldap_cat, "QUERY", searcher.SearchRoot?.Path ?? "LDAP://RootDSE", string.Empty, Dump(searcher, cnt, BelneLin.Common.ThreadManager.SyncTime - start));
                            }
                        }
                    }

                    return groups;
                }, !force, true);
            }
            catch (Exception ex)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                return EnumHelper.Empty<SystemPrincipalInfo>();
            }
        }

        /// <summary>
        /// Calls Clear on one user's cache if it exists; the entry stays in the dictionary, and an
        /// unknown userId does nothing.
        /// </summary>
        public static void ClearUserGroupsCache(string userId)
        {
            CachedQuery<SystemPrincipalInfo> cache;
            using (var l = LockManager.Lock(m_userGroupsCache.SyncRoot))
            {
                if (m_userGroupsCache.TryGetValue(userId, out cache))
                {
                    cache.Clear();
                }
            }
        }

        /// <summary>
        /// Delegates to the SID-based rule; a null group is rejected.
        /// </summary>
        private static bool IsCustomDomainGroup(GroupPrincipal group)
        {
            if (group == null)
                return false;

            return IsCustomDomainGroup(group.Sid.Value);
        }

        /// <summary>
        /// Accepts only SIDs starting with S-1-5-21- whose last component parses as an int of at
        /// least 1000. Example: S-1-5-21-1-2-3-1105 gives 1105 and passes, S-1-5-21-1-2-3-512 gives
        /// 512 and fails, and a last part too large for int fails TryParse.
        /// </summary>
        public static bool IsCustomDomainGroup(string groupId)
        {
            if (string.IsNullOrWhiteSpace(groupId))
                return false;

            // обязательно доменная
            if (!groupId.StartsWith("S-1-5-21-"))
                return false;

            // The RID is the text after the last dash; since the prefix itself ends in a dash,
            // S-1-5-21- alone gives an empty RID, which fails TryParse.
            int lastDash = groupId.LastIndexOf('-');
            if (lastDash < 0)
                return false;

            int rid;
            if (!int.TryParse(groupId.Substring(lastDash + 1), out rid))
                return false;

            // системные группы имеют RID меньше 1000
            return rid >= 1000;
        }

        private static DirectoryEntry GetDefaultLdapRoot()
        {
            if (m_ldapRoot == null)
            {
                using (DirectoryEntry root = new DirectoryEntry("LDAP://RootDSE"))
                {
                    // Value is null when the attribute is missing, so ToString throws and the
                    // exception reaches the calling lookup.
                    string defaultNamingContext = root.Properties["defaultNamingContext"].Value.ToString();
                    m_ldapRoot = new DirectoryEntry("LDAP://" + defaultNamingContext);
                }
            }
            return m_ldapRoot;
        }

        /// <summary>
        /// Finds the distinguishedName of any object with the given SID, with no objectClass
        /// restriction; returns null when nothing is found or the attribute is absent. Errors are
        /// not caught here.
        /// </summary>
        private static string GetUserDnBySid(string userSid)
        {
            using (var searcher = new DirectorySearcher(
                GetDefaultLdapRoot(),
                $"(objectSid={SidToLdap(userSid)})",
                new[] {"distinguishedName"},
                SearchScope.Subtree
            ))
            {
                searcher.PageSize = 1;
                searcher.SizeLimit = 1;
                searcher.CacheResults = false;

                var start = BelneLin.Common.ThreadManager.SyncTime;
                int cnt = 0;
                try
                {
                    var res = searcher.FindOne();
                    if (res == null || !res.Properties.Contains("distinguishedName"))
                        return null;
                    // cnt is raised only after the attribute check, so a found entry without
                    // distinguishedName is traced with a count of 0.
                    cnt++;
                    return res.Properties["distinguishedName"][0].ToString();
                }
                finally
                {
                    if (BelneLin.Logger.Tracer.IsTrace(c_ldap_cat))
                        BelneLin.Logger.Tracer.Write(c_ldap_cat, "QUERY", searcher.SearchRoot?.Path ?? "LDAP://RootDSE", string.Empty, Dump(searcher, cnt, BelneLin.Common.ThreadManager.SyncTime - start));
                }
            }
        }

        /// <summary>
        /// Compares the account-domain part of the SID with the current domain SID; for
        /// S-1-5-21-1-2-3-1105 that part is S-1-5-21-1-2-3. SIDs outside the S-1-5-21
        /// account-domain form have a null AccountDomainSid and give false, while a null or invalid
        /// string makes the SecurityIdentifier constructor throw.
        /// </summary>
        public static bool IsSidFromCurrentDomain(string sid)
        {
            var sidObj = new SecurityIdentifier(sid);
            var domainSid = GetCurrentDomainSid();
            return domainSid != null && sidObj.AccountDomainSid != null && sidObj.AccountDomainSid.Equals(domainSid);
        }

        /// <summary>
        /// Reads the domain object's objectSid once, through RootDSE's defaultNamingContext, and
        /// caches it. The field is set only after the read succeeds, so a failed read is tried
        /// again on the next call; both entries opened here are disposed.
        /// </summary>
        public static SecurityIdentifier GetCurrentDomainSid()
        {
            if (m_domainSid == null)
            {
                using (DirectoryEntry rootDse = new DirectoryEntry("LDAP://RootDSE"))
                {
                    string defaultNamingContext = rootDse.Properties["defaultNamingContext"].Value.ToString();
                    using (DirectoryEntry domainRoot = new DirectoryEntry("LDAP://" + defaultNamingContext))
                    {
                        m_domainSid = new SecurityIdentifier((byte[])domainRoot.Properties["objectSid"].Value, 0);
                    }
                }
            }

            return m_domainSid;
        }

        /// <summary>
        /// Converts a SID string to the byte-escaped form an LDAP filter needs for objectSid.
        /// Example: S-1-5-21-1-2-3-4 has five sub-authorities, so BinaryLength is 8 + 5*4 = 28 and
        /// the result is 84 characters long, starting \01\05\00\00\00\00\00\05\15\00\00\00.
        /// </summary>
        private static string SidToLdap(string sid)
        {
            SecurityIdentifier sidObj = new SecurityIdentifier(sid);
            byte[] bytes = new byte[sidObj.BinaryLength];
            sidObj.GetBinaryForm(bytes, 0);

            var sb = new StringBuilder();
            // Every byte is escaped, including printable ones, using two uppercase hex digits.
            foreach (var b in bytes)
                sb.Append('\\').Append(b.ToString("X2"));
            return sb.ToString();
        }

        /// <summary>
        /// Builds the multi-line trace text: path, scope, the filter with any SID shown in S-1-...
        /// form, the requested attributes (ALL when none were listed), the paging values, the
        /// result count and the elapsed milliseconds.
        /// </summary>
        private static string Dump(DirectorySearcher searcher, int count, TimeSpan time)
        {
            if (searcher == null)
                return string.Empty;

            // Восстанавливаем SID в фильтре
            string filterString = searcher.Filter;
            // Only filters containing objectSid= are rewritten; name-based filters appear exactly
            // as sent, including their EscapeLdap escapes.
            if (filterString.IndexOf("objectSid=", StringComparison.OrdinalIgnoreCase) >= 0)
                filterString = RestoreSidInFilter(filterString);

            string propertiesString = searcher.PropertiesToLoad.Count > 0 ? string.Join(",", searcher.PropertiesToLoad.Cast<string>()) : "ALL";

            var sb = new StringBuilder();
            sb.AppendLine("QUERY");
            sb.AppendLine("Path: " + (searcher.SearchRoot?.Path ?? "LDAP://RootDSE"));
            sb.AppendLine("Scope: " + searcher.SearchScope.ToString());
            sb.AppendLine("Filter: " + filterString);
            sb.AppendLine("Attributes: " + propertiesString);
            sb.AppendLine($"PageSize: {searcher.PageSize}");
            sb.AppendLine($"SizeLimit: {searcher.SizeLimit}");
            sb.AppendLine("RESULT");
            sb.AppendLine($"Record Count: {count}");
            // The cast truncates the elapsed time to whole milliseconds.
            sb.AppendLine($"Time: {(int)time.TotalMilliseconds} ms");
            return sb.ToString();
        }

        /// <summary>
        /// Rewrites only the first objectSid= value, reading it up to the next ')' or to the end of
        /// the string, and keeps the text on both sides unchanged; for example
        /// (&amp;(objectClass=group)(objectSid=\01\05...)) becomes
        /// (&amp;(objectClass=group)(objectSid=S-1-5-...)).
        /// </summary>
        private static string RestoreSidInFilter(string filter)
        {
            // Находим objectSid=...
            int start = filter.IndexOf("objectSid=", StringComparison.OrdinalIgnoreCase);
            if (start < 0)
                return filter; // нет SID — возвращаем как есть

            int valueStart = start + "objectSid=".Length;
            int valueEnd = filter.IndexOf(')', valueStart);
            if (valueEnd < 0)
                valueEnd = filter.Length;

            string ldapSidPart = filter.Substring(valueStart, valueEnd - valueStart);

            // Преобразуем \01\05... в человекочитаемый SID
            var sidBytes = ConverterString.HexToArray(ldapSidPart.Replace("\\", string.Empty));
            // For this constructor to succeed, the text between the markers must be a complete
            // binary SID, as SidToLdap produces.
            var sid = new System.Security.Principal.SecurityIdentifier(sidBytes, 0);
            string readableSid = sid.Value;

            // Восстанавливаем финальную строку
            return filter.Substring(0, valueStart) + readableSid + filter.Substring(valueEnd);
        }
    }
}
