/*
 * Turns a LicenseInfo into human-readable text: a short owner and demo summary, several full
 * descriptions, and helpers for colors, dates, feature values and a version suffix. Each builder
 * reads fields from the license and asks LicenseValidator for the test result, the error text and
 * the computed expiration date. Dates are formatted with the resources culture set through
 * SetCulture, or the current UI culture when none is set. The variants differ in markup: some emit
 * <b> and <font> tags, the plain-text ones emit none, the Telerik one separates lines with <br>,
 * and the Watch ones list fewer sections. The static ViewFeaturesOnly flag is shared by all
 * callers; it hides the agent, station, peer, connection and subscriber sections in the non-Watch
 * builders unless a call passes its own value.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using GALVETIX.Time;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace GALVETIX.License
{
	/// <summary>
	/// Holds no state of its own beyond the resources culture, the ViewFeaturesOnly property and
	/// the tag regex. Every builder except GetDemoText returns string.Empty for a null license
	/// before reading any member.
	/// </summary>
	public static class LicenseViewer
	{
        /// <summary>
        /// Sets the culture on the generated resources class, which affects every later resource
        /// lookup. It also affects every date this class formats, because each ToString call passes
        /// Resources.Culture ?? CurrentUICulture. The setting is process-wide. Passing null makes
        /// dates fall back to the current UI culture again.
        /// </summary>
        public static void SetCulture(CultureInfo culture)
        {
            GALVETIX.License.Properties.Resources.Culture = culture;
        }

        /// <summary>
        /// Returns the localized demo label when LicenseValidator computes any expiration other
        /// than DateTimeEx.MinValue, and string.Empty otherwise. There is no null guard here, so a
        /// null license goes straight to CalcExpiration.
        /// </summary>
        public static string GetDemoText(LicenseInfo license)
        {
            if (LicenseValidator.CalcExpiration(license) != DateTimeEx.MinValue)
                return Properties.Resources.License_Demo;

            return string.Empty;
		}

	    /// <summary>
	    /// Puts the owner name on the first line, then the demo label when an expiration is
	    /// computed. AppendLine ends every line with a line terminator, so a license with no
	    /// computed expiration yields only the owner name plus a newline.
	    /// </summary>
	    public static string GetTypeDescription(LicenseInfo license)
	    {
	        if (license == null)
                return string.Empty;

            StringBuilder builder = new StringBuilder();

	        builder.AppendLine(license.OwnerName);

	        if (LicenseValidator.CalcExpiration(license) != DateTimeEx.MinValue)
	            builder.AppendLine(Properties.Resources.License_Demo);

            return builder.ToString();
		}

		/// <summary>
		/// Works like GetTypeDescription but escalates as the date nears. When the computed
		/// expiration is less than 14 days away, a red expiration-date line replaces the demo
		/// label.
		/// </summary>
		public static string GetShortDescription(LicenseInfo license)
        {
            if (license == null)
                return string.Empty;

			StringBuilder builder = new StringBuilder();

		    builder.AppendLine(license.OwnerName);

			DateTimeEx expirationDate = LicenseValidator.CalcExpiration(license);
			if (expirationDate != DateTimeEx.MinValue)
			{
			    // The raw TotalDays double is compared, with no truncation or clamping. An
			    // expiration 13.9 days ahead, or one already past, gives the red date line; one
			    // 14.0 days ahead falls through to the plain demo label. A past date is printed as
			    // its real value.
			    if ((expirationDate - DateTimeEx.Today).TotalDays < 14)
			        builder.AppendLine(textColor(ColorRed, Properties.Resources.License_ExpirationDate + " " + expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture)));
			    else
					builder.AppendLine(Properties.Resources.License_Demo);
			}
            
			// AppendLine is used throughout, so every line, the last one included, ends with the
			// environment line terminator.
			return builder.ToString();
		}

        /// <param name="getLicenseError">Используется для отображения всей инфы о клиенте. Переписать все методы с использованием этого параметра нет возможности и необходимости. В случае не-Null будет передавать строку с описанием ошибки и концом строки в конце (если ошибки не было, то string.Empty). LicenseInfo всегда Not-Null</param>
        /// <param name="viewFeaturesOnly">если not-null, то используется для отображения только features</param>
        public static string GetFullDescription(LicenseInfo license, bool testAvailable,
            Predicate<LicenseInfo> predicate = null, Func<LicenseInfo, string> getLicenseError = null,
            bool? viewFeaturesOnly = null)
        {
            // Builds the marked-up full description. With testAvailable it adds the live check:
            // the use/error header, the USB key or machine identifier, the current instance name
            // and a day count computed by LicenseValidator. Without it, the stored evaluation
            // values are shown as they are. predicate and getLicenseError are only passed on to
            // LicenseValidator.
            if (license == null)
                return string.Empty;
            
            StringBuilder builder = new StringBuilder();

	        if (testAvailable)
			{
				// TestLicense picks the header. On failure two red lines follow: the bold error
				// header and the text from LicenseValidator.GetLicenseError, which is where
				// getLicenseError is handed on.
				if (LicenseValidator.TestLicense(license, predicate))
				    builder.AppendLine(textBold(Properties.Resources.License_use));
				else
				{
				    builder.AppendLine(textBold(textColor(ColorRed, Properties.Resources.License_use_error)));
				    builder.AppendLine(textColor(ColorRed, LicenseValidator.GetLicenseError(license, getLicenseError)));
				}
			}
            
            // A non-blank LicenseCode is shown instead of LicenseID. A code made only of
            // whitespace counts as blank, so the ID is used.
            if (!string.IsNullOrWhiteSpace(license.LicenseCode))
                builder.AppendLine(Properties.Resources.License_ID + " " + license.LicenseCode);
            else
			    builder.AppendLine(Properties.Resources.License_ID + " " + license.LicenseID);

			if (testAvailable)
			{
				// USB-bound licenses show the key's serial number; other licenses show the value
				// of GetHardwareID. The global:: prefix is needed because inside the
				// GALVETIX.License namespace the bare name License would resolve to that
				// namespace, not to the root one.
				if (license.IsUsbLicense)
                    builder.AppendLine(Properties.Resources.USBKey_ID + " " + license.UsbSerialNumber);
			    else
                    builder.AppendLine(Properties.Resources.Hardware_ID + " " + global::License.Status.GetHardwareID(true, true, false, false));
			}

			// The creator line carries the suffix from formatVersion. For example, ProductVersion
			// "2.5" appends " A100205", and an unparsable version appends nothing.
			if (!string.IsNullOrWhiteSpace(license.LicenseCreator))
                builder.AppendLine(Properties.Resources.License_Creator + " " + license.LicenseCreator + formatVersion(license));

            // Both dates are always printed in C_DATE_FORMAT, using the resources culture or the
            // current UI culture as fallback. Neither date is checked for a default value first.
            builder.AppendLine(Properties.Resources.License_DateStart + " " + license.LicenseUpdateDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));
			builder.AppendLine(Properties.Resources.License_UpdateEnd + " " + license.ReleaseMaxDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));

			if (!string.IsNullOrWhiteSpace(license.ProductName))
                builder.AppendLine(Properties.Resources.License_Product + " " + license.ProductName);

            builder.AppendLine(Properties.Resources.License_For + " " + license.OwnerName);

			// The static current instance name appears only with testAvailable; the license's own
			// instance name always follows. An empty name shows the localized default name. A null
			// name does not match the == string.Empty test, so the concatenation prints nothing
			// after the label.
			if (testAvailable)
                builder.AppendLine(Properties.Resources.CurrentInstanceName + " " + (LicenseInfo.CurrentInstanceName == string.Empty ? Properties.Resources.InstanceName_Default : LicenseInfo.CurrentInstanceName));
			builder.AppendLine(Properties.Resources.LicenseInstanceName + " " + (license.InstanceName == string.Empty ? Properties.Resources.InstanceName_Default : license.InstanceName));

            // The demo section appears when either stored date is set, in both modes; the blank
            // line before its heading is a bare line terminator.
            if (license.EvaluationDate != null || license.ExpirationDate != null)
            {
                builder.AppendLine();

                builder.AppendLine(textBold(Properties.Resources.License_Demo));
                if (testAvailable)
                {
					DateTimeEx expirationDate = LicenseValidator.CalcExpiration(license);
					// With a live check the date comes from CalcExpiration, not from the stored
					// fields. The int cast truncates toward zero, and negative values are clamped.
					// So 20.7 days left gives 20 (green), 13.2 gives 13 (red with the day count),
					// and a past date gives 0 (red with StringHelp's text for zero days).
					int leftDays = (int)(expirationDate - DateTimeEx.Today).TotalDays;
					if (leftDays < 0)
						leftDays = 0;

				    if (leftDays < 14)
                        builder.AppendLine(textColor(ColorRed, Properties.Resources.License_ExpirationDate + " " + expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture) + " (" + StringHelp.GetLeftDaysString(leftDays) + ")"));
				    else
						builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_ExpirationDate + " " + expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture)));
				}
				else
				{
				    // Without a live check nothing is computed. The stored evaluation length is
				    // passed through the License_EvaluationTime format string, and the stored
				    // expiration date is printed; both lines are blue. If only EvaluationDate is
				    // set, the section ends after its heading.
				    if (license.EvaluationTime != null)
                        builder.AppendLine(textColor(ColorBlue, string.Format(Properties.Resources.License_EvaluationTime, license.EvaluationTime.Value)));
				    if (license.ExpirationDate != null)
                        builder.AppendLine(textColor(ColorBlue, Properties.Resources.License_ExpirationDate + " " + license.ExpirationDate.Value.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture)));
				}
			}

            // Every limit below follows one pattern. When its Use flag is set, the value or list
            // is shown in green, with list items tab-indented on their own lines. Otherwise the
            // label is followed by the localized AnyHK or AnyNumber text.
            builder.AppendLine();
            builder.AppendLine(textBold(Properties.Resources.License_ServerLimitations));
            
            if (license.UseServerHardwares)
            {
                builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_ServerKeys));
                foreach (var hw in license.ServerHardwares)
                    builder.AppendLine("\t" + textColor(ColorGreen, hw));
            }
            else
                builder.AppendLine(Properties.Resources.License_ServerKeys + " " + Properties.Resources.License_AnyHK);

			// A non-null viewFeaturesOnly overrides the shared ViewFeaturesOnly property for this
			// call only; the property itself is not changed.
			var featuresOnly = viewFeaturesOnly == null ? ViewFeaturesOnly : viewFeaturesOnly.Value;
			// When set, the agent, station, peer, connection and subscriber sections are skipped
			// entirely, headings included. The server section above and the feature list below are
			// printed either way.
			if (!featuresOnly)
			{
			    if (license.UseAgentCount)
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_RemoteAgentConnections + " " + license.AgentCount));
			    else
                    builder.AppendLine(Properties.Resources.License_RemoteAgentConnections + " " + Properties.Resources.License_AnyNumber);

			    if (license.UseSystemTypes)
			    {
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_SystemTypes));
                    // Each system type becomes one tab-indented green line, using the text from
                    // ToDisplay.
                    foreach (var stype in license.SystemTypes)
                        builder.AppendLine("\t" + textColor(ColorGreen, stype.ToDisplay()));
			    }
			    else
                    builder.AppendLine(Properties.Resources.License_SystemTypes + " " + Properties.Resources.License_AnyNumber);

                builder.AppendLine();
                // A blank line and a bold heading open each group inside this block, so hiding the
                // block also removes all of these headings.
                builder.AppendLine(textBold(Properties.Resources.License_AgentLimitations));

			    if (license.UseAgentHardwares)
			    {
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_AgentKeys));
                    foreach (var hw in license.AgentHardwares)
                        builder.AppendLine("\t" + textColor(ColorGreen, hw));
			    }
			    else
                    builder.AppendLine(Properties.Resources.License_AgentKeys + " " + Properties.Resources.License_AnyHK);

			    if (license.UseStationCount)
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_MasterCount + " " + license.StationCount));
			    else
                    builder.AppendLine(Properties.Resources.License_MasterCount + " " + Properties.Resources.License_AnyNumber);

			    // An unrestricted station serial list uses the AnyNumber text, while the
			    // unrestricted agent keys above use AnyHK.
			    if (license.UseStationSerials)
			    {
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_MasterSerials));
                    foreach (var hw in license.StationSerials)
                        builder.AppendLine("\t" + textColor(ColorGreen, hw));
			    }
			    else
                    builder.AppendLine(Properties.Resources.License_MasterSerials + " " + Properties.Resources.License_AnyNumber);

				if (license.UsePeersCount)
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_PeerCount + " " + license.PeersCount));
			    else
                    builder.AppendLine(Properties.Resources.License_PeerCount + " " + Properties.Resources.License_AnyNumber);

				if (license.UsePeerSerials)
				{
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_PeerSerials));
                    foreach (var hw in license.PeerSerials)
                        builder.AppendLine("\t" + textColor(ColorGreen, hw));
				}
				else
                    builder.AppendLine(Properties.Resources.License_PeerSerials + " " + Properties.Resources.License_AnyNumber);

                builder.AppendLine();
                builder.AppendLine(textBold(Properties.Resources.License_ConnectionLimits));

			    if (license.UseDispatcherCount)
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_RemoteDispatchConnections + " " + license.DispatcherCount));
			    else
                    builder.AppendLine(Properties.Resources.License_RemoteDispatchConnections + " " + Properties.Resources.License_AnyNumber);

                if (license.UseUserCount)
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_RemoteDispatchAccounts + " " + license.UserCount));
			    else
                    builder.AppendLine(Properties.Resources.License_RemoteDispatchAccounts + " " + Properties.Resources.License_AnyNumber);

                builder.AppendLine();
                builder.AppendLine(textBold(Properties.Resources.License_SubscriberLimitations));

                if (license.UseAbonentCount)
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_NumberOfSubscribers + " " + license.AbonentCount));
			    else
					builder.AppendLine(Properties.Resources.License_NumberOfSubscribers + " " + Properties.Resources.License_AnyNumber);
			}

            builder.AppendLine();
            builder.AppendLine(textBold(Properties.Resources.License_Features));
            // Only features whose value is true are listed. Each key is matched to AllFeatures by
            // name, ignoring case under the current culture, to get its caption; a key with no
            // match is skipped with no line. A non-Bool feature with data prints ": " followed by
            // DisplayData's text, so an Integer feature with Data 5 prints "Caption: 5". A Bool
            // feature, or one whose Data is null, prints only its caption, which also keeps null
            // away from DisplayData.
            foreach (KeyValuePair<string, LicenseFeatureValue> pair in license.Features)
            {
                if (pair.Value.Value)
                {
                    var licenseFeature = license.AllFeatures.Find(item1 => item1.Name.Equals(pair.Key, StringComparison.CurrentCultureIgnoreCase));
                    if (licenseFeature != null)
                    {
                        if (pair.Value.DataType != FeatureDataTypes.Bool && pair.Value.Data != null)
                            builder.AppendLine(licenseFeature.Caption + ": " + DisplayData(pair.Value));
                        else
                            builder.AppendLine(licenseFeature.Caption);
                    }
                }
            }

            return builder.ToString();
		}

        /// <param name="getLicenseError">Используется для отображения всей инфы о клиенте. Переписать все методы с использованием этого параметра нет возможности и необходимости. В случае не-Null будет передавать строку с описанием ошибки и концом строки в конце (если ошибки не было, то string.Empty). LicenseInfo всегда Not-Null</param>
        public static string GetWatchFullDescription(LicenseInfo license, bool testAvailable, Predicate<LicenseInfo> predicate = null, Func<LicenseInfo, string> getLicenseError = null)
        {
            // Uses the same marked-up layout as the extended GetFullDescription up to the server
            // section. It leaves out the instance names, the agent count, the system types and
            // every section that ViewFeaturesOnly controls, whatever the flag's value. The feature
            // list follows directly after the server keys.
            if (license == null)
                return string.Empty;
            
            StringBuilder builder = new StringBuilder();

	        if (testAvailable)
			{
				if (LicenseValidator.TestLicense(license, predicate))
				    builder.AppendLine(textBold(Properties.Resources.License_use));
				else
				{
				    builder.AppendLine(textBold(textColor(ColorRed, Properties.Resources.License_use_error)));
				    // On a failed check the error text is added in red without bold, directly
				    // under the bold red header.
				    builder.AppendLine(textColor(ColorRed, LicenseValidator.GetLicenseError(license, getLicenseError)));
				}
			}

            if (!string.IsNullOrWhiteSpace(license.LicenseCode))
                builder.AppendLine(Properties.Resources.License_ID + " " + license.LicenseCode);
            else
			    builder.AppendLine(Properties.Resources.License_ID + " " + license.LicenseID);

			if (testAvailable)
			{
				// The identifier line is printed only with a live check, as in the extended
				// GetFullDescription.
				if (license.IsUsbLicense)
                    builder.AppendLine(Properties.Resources.USBKey_ID + " " + license.UsbSerialNumber);
			    else
                    builder.AppendLine(Properties.Resources.Hardware_ID + " " + global::License.Status.GetHardwareID(true, true, false, false));
			}

			if (!string.IsNullOrWhiteSpace(license.LicenseCreator))
                builder.AppendLine(Properties.Resources.License_Creator + " " + license.LicenseCreator + formatVersion(license));

            builder.AppendLine(Properties.Resources.License_DateStart + " " + license.LicenseUpdateDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));
			builder.AppendLine(Properties.Resources.License_UpdateEnd + " " + license.ReleaseMaxDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));

			if (!string.IsNullOrWhiteSpace(license.ProductName))
                builder.AppendLine(Properties.Resources.License_Product + " " + license.ProductName);

            builder.AppendLine(Properties.Resources.License_For + " " + license.OwnerName);

            // The demo section follows the same two modes: with a live check the remaining days
            // are computed, clamped and colored; without it the stored values are shown in blue.
            if (license.EvaluationDate != null || license.ExpirationDate != null)
            {
                builder.AppendLine();

                builder.AppendLine(textBold(Properties.Resources.License_Demo));
                if (testAvailable)
                {
					DateTimeEx expirationDate = LicenseValidator.CalcExpiration(license);
					// The truncation and clamp match the other builders. For example, -4.5 days
					// casts to -4, which is then clamped to 0.
					int leftDays = (int)(expirationDate - DateTimeEx.Today).TotalDays;
					if (leftDays < 0)
						leftDays = 0;

				    if (leftDays < 14)
                        builder.AppendLine(textColor(ColorRed, Properties.Resources.License_ExpirationDate + " " + expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture) + " (" + StringHelp.GetLeftDaysString(leftDays) + ")"));
				    else
						builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_ExpirationDate + " " + expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture)));
				}
				else
				{
				    if (license.EvaluationTime != null)
                        builder.AppendLine(textColor(ColorBlue, string.Format(Properties.Resources.License_EvaluationTime, license.EvaluationTime.Value)));
				    if (license.ExpirationDate != null)
                        builder.AppendLine(textColor(ColorBlue, Properties.Resources.License_ExpirationDate + " " + license.ExpirationDate.Value.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture)));
				}
			}

            builder.AppendLine();
            builder.AppendLine(textBold(Properties.Resources.License_ServerLimitations));

            if (license.UseServerHardwares)
            {
                builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_ServerKeys));
                foreach (string hw in license.ServerHardwares)
                    builder.AppendLine("\t" + textColor(ColorGreen, hw));
            }
            else
                builder.AppendLine(Properties.Resources.License_ServerKeys + " " + Properties.Resources.License_AnyHK);
            
            builder.AppendLine();
            builder.AppendLine(textBold(Properties.Resources.License_Features));
            // Feature lines use the same lookup and formatting as the other builders. Expired
            // features get no mark here.
            foreach (KeyValuePair<string, LicenseFeatureValue> pair in license.Features)
            {
                if (pair.Value.Value)
                {
                    var licenseFeature = license.AllFeatures.Find(item1 => item1.Name.Equals(pair.Key, StringComparison.CurrentCultureIgnoreCase));
                    if (licenseFeature != null)
                    {
                        if (pair.Value.DataType != FeatureDataTypes.Bool && pair.Value.Data != null)
                            builder.AppendLine(licenseFeature.Caption + ": " + DisplayData(pair.Value));
                        else
                            builder.AppendLine(licenseFeature.Caption);
                    }
                }
            }

            return builder.ToString();
		}

        /// <param name="getLicenseError">Используется для отображения всей инфы о клиенте. Переписать все методы с использованием этого параметра нет возможности и необходимости. В случае не-Null будет передавать строку с описанием ошибки и концом строки в конце (если ошибки не было, то string.Empty). LicenseInfo всегда Not-Null</param>
        public static string GetPlainTextFullDescription(LicenseInfo license, bool testAvailable, 
            Predicate<LicenseInfo> predicate = null, Func<LicenseInfo, string> getLicenseError = null)
		{
            // Builds a plain-text version of the extended GetFullDescription, with the same
            // sections and conditions but no <b> or <font> tags. This overload takes no
            // viewFeaturesOnly argument and reads only the shared ViewFeaturesOnly property.
            if (license == null)
                return string.Empty;
            
            StringBuilder builder = new StringBuilder();

	        if (testAvailable)
			{
				if (LicenseValidator.TestLicense(license, predicate))
				    builder.AppendLine(Properties.Resources.License_use);
				else
				{
				    builder.AppendLine(Properties.Resources.License_use_error);
				    // The error text from LicenseValidator is added as its own line, without
				    // color.
				    builder.AppendLine(LicenseValidator.GetLicenseError(license, getLicenseError));
				}
			}

            if (!string.IsNullOrWhiteSpace(license.LicenseCode))
                builder.AppendLine(Properties.Resources.License_ID + " " + license.LicenseCode);
            else
			    builder.AppendLine(Properties.Resources.License_ID + " " + license.LicenseID);

			if (testAvailable)
			{
				if (license.IsUsbLicense)
                    builder.AppendLine(Properties.Resources.USBKey_ID + " " + license.UsbSerialNumber);
			    else
                    builder.AppendLine(Properties.Resources.Hardware_ID + " " + global::License.Status.GetHardwareID(true, true, false, false));
			}

			if (!string.IsNullOrWhiteSpace(license.LicenseCreator))
                builder.AppendLine(Properties.Resources.License_Creator + " " + license.LicenseCreator + formatVersion(license));

            builder.AppendLine(Properties.Resources.License_DateStart + " " + license.LicenseUpdateDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));
			builder.AppendLine(Properties.Resources.License_UpdateEnd + " " + license.ReleaseMaxDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));

			if (!string.IsNullOrWhiteSpace(license.ProductName))
                builder.AppendLine(Properties.Resources.License_Product + " " + license.ProductName);

            builder.AppendLine(Properties.Resources.License_For + " " + license.OwnerName);

			if (testAvailable)
                builder.AppendLine(Properties.Resources.CurrentInstanceName + " " + (LicenseInfo.CurrentInstanceName == string.Empty ? Properties.Resources.InstanceName_Default : LicenseInfo.CurrentInstanceName));
			builder.AppendLine(Properties.Resources.LicenseInstanceName + " " + (license.InstanceName == string.Empty ? Properties.Resources.InstanceName_Default : license.InstanceName));
			
			if (license.EvaluationDate != null || license.ExpirationDate != null)
            {
                builder.AppendLine();

                builder.AppendLine(Properties.Resources.License_Demo);
                if (testAvailable)
                {
					DateTimeEx expirationDate = LicenseValidator.CalcExpiration(license);
					int leftDays = (int)(expirationDate - DateTimeEx.Today).TotalDays;
					if (leftDays < 0)
						leftDays = 0;

				    // The truncate-and-clamp rule is the same as in the marked-up version. With no
				    // color available, only the day-count suffix marks the under-14-days case.
				    if (leftDays < 14)
                        builder.AppendLine(Properties.Resources.License_ExpirationDate + " " + expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture) + " (" + StringHelp.GetLeftDaysString(leftDays) + ")");
				    else
						builder.AppendLine(Properties.Resources.License_ExpirationDate + " " + expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));
				}
				else
				{
				    if (license.EvaluationTime != null)
                        builder.AppendLine(string.Format(Properties.Resources.License_EvaluationTime, license.EvaluationTime.Value));
				    if (license.ExpirationDate != null)
                        builder.AppendLine(Properties.Resources.License_ExpirationDate + " " + license.ExpirationDate.Value.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));
				}
			}

            builder.AppendLine();
            builder.AppendLine(Properties.Resources.License_ServerLimitations);
            
            if (license.UseServerHardwares)
            {
                builder.AppendLine(Properties.Resources.License_ServerKeys);
                foreach (var hw in license.ServerHardwares)
                    builder.AppendLine("\t" + hw);
            }
            else
                builder.AppendLine(Properties.Resources.License_ServerKeys + " " + Properties.Resources.License_AnyHK);

			// Only the shared property controls this block; this overload has no per-call
			// override.
			if (!ViewFeaturesOnly)
			{
			    if (license.UseAgentCount)
                    builder.AppendLine(Properties.Resources.License_RemoteAgentConnections + " " + license.AgentCount);
			    else
                    builder.AppendLine(Properties.Resources.License_RemoteAgentConnections + " " + Properties.Resources.License_AnyNumber);

			    if (license.UseSystemTypes)
			    {
                    builder.AppendLine(Properties.Resources.License_SystemTypes);
                    foreach (var stype in license.SystemTypes)
                        builder.AppendLine("\t" + stype.ToDisplay());
			    }
			    else
                    builder.AppendLine(Properties.Resources.License_SystemTypes + " " + Properties.Resources.License_AnyNumber);

                builder.AppendLine();
                builder.AppendLine(Properties.Resources.License_AgentLimitations);

			    if (license.UseAgentHardwares)
			    {
                    builder.AppendLine(Properties.Resources.License_AgentKeys);
                    foreach (var hw in license.AgentHardwares)
                        builder.AppendLine("\t" + hw);
			    }
			    else
                    builder.AppendLine(Properties.Resources.License_AgentKeys + " " + Properties.Resources.License_AnyHK);

			    if (license.UseStationCount)
                    builder.AppendLine(Properties.Resources.License_MasterCount + " " + license.StationCount);
			    else
                    builder.AppendLine(Properties.Resources.License_MasterCount + " " + Properties.Resources.License_AnyNumber);

			    if (license.UseStationSerials)
			    {
                    builder.AppendLine(Properties.Resources.License_MasterSerials);
                    foreach (var hw in license.StationSerials)
                        builder.AppendLine("\t" + hw);
			    }
			    else
                    builder.AppendLine(Properties.Resources.License_MasterSerials + " " + Properties.Resources.License_AnyNumber);

				if (license.UsePeersCount)
                    builder.AppendLine(Properties.Resources.License_PeerCount + " " + license.PeersCount);
			    else
                    builder.AppendLine(Properties.Resources.License_PeerCount + " " + Properties.Resources.License_AnyNumber);

				if (license.UsePeerSerials)
				{
                    builder.AppendLine(Properties.Resources.License_PeerSerials);
                    foreach (var hw in license.PeerSerials)
                        builder.AppendLine("\t" + hw);
				}
				else
                    builder.AppendLine(Properties.Resources.License_PeerSerials + " " + Properties.Resources.License_AnyNumber);

                builder.AppendLine();
                builder.AppendLine(Properties.Resources.License_ConnectionLimits);

			    if (license.UseDispatcherCount)
                    builder.AppendLine(Properties.Resources.License_RemoteDispatchConnections + " " + license.DispatcherCount);
			    else
                    builder.AppendLine(Properties.Resources.License_RemoteDispatchConnections + " " + Properties.Resources.License_AnyNumber);

                if (license.UseUserCount)
                    builder.AppendLine(Properties.Resources.License_RemoteDispatchAccounts + " " + license.UserCount);
			    else
                    builder.AppendLine(Properties.Resources.License_RemoteDispatchAccounts + " " + Properties.Resources.License_AnyNumber);

                builder.AppendLine();
                builder.AppendLine(Properties.Resources.License_SubscriberLimitations);

                if (license.UseAbonentCount)
                    builder.AppendLine(Properties.Resources.License_NumberOfSubscribers + " " + license.AbonentCount);
			    else
					builder.AppendLine(Properties.Resources.License_NumberOfSubscribers + " " + Properties.Resources.License_AnyNumber);
			}

            builder.AppendLine();
            builder.AppendLine(Properties.Resources.License_Features);
            // Features are listed by the common rule: true value, caption found in AllFeatures,
            // and ": " plus the data text when non-Bool data is present.
            foreach (KeyValuePair<string, LicenseFeatureValue> pair in license.Features)
            {
                if (pair.Value.Value)
                {
                    var licenseFeature = license.AllFeatures.Find(item1 => item1.Name.Equals(pair.Key, StringComparison.CurrentCultureIgnoreCase));
                    if (licenseFeature != null)
                    {
                        if (pair.Value.DataType != FeatureDataTypes.Bool && pair.Value.Data != null)
                            builder.AppendLine(licenseFeature.Caption + ": " + DisplayData(pair.Value));
                        else
                            builder.AppendLine(licenseFeature.Caption);
                    }
                }
            }

            return builder.ToString();
		}

        /// <param name="getLicenseError">Используется для отображения всей инфы о клиенте. Переписать все методы с использованием этого параметра нет возможности и необходимости. В случае не-Null будет передавать строку с описанием ошибки и концом строки в конце (если ошибки не было, то string.Empty). LicenseInfo всегда Not-Null</param>
        public static string GetWatchPlainTextFullDescription(LicenseInfo license, bool testAvailable, 
            Predicate<LicenseInfo> predicate = null, Func<LicenseInfo, string> getLicenseError = null)
        {
            // Builds a plain-text version of the live-check Watch builder: header, identifiers,
            // dates, owner, demo section, server keys and enabled features, with no tags. It never
            // reads ViewFeaturesOnly.
            if (license == null)
                return string.Empty;
            
            StringBuilder builder = new StringBuilder();

			if (testAvailable)
			{
				if (LicenseValidator.TestLicense(license, predicate))
				    builder.AppendLine(Properties.Resources.License_use);
				else
				{
				    builder.AppendLine(Properties.Resources.License_use_error);
				    builder.AppendLine(LicenseValidator.GetLicenseError(license, getLicenseError));
				}
			}

            if (!string.IsNullOrWhiteSpace(license.LicenseCode))
                builder.AppendLine(Properties.Resources.License_ID + " " + license.LicenseCode);
            else
			    builder.AppendLine(Properties.Resources.License_ID + " " + license.LicenseID);

				// The identifier line depends on testAvailable exactly as in the other live-check
				// builders.
				if (testAvailable)
				{
					if (license.IsUsbLicense)
                    builder.AppendLine(Properties.Resources.USBKey_ID + " " + license.UsbSerialNumber);
				    else
                    builder.AppendLine(Properties.Resources.Hardware_ID + " " + global::License.Status.GetHardwareID(true, true, false, false));
				}

			if (!string.IsNullOrWhiteSpace(license.LicenseCreator))
                builder.AppendLine(Properties.Resources.License_Creator + " " + license.LicenseCreator + formatVersion(license));

            builder.AppendLine(Properties.Resources.License_DateStart + " " + license.LicenseUpdateDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));
			builder.AppendLine(Properties.Resources.License_UpdateEnd + " " + license.ReleaseMaxDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));

			if (!string.IsNullOrWhiteSpace(license.ProductName))
                builder.AppendLine(Properties.Resources.License_Product + " " + license.ProductName);

            builder.AppendLine(Properties.Resources.License_For + " " + license.OwnerName);

            if (license.EvaluationDate != null || license.ExpirationDate != null)
            {
                builder.AppendLine();

                builder.AppendLine(Properties.Resources.License_Demo);
                if (testAvailable)
                {
					DateTimeEx expirationDate = LicenseValidator.CalcExpiration(license);
					int leftDays = (int)(expirationDate - DateTimeEx.Today).TotalDays;
					if (leftDays < 0)
						leftDays = 0;

				    // With 14 or more days left, only the date is printed, without a day count.
				    if (leftDays < 14)
                        builder.AppendLine(Properties.Resources.License_ExpirationDate + " " + expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture) + " (" + StringHelp.GetLeftDaysString(leftDays) + ")");
				    else
						builder.AppendLine(Properties.Resources.License_ExpirationDate + " " + expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));
				}
				else
				{
				    if (license.EvaluationTime != null)
                        builder.AppendLine(string.Format(Properties.Resources.License_EvaluationTime, license.EvaluationTime.Value));
				    if (license.ExpirationDate != null)
                        builder.AppendLine(Properties.Resources.License_ExpirationDate + " " + license.ExpirationDate.Value.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));
				}
			}

            builder.AppendLine();
            builder.AppendLine(Properties.Resources.License_ServerLimitations);

            if (license.UseServerHardwares)
            {
                builder.AppendLine(Properties.Resources.License_ServerKeys);
                foreach (string hw in license.ServerHardwares)
                    builder.AppendLine("\t" + hw);
            }
            else
                builder.AppendLine(Properties.Resources.License_ServerKeys + " " + Properties.Resources.License_AnyHK);

            builder.AppendLine();
            builder.AppendLine(Properties.Resources.License_Features);
            // Feature captions are looked up case-insensitively. A feature in Features with no
            // entry in AllFeatures leaves no trace in the output.
            foreach (KeyValuePair<string, LicenseFeatureValue> pair in license.Features)
            {
                if (pair.Value.Value)
                {
                    var licenseFeature = license.AllFeatures.Find(item1 => item1.Name.Equals(pair.Key, StringComparison.CurrentCultureIgnoreCase));
                    if (licenseFeature != null)
                    {
                        if (pair.Value.DataType != FeatureDataTypes.Bool && pair.Value.Data != null)
                            builder.AppendLine(licenseFeature.Caption + ": " + DisplayData(pair.Value));
                        else
                            builder.AppendLine(licenseFeature.Caption);
                    }
                }
            }

            return builder.ToString();
        }

        public static string GetFullDescription(LicenseInfo license)
		{
            // Builds the marked-up description without a live check: there is no use/error header,
            // identifier line or instance name. The demo section still asks LicenseValidator for
            // the expiration date, so the days are computed and colored in every case. The stored
            // EvaluationTime is not shown.
            if (license == null)
                return string.Empty;

            StringBuilder builder = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(license.LicenseCode))
                builder.AppendLine(Properties.Resources.License_ID + " " + license.LicenseCode);
            else
			    builder.AppendLine(Properties.Resources.License_ID + " " + license.LicenseID);

			if (!string.IsNullOrWhiteSpace(license.LicenseCreator))
                builder.AppendLine(Properties.Resources.License_Creator + " " + license.LicenseCreator + formatVersion(license));

            builder.AppendLine(Properties.Resources.License_DateStart + " " + license.LicenseUpdateDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));
			builder.AppendLine(Properties.Resources.License_UpdateEnd + " " + license.ReleaseMaxDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));

			if (!string.IsNullOrWhiteSpace(license.ProductName))
                builder.AppendLine(Properties.Resources.License_Product + " " + license.ProductName);

            builder.AppendLine(Properties.Resources.License_For + " " + license.OwnerName);

            if (license.EvaluationDate != null || license.ExpirationDate != null)
            {
                builder.AppendLine();

                builder.AppendLine(textBold(Properties.Resources.License_Demo));
				// The 14-day threshold and the clamp are the same as elsewhere. For example, 3.8
				// days left truncates to 3 and is printed in red with the day count.
				DateTimeEx expirationDate = LicenseValidator.CalcExpiration(license);
				int leftDays = (int)(expirationDate - DateTimeEx.Today).TotalDays;
                if (leftDays < 0)
                    leftDays = 0;

			    if (leftDays < 14)
                    builder.AppendLine(textColor(ColorRed, Properties.Resources.License_ExpirationDate + " " + expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture) + " (" + StringHelp.GetLeftDaysString(leftDays) + ")"));
			    else
					builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_ExpirationDate + " " + expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture)));
			}

            builder.AppendLine();
            builder.AppendLine(textBold(Properties.Resources.License_ServerLimitations));
            
            if (license.UseServerHardwares)
            {
                builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_ServerKeys));
                foreach (var hw in license.ServerHardwares)
                    builder.AppendLine("\t" + textColor(ColorGreen, hw));
            }
            else
                builder.AppendLine(Properties.Resources.License_ServerKeys + " " + Properties.Resources.License_AnyHK);

			// The shared property alone decides whether the agent, station, peer, connection and
			// subscriber sections appear.
			if (!ViewFeaturesOnly)
			{
			    if (license.UseAgentCount)
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_RemoteAgentConnections + " " + license.AgentCount));
			    else
                    builder.AppendLine(Properties.Resources.License_RemoteAgentConnections + " " + Properties.Resources.License_AnyNumber);

			    if (license.UseSystemTypes)
			    {
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_SystemTypes));
                    foreach (var stype in license.SystemTypes)
                        builder.AppendLine("\t" + textColor(ColorGreen, stype.ToDisplay()));
			    }
			    else
                    builder.AppendLine(Properties.Resources.License_SystemTypes + " " + Properties.Resources.License_AnyNumber);

                builder.AppendLine();
                builder.AppendLine(textBold(Properties.Resources.License_AgentLimitations));

			    if (license.UseAgentHardwares)
			    {
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_AgentKeys));
                    foreach (var hw in license.AgentHardwares)
                        builder.AppendLine("\t" + textColor(ColorGreen, hw));
			    }
			    else
                    builder.AppendLine(Properties.Resources.License_AgentKeys + " " + Properties.Resources.License_AnyHK);

			    if (license.UseStationCount)
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_MasterCount + " " + license.StationCount));
			    else
                    builder.AppendLine(Properties.Resources.License_MasterCount + " " + Properties.Resources.License_AnyNumber);

			    if (license.UseStationSerials)
			    {
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_MasterSerials));
                    foreach (var hw in license.StationSerials)
                        builder.AppendLine("\t" + textColor(ColorGreen, hw));
			    }
			    else
                    builder.AppendLine(Properties.Resources.License_MasterSerials + " " + Properties.Resources.License_AnyNumber);

				if (license.UsePeersCount)
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_PeerCount + " " + license.PeersCount));
			    else
                    builder.AppendLine(Properties.Resources.License_PeerCount + " " + Properties.Resources.License_AnyNumber);

				if (license.UsePeerSerials)
				{
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_PeerSerials));
                    foreach (var hw in license.PeerSerials)
                        builder.AppendLine("\t" + textColor(ColorGreen, hw));
				}
				else
                    builder.AppendLine(Properties.Resources.License_PeerSerials + " " + Properties.Resources.License_AnyNumber);

                builder.AppendLine();
                builder.AppendLine(textBold(Properties.Resources.License_ConnectionLimits));

			    if (license.UseDispatcherCount)
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_RemoteDispatchConnections + " " + license.DispatcherCount));
			    else
                    builder.AppendLine(Properties.Resources.License_RemoteDispatchConnections + " " + Properties.Resources.License_AnyNumber);

                if (license.UseUserCount)
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_RemoteDispatchAccounts + " " + license.UserCount));
			    else
                    builder.AppendLine(Properties.Resources.License_RemoteDispatchAccounts + " " + Properties.Resources.License_AnyNumber);

                builder.AppendLine();
                builder.AppendLine(textBold(Properties.Resources.License_SubscriberLimitations));

                if (license.UseAbonentCount)
                    builder.AppendLine(textColor(ColorGreen, Properties.Resources.License_NumberOfSubscribers + " " + license.AbonentCount));
			    else
					builder.AppendLine(Properties.Resources.License_NumberOfSubscribers + " " + Properties.Resources.License_AnyNumber);
			}

            builder.AppendLine();
            builder.AppendLine(textBold(Properties.Resources.License_Features));
            foreach (KeyValuePair<string, LicenseFeatureValue> pair in license.Features)
            {
                if (pair.Value.Value)
                {
                    var licenseFeature = license.AllFeatures.Find(item1 => item1.Name.Equals(pair.Key, StringComparison.CurrentCultureIgnoreCase));
                    if (licenseFeature != null)
                    {
                        string text;
                        if (pair.Value.DataType != FeatureDataTypes.Bool && pair.Value.Data != null)
                            text = licenseFeature.Caption + ": " + DisplayData(pair.Value);
                        else
                            text = licenseFeature.Caption;
                        // Only this overload and GetPlainTextFullDescription(license) mark expired
                        // features. Here the whole line, caption, data and the localized expired
                        // word in parentheses, is red.
                        if (pair.Value.IsExpired)
                            builder.AppendLine(textColor(ColorRed, text + " (" + Properties.Resources.Name_Expired + ")"));
                        else
                            builder.AppendLine(text);
                    }
                }
            }

            return builder.ToString();
		}

		public static string GetFullDescriptionTelerik(LicenseInfo license)
        {
            // Builds an HTML-style variant that uses the constant <br> as its line separator.
            // Colors are written as named red or green in double-quoted font attributes, not as
            // the hex codes that textColor produces. The first blocks still use AppendLine, which
            // adds an environment line terminator after the <br>-led text; from the server limits
            // onward Append is used, so only <br> tags separate lines there.
            if (license == null)
                return string.Empty;
            
            StringBuilder builder = new StringBuilder();
			// Each segment starts with this tag, so it opens a new rendered line.
			const string newLine = "<br>";

            if (!string.IsNullOrWhiteSpace(license.LicenseCode))
                builder.AppendLine(Properties.Resources.License_ID + " " + license.LicenseCode);
            else
			    builder.AppendLine(Properties.Resources.License_ID + " " + license.LicenseID);

			// Here the two dates are part of the creator block, so they appear only when
			// LicenseCreator is non-blank.
			if (!string.IsNullOrWhiteSpace(license.LicenseCreator))
                builder.AppendLine(
                    newLine + Properties.Resources.License_Creator + " " + license.LicenseCreator + formatVersion(license) +
                    newLine + Properties.Resources.License_DateStart + " " +
                    license.LicenseUpdateDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture) + 
                    newLine + Properties.Resources.License_UpdateEnd + " " +
                    license.ReleaseMaxDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));

			// Likewise, the owner line appears only together with a non-blank product name.
			if (!string.IsNullOrWhiteSpace(license.ProductName))
                builder.AppendLine(
                    newLine + Properties.Resources.License_Product + " " + license.ProductName +
                    newLine + Properties.Resources.License_For + " " + license.OwnerName);

            // Two <br> tags before the bold heading leave an empty rendered line. The day count
            // follows the same truncation, clamp and 14-day threshold as the other builders.
            if (license.EvaluationDate != null || license.ExpirationDate != null)
            {
                builder.AppendLine(
                    newLine + newLine + textBold(Properties.Resources.License_Demo));
				DateTimeEx expirationDate = LicenseValidator.CalcExpiration(license);
				int leftDays = (int)(expirationDate - DateTimeEx.Today).TotalDays;
                if (leftDays < 0)
                    leftDays = 0;

			    if (leftDays < 14)
                    builder.AppendLine(
                        newLine + "<font color=\"red\">" + Properties.Resources.License_ExpirationDate + " " +
                        expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture) + " (" + StringHelp.GetLeftDaysString(leftDays) + ")</font>");
			    else
					builder.AppendLine(
                        newLine + "<font color=\"green\">" + Properties.Resources.License_ExpirationDate + " " +
                        expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture) + "</font>");
			}

			// The server section and everything after it are appended without line terminators.
			builder.Append(newLine + newLine + textBold(Properties.Resources.License_ServerLimitations));
            
            if (license.UseServerHardwares)
            {
                builder.Append(newLine + "<font color=\"green\">" + Properties.Resources.License_ServerKeys + "</font>");
                foreach (var hw in license.ServerHardwares)
                    builder.Append(newLine + "\t<font color=\"green\">" + hw + "</font>");
            }
            else
                builder.Append(newLine + Properties.Resources.License_ServerKeys + " " + Properties.Resources.License_AnyHK);

			// The shared ViewFeaturesOnly property hides the same sections here as in the other
			// non-Watch builders.
			if (!ViewFeaturesOnly)
			{
			    if (license.UseAgentCount)
                    builder.Append(newLine + "<font color=\"green\">" + Properties.Resources.License_RemoteAgentConnections + " " + license.AgentCount + "</font>");
			    else
                    builder.Append(newLine + Properties.Resources.License_RemoteAgentConnections + " " + Properties.Resources.License_AnyNumber);

			    if (license.UseSystemTypes)
			    {
                    builder.Append(newLine + "<font color=\"green\">" + Properties.Resources.License_SystemTypes + "</font>");
                    foreach (var stype in license.SystemTypes)
                        builder.Append(newLine + "\t<font color=\"green\">" + stype.ToDisplay() + "</font>");
			    }
			    else
                    builder.Append(newLine + Properties.Resources.License_SystemTypes + " " + Properties.Resources.License_AnyNumber);

                builder.Append(newLine + newLine + textBold(Properties.Resources.License_AgentLimitations));

			    if (license.UseAgentHardwares)
			    {
                    builder.Append(newLine + "<font color=\"green\">" + Properties.Resources.License_AgentKeys + "</font>");
                    foreach (var hw in license.AgentHardwares)
                        builder.Append(newLine + "\t<font color=\"green\">" + hw + "</font>");
			    }
			    else
                    builder.Append(newLine + Properties.Resources.License_AgentKeys + " " + Properties.Resources.License_AnyHK);

			    if (license.UseStationCount)
                    builder.Append(newLine + "<font color=\"green\">" + Properties.Resources.License_MasterCount + " " + license.StationCount + "</font>");
			    else
                    builder.Append(newLine + Properties.Resources.License_MasterCount + " " + Properties.Resources.License_AnyNumber);

			    if (license.UseStationSerials)
			    {
                    builder.Append(newLine + "<font color=\"green\">" + Properties.Resources.License_MasterSerials + "</font>");
                    foreach (var hw in license.StationSerials)
                        builder.Append(newLine + "\t<font color=\"green\">" + hw + "</font>");
			    }
			    else
                    builder.Append(newLine + Properties.Resources.License_MasterSerials + " " + Properties.Resources.License_AnyNumber);

				if (license.UsePeersCount)
                    builder.Append(newLine + "<font color=\"green\">" + Properties.Resources.License_PeerCount + " " + license.PeersCount + "</font>");
			    else
                    builder.Append(newLine + Properties.Resources.License_PeerCount + " " + Properties.Resources.License_AnyNumber);

				if (license.UsePeerSerials)
				{
                    builder.Append(newLine + "<font color=\"green\">" + Properties.Resources.License_PeerSerials + "</font>");
                    foreach (var hw in license.PeerSerials)
                        builder.Append(newLine + "\t<font color=\"green\">" + hw + "</font>");
				}
				else
                    builder.Append(newLine + Properties.Resources.License_PeerSerials + " " + Properties.Resources.License_AnyNumber);

                builder.Append(newLine + newLine + textBold(Properties.Resources.License_ConnectionLimits));

			    if (license.UseDispatcherCount)
                    builder.Append(newLine + "<font color=\"green\">" + Properties.Resources.License_RemoteDispatchConnections + " " + license.DispatcherCount + "</font>");
			    else
                    builder.Append(newLine + Properties.Resources.License_RemoteDispatchConnections + " " + Properties.Resources.License_AnyNumber);

                if (license.UseUserCount)
                    builder.Append(newLine + "<font color=\"green\">" + Properties.Resources.License_RemoteDispatchAccounts + " " + license.UserCount + "</font>");
			    else
                    builder.Append(newLine + Properties.Resources.License_RemoteDispatchAccounts + " " + Properties.Resources.License_AnyNumber);

                builder.Append(newLine + newLine + textBold(Properties.Resources.License_SubscriberLimitations));

                if (license.UseAbonentCount)
                    builder.Append(newLine + "<font color=\"green\">" + Properties.Resources.License_NumberOfSubscribers + " " + license.AbonentCount + "</font>");
			    else
					builder.Append(newLine + Properties.Resources.License_NumberOfSubscribers + " " + Properties.Resources.License_AnyNumber);
			}

            builder.Append(newLine + newLine + textBold(Properties.Resources.License_Features));
            // Features follow the common rule. A List value from DisplayData separates its items
            // with line terminators and tabs, not <br> tags.
            foreach (KeyValuePair<string, LicenseFeatureValue> pair in license.Features)
            {
                if (pair.Value.Value)
                {
                    var licenseFeature = license.AllFeatures.Find(item1 => item1.Name.Equals(pair.Key, StringComparison.CurrentCultureIgnoreCase));
                    if (licenseFeature != null)
                    {
                        if (pair.Value.DataType != FeatureDataTypes.Bool && pair.Value.Data != null)
                            builder.Append(newLine + licenseFeature.Caption + ": " + DisplayData(pair.Value));
                        else
                            builder.Append(newLine + licenseFeature.Caption);
                    }
                }
            }

            return builder.ToString();
        }

		public static string GetWatchFullDescription(LicenseInfo license)
        {
            // Builds the Watch view as a list of entries joined by <br>. Colors use the
            // ThemeColorRed and ThemeColorGreen names, which textColor writes into the font
            // attribute as they are. Whatever renders the text receives those names, not hex
            // values.
            if (license == null)
                return string.Empty;

            // Collecting the lines first lets the join place a separator only between entries, so
            // there is no trailing one.
            List<string> lines = new List<string>();

            if (!string.IsNullOrWhiteSpace(license.LicenseCode))
                lines.Add(Properties.Resources.License_ID + " " + license.LicenseCode);
            else
			    lines.Add(Properties.Resources.License_ID + " " + license.LicenseID);

			if (!string.IsNullOrWhiteSpace(license.LicenseCreator))
				lines.Add(Properties.Resources.License_Creator + " " + license.LicenseCreator + formatVersion(license));

			lines.Add(Properties.Resources.License_DateStart + " " + license.LicenseUpdateDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));
			lines.Add(Properties.Resources.License_UpdateEnd + " " + license.ReleaseMaxDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));

			if (!string.IsNullOrWhiteSpace(license.ProductName))
				lines.Add(Properties.Resources.License_Product + " " + license.ProductName);

			lines.Add(Properties.Resources.License_For + " " + license.OwnerName);

            if (license.EvaluationDate != null || license.ExpirationDate != null)
            {
                // After the join, an empty entry becomes two consecutive <br> tags, which is how
                // blank lines are made here.
                lines.Add(string.Empty);
				lines.Add(textBold(Properties.Resources.License_Demo));
				// The expiration is always computed here; the stored EvaluationTime is not shown.
				DateTimeEx expirationDate = LicenseValidator.CalcExpiration(license);
				int leftDays = (int)(expirationDate - DateTimeEx.Today).TotalDays;
                if (leftDays < 0)
                    leftDays = 0;

			    if (leftDays < 14)
                    lines.Add(textColor(ThemeColorRed, Properties.Resources.License_ExpirationDate + " " + expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture) + " (" + StringHelp.GetLeftDaysString(leftDays) + ")"));
			    else
					lines.Add(textColor(ThemeColorGreen, Properties.Resources.License_ExpirationDate + " " + expirationDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture)));
			}

            lines.Add(string.Empty);
            lines.Add(textBold(Properties.Resources.License_ServerLimitations));
            
            if (license.UseServerHardwares)
            {
                lines.Add(textColor(ThemeColorGreen, Properties.Resources.License_ServerKeys));
                foreach (string hw in license.ServerHardwares)
                    lines.Add("\t" + textColor(ThemeColorGreen, hw));
            }
            else
                lines.Add(Properties.Resources.License_ServerKeys + " " + Properties.Resources.License_AnyHK);

            // The agent count and system types are always listed here, because this builder does
            // not read ViewFeaturesOnly. The live-check Watch builder leaves them out entirely.
            if (license.UseAgentCount)
                lines.Add(textColor(ThemeColorGreen, Properties.Resources.License_RemoteAgentConnections + " " + license.AgentCount));
            else
                lines.Add(Properties.Resources.License_RemoteAgentConnections + " " + Properties.Resources.License_AnyNumber);

            if (license.UseSystemTypes)
            {
                lines.Add(textColor(ThemeColorGreen, Properties.Resources.License_SystemTypes));
                foreach (var stype in license.SystemTypes)
                    lines.Add("\t" + textColor(ThemeColorGreen,stype.ToDisplay()));
            }
            else
                lines.Add(Properties.Resources.License_SystemTypes + " " + Properties.Resources.License_AnyNumber);

            lines.Add(string.Empty);
            lines.Add(textBold(Properties.Resources.License_Features));
            foreach (KeyValuePair<string, LicenseFeatureValue> pair in license.Features)
            {
                if (pair.Value.Value)
                {
                    var licenseFeature = license.AllFeatures.Find(item1 => item1.Name.Equals(pair.Key, StringComparison.CurrentCultureIgnoreCase));
                    if (licenseFeature != null)
                    {
                        if (pair.Value.DataType != FeatureDataTypes.Bool && pair.Value.Data != null)
                            lines.Add(licenseFeature.Caption + ": " + DisplayData(pair.Value));
                        else
                            lines.Add(licenseFeature.Caption);
                    }
                }
            }

            // Joining places <br> only between entries, so ["A", "", "B"] becomes "A<br><br>B".
            return string.Join("<br>", lines);
        }

		public static string GetPlainTextFullDescription(LicenseInfo license)
        {
            // Builds plain text without a live check. The demo section prints only the stored
            // evaluation length and the stored expiration date, with nothing computed. In this it
            // differs from GetFullDescription(license), which asks LicenseValidator for the date.
            if (license == null)
                return string.Empty;
            
            StringBuilder builder = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(license.LicenseCode))
                builder.AppendLine(Properties.Resources.License_ID + " " + license.LicenseCode);
            else
			    builder.AppendLine(Properties.Resources.License_ID + " " + license.LicenseID);

			if (!string.IsNullOrWhiteSpace(license.LicenseCreator))
                builder.AppendLine(Properties.Resources.License_Creator + " " + license.LicenseCreator + formatVersion(license));

            builder.AppendLine(Properties.Resources.License_DateStart + " " + license.LicenseUpdateDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));
			builder.AppendLine(Properties.Resources.License_UpdateEnd + " " + license.ReleaseMaxDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));

			if (!string.IsNullOrWhiteSpace(license.ProductName))
                builder.AppendLine(Properties.Resources.License_Product + " " + license.ProductName);

            builder.AppendLine(Properties.Resources.License_For + " " + license.OwnerName);

            if (license.EvaluationDate != null || license.ExpirationDate != null)
            {
                builder.AppendLine();
                builder.AppendLine(Properties.Resources.License_Demo);
                // Either stored value may be missing. With only EvaluationDate set, the section is
                // just a blank line and the demo heading.
                if (license.EvaluationTime != null)
                    builder.AppendLine(string.Format(Properties.Resources.License_EvaluationTime, license.EvaluationTime.Value));
                if (license.ExpirationDate != null)
                    builder.AppendLine(Properties.Resources.License_ExpirationDate + " " + license.ExpirationDate.Value.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));
			}

            builder.AppendLine();
            builder.AppendLine(Properties.Resources.License_ServerLimitations);
            
            if (license.UseServerHardwares)
            {
                builder.AppendLine(Properties.Resources.License_ServerKeys);
                foreach (var hw in license.ServerHardwares)
                    builder.AppendLine("\t" + hw);
            }
            else
                builder.AppendLine(Properties.Resources.License_ServerKeys + " " + Properties.Resources.License_AnyHK);

			// The same shared flag decides which sections appear as in the marked-up overload.
			if (!ViewFeaturesOnly)
			{
			    if (license.UseAgentCount)
                    builder.AppendLine(Properties.Resources.License_RemoteAgentConnections + " " + license.AgentCount);
			    else
                    builder.AppendLine(Properties.Resources.License_RemoteAgentConnections + " " + Properties.Resources.License_AnyNumber);

			    if (license.UseSystemTypes)
			    {
                    builder.AppendLine(Properties.Resources.License_SystemTypes);
                    foreach (var stype in license.SystemTypes)
                        builder.AppendLine("\t" + stype.ToDisplay());
			    }
			    else
                    builder.AppendLine(Properties.Resources.License_SystemTypes + " " + Properties.Resources.License_AnyNumber);

                builder.AppendLine();
                builder.AppendLine(Properties.Resources.License_AgentLimitations);

			    if (license.UseAgentHardwares)
			    {
                    builder.AppendLine(Properties.Resources.License_AgentKeys);
                    foreach (var hw in license.AgentHardwares)
                        builder.AppendLine("\t" + hw);
			    }
			    else
                    builder.AppendLine(Properties.Resources.License_AgentKeys + " " + Properties.Resources.License_AnyHK);

			    if (license.UseStationCount)
                    builder.AppendLine(Properties.Resources.License_MasterCount + " " + license.StationCount);
			    else
                    builder.AppendLine(Properties.Resources.License_MasterCount + " " + Properties.Resources.License_AnyNumber);

			    if (license.UseStationSerials)
			    {
                    builder.AppendLine(Properties.Resources.License_MasterSerials);
                    foreach (var hw in license.StationSerials)
                        builder.AppendLine("\t" + hw);
			    }
			    else
                    builder.AppendLine(Properties.Resources.License_MasterSerials + " " + Properties.Resources.License_AnyNumber);

				if (license.UsePeersCount)
                    builder.AppendLine(Properties.Resources.License_PeerCount + " " + license.PeersCount);
			    else
                    builder.AppendLine(Properties.Resources.License_PeerCount + " " + Properties.Resources.License_AnyNumber);

				if (license.UsePeerSerials)
				{
                    builder.AppendLine(Properties.Resources.License_PeerSerials);
                    foreach (var hw in license.PeerSerials)
                        builder.AppendLine("\t" + hw);
				}
				else
                    builder.AppendLine(Properties.Resources.License_PeerSerials + " " + Properties.Resources.License_AnyNumber);

                builder.AppendLine();
                builder.AppendLine(Properties.Resources.License_ConnectionLimits);

			    if (license.UseDispatcherCount)
                    builder.AppendLine(Properties.Resources.License_RemoteDispatchConnections + " " + license.DispatcherCount);
			    else
                    builder.AppendLine(Properties.Resources.License_RemoteDispatchConnections + " " + Properties.Resources.License_AnyNumber);

                if (license.UseUserCount)
                    builder.AppendLine(Properties.Resources.License_RemoteDispatchAccounts + " " + license.UserCount);
			    else
                    builder.AppendLine(Properties.Resources.License_RemoteDispatchAccounts + " " + Properties.Resources.License_AnyNumber);

                builder.AppendLine();
                builder.AppendLine(Properties.Resources.License_SubscriberLimitations);

                if (license.UseAbonentCount)
                    builder.AppendLine(Properties.Resources.License_NumberOfSubscribers + " " + license.AbonentCount);
			    else
					builder.AppendLine(Properties.Resources.License_NumberOfSubscribers + " " + Properties.Resources.License_AnyNumber);
			}

            builder.AppendLine();
            builder.AppendLine(Properties.Resources.License_Features);
            foreach (KeyValuePair<string, LicenseFeatureValue> pair in license.Features)
            {
                if (pair.Value.Value)
                {
                    var licenseFeature = license.AllFeatures.Find(item1 => item1.Name.Equals(pair.Key, StringComparison.CurrentCultureIgnoreCase));
                    if (licenseFeature != null)
                    {
                        string text;
                        if (pair.Value.DataType != FeatureDataTypes.Bool && pair.Value.Data != null)
                            text = licenseFeature.Caption + ": " + DisplayData(pair.Value);
                        else
                            text = licenseFeature.Caption;

                        // Expired features get the localized expired word in parentheses, as in
                        // the marked-up overload, but without color.
                        if (pair.Value.IsExpired)
                            builder.AppendLine(text + " (" + Properties.Resources.Name_Expired + ")");
                        else
                            builder.AppendLine(text);
                    }
                }
            }

            return builder.ToString();
		}

        public static string GetWatchPlainTextFullDescription(LicenseInfo license)
        {
            // Builds a line-list version of the plain Watch view, joined by Environment.NewLine.
            // Unlike the StringBuilder builders, the result has no trailing line terminator.
            if (license == null)
                return string.Empty;

            List<string> lines = new List<string>();

            if (!string.IsNullOrWhiteSpace(license.LicenseCode))
                lines.Add(Properties.Resources.License_ID + " " + license.LicenseCode);
            else
			    lines.Add(Properties.Resources.License_ID + " " + license.LicenseID);

			if (!string.IsNullOrWhiteSpace(license.LicenseCreator))
                lines.Add(Properties.Resources.License_Creator + " " + license.LicenseCreator + formatVersion(license));

			lines.Add(Properties.Resources.License_DateStart + " " + license.LicenseUpdateDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));
			lines.Add(Properties.Resources.License_UpdateEnd + " " + license.ReleaseMaxDate.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));

			// Both branches add the owner line, so it always comes right after the product line,
			// or stands alone when ProductName is blank.
			if (!string.IsNullOrWhiteSpace(license.ProductName))
			{
                lines.Add(Properties.Resources.License_Product + " " + license.ProductName);

                lines.Add(Properties.Resources.License_For + " " + license.OwnerName);
			}
            else
			    lines.Add(Properties.Resources.License_For + " " + license.OwnerName);

            if (license.EvaluationDate != null || license.ExpirationDate != null)
            {
                lines.Add(string.Empty);

                lines.Add(Properties.Resources.License_Demo);
                // As in the other builders without a live check, the stored values are printed as
                // they are, with no day count.
                if (license.EvaluationTime != null)
                    lines.Add(string.Format(Properties.Resources.License_EvaluationTime, license.EvaluationTime.Value));
                if (license.ExpirationDate != null)
                    lines.Add(Properties.Resources.License_ExpirationDate + " " + license.ExpirationDate.Value.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture));
			}

            lines.Add(string.Empty);
            lines.Add(Properties.Resources.License_ServerLimitations);
            
            if (license.UseServerHardwares)
            {
                lines.Add(Properties.Resources.License_ServerKeys);
                foreach (var hw in license.ServerHardwares)
                    lines.Add("\t" + hw);
            }
            else
                lines.Add(Properties.Resources.License_ServerKeys + " " + Properties.Resources.License_AnyHK);

            // The agent count and system types are always listed, whatever the value of
            // ViewFeaturesOnly.
            if (license.UseAgentCount)
                lines.Add(Properties.Resources.License_RemoteAgentConnections + " " + license.AgentCount);
            else
                lines.Add(Properties.Resources.License_RemoteAgentConnections + " " + Properties.Resources.License_AnyNumber);

            if (license.UseSystemTypes)
            {
                lines.Add(Properties.Resources.License_SystemTypes);
                foreach (var stype in license.SystemTypes)
                    lines.Add("\t" + stype.ToDisplay());
            }
            else
                lines.Add(Properties.Resources.License_SystemTypes + " " + Properties.Resources.License_AnyNumber);

            lines.Add(string.Empty);
            lines.Add(Properties.Resources.License_Features);
            foreach (KeyValuePair<string, LicenseFeatureValue> pair in license.Features)
            {
                if (pair.Value.Value)
                {
                    var licenseFeature = license.AllFeatures.Find(item1 => item1.Name.Equals(pair.Key, StringComparison.CurrentCultureIgnoreCase));
                    if (licenseFeature != null)
                    {
                        if (pair.Value.DataType != FeatureDataTypes.Bool && pair.Value.Data != null)
                            lines.Add(licenseFeature.Caption + ": " + DisplayData(pair.Value));
                        else
                            lines.Add(licenseFeature.Caption);
                    }
                }
            }

            // Joining with Environment.NewLine turns each empty entry into a blank line between
            // its neighbours.
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// Removes every span from "&lt;" to the next "&gt;" using m_regex, so
        /// "&lt;b&gt;Demo&lt;/b&gt;" becomes "Demo". &lt;br&gt; tags are removed with nothing in
        /// their place, so lines joined only by &lt;br&gt; run together. Any "&lt;...&gt;" text in
        /// license data is removed as well. A null argument makes Regex.Replace throw
        /// ArgumentNullException.
        /// </summary>
        public static string NotmalizeText(string text)
        {
            return m_regex.Replace(text, string.Empty);
        }

		/// <summary>
		/// Wraps the text in &lt;b&gt; tags. It can wrap colored text, so textBold(textColor(...))
		/// gives &lt;b&gt;&lt;font ...&gt;...&lt;/font&gt;&lt;/b&gt;.
		/// </summary>
		private static string textBold(string text)
		{
			return "<b>" + text + "</b>";
		}

		/// <summary>
		/// RGB holder whose components are used only to produce hex codes through GetColorCode.
		/// Values above 255 print more than two hex digits; for example, 300 gives 12C.
		/// </summary>
		private struct Color
		{
		    public Color(int r, int g, int b)
		    {
		        R = r;
		        G = g;
		        B = b;
		    }

		    public int R;
            public int G;
            public int B;
		}

        /// <summary>
        /// These are half-intensity primaries: ColorRed becomes #800000, ColorGreen #008000 and
        /// ColorBlue #000080.
        /// </summary>
        private static readonly Color ColorRed = new Color (128, 0, 0);
        private static readonly Color ColorGreen = new Color (0, 128, 0);
        private static readonly Color ColorBlue = new Color(0, 0, 128);

		/// <summary>
		/// Formats each component as at least two uppercase hex digits. For example, (128, 0, 0)
		/// gives "#800000" and (255, 160, 16) gives "#FFA010". A negative component is formatted as
		/// 32-bit two's complement, so -1 gives FFFFFFFF.
		/// </summary>
		public static string GetColorCode(int red, int green, int blue)
		{
			return string.Format("#{0:X2}{1:X2}{2:X2}", red, green, blue);
		}

        /// <summary>
        /// Converts the struct to a hex code and delegates to the string overload.
        /// </summary>
        private static string textColor(Color color, string text)
		{
			return textColor(GetColorCode(color.R, color.G, color.B), text);
		}

		/// <summary>
		/// Emits a font tag with a single-quoted color attribute. The color string is inserted as
		/// it is, which is how the theme names reach the output.
		/// </summary>
		private static string textColor(string color, string text)
		{
			return "<font color='" + color + "'>" + text + "</font>";
		}

        /// <summary>
        /// These theme color names are passed to textColor in place of hex codes by the line-list
        /// Watch builder; the output contains these exact words.
        /// </summary>
        public static readonly string ThemeColorRed = "ThemeColorRed";
        public static readonly string ThemeColorGreen = "ThemeColorGreen";

        /// <summary>
        /// Two-digit day, full month name taken from the formatting culture, and four-digit year.
        /// </summary>
        private const string C_DATE_FORMAT = "dd MMMM yyyy";
        private const string C_TIME_FORMAT = "HH:mm";

        /// <summary>
        /// Pattern used by NotmalizeText: "&lt;", then one or more characters other than "&gt;",
        /// then "&gt;". A "&lt;" with no closing "&gt;" is left in place. "&lt;&gt;" is not
        /// matched, because at least one inner character is required.
        /// </summary>
        static Regex m_regex = new Regex("\\<[^\\>]+\\>");

		/// <summary>
		/// Converts a feature's Data to display text according to DataType. Data's runtime type
		/// must fit the case taken, or the cast throws. A DataType not listed falls through the
		/// switch to string.Empty.
		/// </summary>
		public static string DisplayData(LicenseFeatureValue value)
		{
			switch (value.DataType)
			{
				// Bool, Integer and String all use Data.ToString(), so a null Data throws
				// NullReferenceException. The builders call this method only when Data is non-null
				// and the type is not Bool.
				case FeatureDataTypes.Bool: return value.Data.ToString();
				case FeatureDataTypes.DateTime:
				{
					// Data holds a DateTimeEx (as NormalizeFeatureData makes it) or a DateTime; any
					// other type throws InvalidCastException. Callers guard against null before calling.
					DateTimeEx dateTimeEx = new DateTimeEx(value.Data);
                    return dateTimeEx.ToString(C_DATE_FORMAT, Properties.Resources.Culture ?? CultureInfo.CurrentUICulture);
				}
				case FeatureDataTypes.Integer: return value.Data.ToString();
				case FeatureDataTypes.String: return value.Data.ToString();
				case FeatureDataTypes.List:
				// List and SerialList share one rendering: each item goes on a new line with a
				// leading tab. A list of A and B yields a line break, a tab, A, a line break, a
				// tab, B, so the caller's "Caption: " stays alone on its line.
				case FeatureDataTypes.SerialList:
				{
				    StringBuilder builder = new StringBuilder();

					var list = (System.Collections.ObjectModel.ReadOnlyCollection<string>)value.Data;
					// An empty list prints the English word Any only when EmptyListMeansAny is
					// set. Otherwise an empty list yields an empty string, and the caller prints
					// the caption followed by ": ".
					if (list.Count == 0 && value.EmptyListMeansAny)
					    builder.Append("Any");
					else
					{
					    foreach (string item in list)
					    {
					        builder.AppendLine();
					        builder.Append("\t" + item);
					    }
					}
					return builder.ToString();
				}
                // Enumerator data must be a FeatureDataEnumeratorItem, and its Description is
                // shown.
                case FeatureDataTypes.Enumerator: return ((FeatureDataEnumeratorItem) value.Data).Description;
			}

		    return string.Empty;
		}

		/// <summary>
		/// Builds the suffix that follows the creator name: a leading space, the fixed text A10,
		/// then the major and minor version each padded to two digits. "3.7.2" parses to Major 3
		/// and Minor 7 and yields " A100307"; "12.0" yields " A101200". A null, empty or
		/// single-component version such as "3" fails TryParse and returns string.Empty. A major
		/// above 99 prints three digits.
		/// </summary>
		private static string formatVersion(LicenseInfo license)
        {
            if (Version.TryParse(license.ProductVersion, out Version version))
                return " A10" + version.Major.ToString("00") + version.Minor.ToString("00");

            return string.Empty;
        }

		/// <summary>
		/// Static, so it is shared by every caller in the process. When true, the non-Watch
		/// builders leave out the agent, station, peer, connection and subscriber sections. The
		/// extended GetFullDescription can override it per call, and the Watch builders never read
		/// it.
		/// </summary>
		public static bool ViewFeaturesOnly { get; set; } = false;
    }
}
