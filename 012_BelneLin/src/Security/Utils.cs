using System;
using System.Security.Principal;
using BelneLin.Properties;

namespace BelneLin.Security
{
	/// <summary>
	/// Класс <see cref="Utils"/> - Набор методов по работе с системными пользователями и группами.
	/// </summary>
	public static class Utils
	{
		/// <summary>
		/// Получить SID системного пользователя по его логину.
		/// </summary>
		/// <param name="userName">Логин пользователя.</param>
		/// <returns>SID пользователя.</returns>
		public static string GetSidByUserName(string userName)
		{
			// Only IdentityNotMappedException is rewrapped with the localized message; a malformed
			// or null login and lookup failures such as SystemException pass through unchanged.
			try
			{
				var ntUser = new NTAccount(userName);
				var sid = ntUser.Translate(typeof(SecurityIdentifier));
				return sid.Value;
			}
			catch (IdentityNotMappedException)
			{
				throw new Exception(string.Format(Resources.Info_SysUserNotFound, userName));
			}
		}

		/// <summary>
		/// Получить логин системного пользователя по его SID.
		/// </summary>
		/// <param name="userSid">SID пользователя.</param>
		/// <returns>Логин пользователя.</returns>
		public static string GetUserNameBySid(string userSid)
		{
			try
			{
				// A string that is not in SID form throws ArgumentException here, before the
				// try/catch can rewrap it as "user not found".
				var sid = new SecurityIdentifier(userSid);
				var ntUser = sid.Translate(typeof(NTAccount));
				return ntUser.Value;
			}
			catch (IdentityNotMappedException)
			{
				throw new Exception(string.Format(Resources.Info_SysUserNotFound, userSid));
			}
		}

		/// <summary>
		/// Получить логин текущего пользователя системы.
		/// </summary>
		/// <returns>Логин текущего пользователя системы.</returns>
		public static string GetCurrentUserName()
		{
			// The identity is never disposed, so its token handle stays open until finalization.
			WindowsIdentity currentID = WindowsIdentity.GetCurrent();
			return currentID.Name;
		}

		/// <summary>
		/// Получить SID текущего пользователя системы.
		/// </summary>
		/// <returns>SID текущего пользователя системы.</returns>
		public static string GetCurrentUserSid()
		{
			WindowsIdentity currentID = WindowsIdentity.GetCurrent();
			// User can be null for some tokens, such as anonymous ones, so this line would then
			// throw NullReferenceException.
			return currentID.User.Value;
		}
	}
}
