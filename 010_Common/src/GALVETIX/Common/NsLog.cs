/*
 * Routes error logging through one NLog logger held in a static field, which callers may replace
 * through NsLogger so that every later ErrorLog call uses the replacement. ErrorLog packs the
 * exception and ten context values into named event properties, which NLog layouts can read by
 * name.
 */
using Galvetix.Common.User;
using System;
using NLog;

namespace Galvetix.Common
{
	public static class NsLog
	{
		private static Logger _logger = LogManager.GetCurrentClassLogger();

		public static Logger NsLogger
		{
			get { return _logger; }
			set { _logger = value; }
		}

		public static void ErrorLog(Exception ex, string prorgramId = "", string custId = "", string userId = "", string jgySeq = "",
			string KjnSeq = "", string other1 = "", string other2 = "", string other3 = "", string other4 = "", string other5 = "")
		{
			LogEventInfo logMessage = new LogEventInfo(LogLevel.Error, "", "処理中に例外が発生しました。");
			logMessage.Exception = ex;
			// An empty jgySeq is filled from UserSetting.SelectedJgy, converted with
			// NsConvert.toString.
			if (jgySeq == "")
			{
				jgySeq = NsConvert.toString(UserSetting.SelectedJgy);
			}
			logMessage.Properties["ProgramID"] = prorgramId;
			logMessage.Properties["CustomerId"] = custId;
			logMessage.Properties["UserId"] = userId;
			logMessage.Properties["JgySeq"] = jgySeq;
			logMessage.Properties["KjnSeq"] = KjnSeq;
			logMessage.Properties["Other1"] = other1;
			logMessage.Properties["Other2"] = other2;
			logMessage.Properties["Other3"] = other3;
			logMessage.Properties["Other4"] = other4;
			logMessage.Properties["Other5"] = other5;

			_logger.Log(logMessage);
		}

	}

}
