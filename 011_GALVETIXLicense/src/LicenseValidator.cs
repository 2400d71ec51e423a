/*
 * Decides whether a LicenseInfo may run on this machine, and answers the program's questions about
 * limits and features in the current license. The full check in testLicense runs its steps in a
 * fixed order and stops at the first failure: license validity, the optional ExternValidator, USB
 * key presence, instance name, expiration, release date, hardware or USB ID per LicenseTestType,
 * and finally the RalreNex stick. The public TestLicense, TestLicenseRuntimeReparable and
 * GetLicenseError overloads all go through testLicense. They differ only in whether the stick step
 * runs and whether the error text is returned. ExternValidator, LicenseTestType and ConfigMode are
 * static settings that testLicense reads on each call. Most of the remaining helpers read
 * LicenseInfo.Current directly.
 */
using License;
using GALVETIX.License.Properties;
using GALVETIX.License.UsbKey;
using GALVETIX.Logger;
using static GALVETIX.Logger.Settings;
using GALVETIX.Time;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GALVETIX.License
{
	public static class LicenseValidator
	{
		/// <summary>
		/// The kind of program being checked. testLicense picks the hardware-ID rule from it:
		/// Server and LicenseServer share one rule, Agent has another, and any other value fails
		/// with License_UnknownApplicationType.
		/// </summary>
		private static LicenseTestTypes m_licenseTestType;		
		/// <summary>
		/// Optional extra check that runs right after IsLicenseValid. When it returns false, its
		/// own errorText is what callers see and no later step runs.
		/// </summary>
		private static Validator m_externValidator;
        /// <summary>
        /// Running total of stations for TestStationAdd. It only grows: each call increments it
        /// before the limit check, and nothing here decrements it.
        /// </summary>
        private static int m_stationCount;

        // Конфигуратор (GALVETIX.PMRConfig) с его тестовыми лицензиями без Redundancy - не вылетает в основном рантайме
        public static bool ConfigMode { get; set; }

		/// <summary>
		/// Signature for ExternValidator: return false and set errorText to reject a license.
		/// </summary>
		public delegate bool Validator(LicenseInfo licenseInfo, out string errorText);

		public static LicenseTestTypes LicenseTestType
		{
			get { return m_licenseTestType; }
			set { m_licenseTestType = value; }
		}

		public static Validator ExternValidator
		{
			get { return m_externValidator; }
			set { m_externValidator = value; }
		}


		/// <summary>
		/// Release stamp of this build; testLicense rejects any license whose ReleaseMaxDate is
		/// earlier than it.
		/// </summary>
		public static DateTimeEx ReleaseDate
		{
			get { return new DateTimeEx(2026, 11, 20, DateTimeExKind.UTC); }
		}

		#region Вычисляем истечение лицензии
		/// <summary>
		/// Returns the earlier of EvaluationDate and ExpirationDate, taking whichever are set, or
		/// MinValue when neither is set; callers read MinValue as no expiry. Example: the
		/// evaluation ends in 10 days and the expiration falls in 30, so the evaluation date is
		/// returned. With only ExpirationDate set, it is returned as is.
		/// </summary>
		public static DateTimeEx CalcExpiration(LicenseInfo license)
		{
			if (license.EvaluationDate != null || license.ExpirationDate != null)
			{
				DateTimeEx evDate = DateTimeEx.MinValue, expiration = DateTimeEx.MinValue;
				if (license.EvaluationDate != null)
				{
					evDate = (DateTimeEx)license.EvaluationDate;
				}
				if (license.ExpirationDate != null)
				{
					expiration = (DateTimeEx)license.ExpirationDate;
				}

				// A date equal to MinValue counts as unset, so a lone set date is returned
				// directly instead of losing the comparison to MinValue.
				if (evDate != DateTimeEx.MinValue && expiration == DateTimeEx.MinValue)
				{
					return evDate;
				}
				if (expiration != DateTimeEx.MinValue && evDate == DateTimeEx.MinValue)
				{
					return expiration;
				}
				// Both dates are set here, so the earlier one wins; on a tie ExpirationDate is
				// returned, which is the same instant.
				if (evDate < expiration)
				{
					return evDate;
				}
				return expiration;
			}
			return DateTimeEx.MinValue;
		}
		#endregion
		#region Проверка лицензии
		public static bool TestLicense()
		{
		    return TestLicense(LicenseInfo.Current);
        }
        /// <summary>
        /// The predicate runs only after the full check passes, so it can assume a valid license; a
        /// null predicate adds no condition.
        /// </summary>
        public static bool TestLicense(LicenseInfo licenseInfo, Predicate<LicenseInfo> predicate)
        {
            if (!TestLicense(licenseInfo))
            {
                return false;
            }
            if (predicate != null && !predicate(licenseInfo))
            {
                return false;
            }
            return true;
        }
		/// <summary>
		/// Полная проверка лицензии
		/// </summary>
		/// <param name="license">Лицензия</param>
		/// <returns>true: Проверка пройдена</returns>		
		public static bool TestLicense(LicenseInfo license)
		{
			string errorText = String.Empty; // не используется, возвращается только true/false
			return testLicense(license, false, out errorText);
		}

		/// <summary>
		/// Проверка прав на использование программы, без проверки на предмет переносимости между компьютерами.
		/// Она делается в момент первого подключения лицензии, и если только не изменилось железо компьютера.
		/// </summary>
		/// <returns></returns>
		public static bool TestLicenseRuntimeReparable()
		{
		    return TestLicenseRuntimeReparable(LicenseInfo.Current);
        }
		/// <summary>
		/// Проверка прав на использование программы, без проверки на предмет переносимости между компьютерами.
		/// Она делается в момент первого подключения лицензии, и если только не изменилось железо компьютера.
		/// </summary>
		/// <returns></returns>
		public static bool TestLicenseRuntimeReparable(LicenseInfo license)
        {
            string errorText = String.Empty; // не используется, возвращается только true/false
			return testLicense(license, true, out errorText);
        }
		public static bool TestLicenseTrial()
		{
		    return TestLicenseTrial(LicenseInfo.Current);
        }
        /// <summary>
        /// Counts as a trial when either EvaluationDate or ExpirationDate is set. It does not check
        /// whether that date has passed.
        /// </summary>
        public static bool TestLicenseTrial(LicenseInfo license)
        {
            return license.EvaluationDate != null ? true : license.ExpirationDate != null;
        }
		// Получаем описание ошибки лицензии
		public static string GetLicenseError()
		{
		    return GetLicenseError(LicenseInfo.Current);
		}
		/// <summary>
		/// The built-in check's error is reported first. The callback is asked only when the
		/// license passes, and an empty result means neither found a problem.
		/// </summary>
		public static string GetLicenseError(LicenseInfo licenseInfo, Func<LicenseInfo, string> getLicenseError)
        {
			// Возвращает первую встретившуюся ошибку по лицензии
			string errorText = GetLicenseError(licenseInfo);
			if (!string.IsNullOrEmpty(errorText))
				return errorText;

			if (getLicenseError != null)
			{
				errorText = getLicenseError(licenseInfo);
				if (!string.IsNullOrEmpty(errorText))
					return errorText;
			}
			return string.Empty;
		}
		/// <summary>
		/// Returns an empty string when the full check passes. A failure whose step gave no text
		/// gets a generic message, so a failure never yields an empty string.
		/// </summary>
		public static string GetLicenseError(LicenseInfo license)
		{
			string errorText = String.Empty;
			if (!testLicense(license, false, out errorText))
			{
				if (String.IsNullOrWhiteSpace(errorText))
					errorText = "Unknown license error";
			}
			return errorText;
		}

		#endregion

		/// <summary>
		/// Проверка прав на использование программы
		/// </summary>
		/// <param name="errorText">В случае провала проверки, описание ошибки</param>
		/// <returns>true: Проверка пройдена</returns>
		private static bool testLicense(LicenseInfo license, bool igoreRuntimeReparable, out string errorText)
		{
			errorText = String.Empty;

			#region Проверка валидности самой лицензии

			if (!license.IsLicenseValid)
			{
				errorText = Resources.License_Invalid;
				return false;
			}

			// The validator receives errorText as its out argument, so on success it may leave
			// text there; a later failing step overwrites it.
			if (m_externValidator != null && !m_externValidator(license, out errorText))
				return false;
			#endregion

			#region Проверка правильности USB ключа, если он подключен
			// A USB license passes only while a connected device reports exactly the license's
			// UsbSerialNumber; the comparison is case-sensitive string equality.
			if (license.IsUsbLicense)
			{
				bool usbValid = false;
				foreach (UsbDescriptor usb in UsbDescriptor.GetDescriptors())
				{
					if (usb.SerialNumber == license.UsbSerialNumber)
					{
						usbValid = true;
						break;
					}
				}
				if (!usbValid)
				{
					errorText = Resources.License_USBKeyNotExists;
					return false;
				}
			}
			#endregion

            // The license must be issued for the running instance; the names are compared ignoring
            // case.
            if (!String.Equals(LicenseInfo.CurrentInstanceName, license.InstanceName, StringComparison.InvariantCultureIgnoreCase))
            {
                errorText = Resources.License_InstanceNotLiensed;
                return false;
            }

			#region Проверка окончания действия лицензии, то есть что наступления даты окончания еще не было
			DateTimeEx expiration = CalcExpiration(license);
			// MinValue from CalcExpiration means the license has no end date. The strict
			// comparison lets a license whose expiration equals DateTimeEx.Today still pass on
			// that day.
			if (expiration != DateTimeEx.MinValue)
			{
				if (expiration < DateTimeEx.Today)
				{
					errorText = Resources.License_Expired;
					return false;
				}
			}
			#endregion

			#region Проверка применимости лицензии к текущей версии, то есть что текущая версия не новее лицензированной
			// The license must cover builds released up to at least ReleaseDate. A license whose
			// ReleaseMaxDate is earlier than this build's stamp fails even if it has not expired.
			if (license.ReleaseMaxDate < LicenseValidator.ReleaseDate)
			{
				errorText = Resources.License_UpdateNotAllowed;
				return false;
			}
			#endregion

			#region Проверка соответствия оборудования лицензии нашему оборудованию
			// Получаем ID железа
			string systemId = license.IsUsbLicense ? license.UsbSerialNumber : global::License.Status.GetHardwareID(true, true, false, false);
			// The machine is identified by the USB serial for USB licenses, otherwise by
			// License.Status.GetHardwareID. That ID is then matched against the license lists the
			// branches below select.
			switch (m_licenseTestType)
			{
				case LicenseTestTypes.Server:
				case LicenseTestTypes.LicenseServer:
                    {
                        bool useRedundancyId;
                        ReadOnlyCollection<string> redundantServerIds;
                        // A server passes if it qualifies as redundant or as main. Redundant means
                        // a UseRedundancyHID feature exists, is enabled, and its ID list is empty
                        // or holds systemId. Main means the license has no server list, or the
                        // list holds systemId. Example: with ServerHardwares {A} and a redundancy
                        // list {B}, machine A passes as main, B as redundant, and C fails.
                        bool b = TestRedundantServerLicenseExists(out useRedundancyId, out redundantServerIds);
                        bool byRedundantId = b && useRedundancyId && (redundantServerIds.Count == 0 || redundantServerIds.Contains(systemId, StringComparer.InvariantCultureIgnoreCase));

                        bool bymain = !license.UseServerHardwares || license.ServerHardwares.Contains(systemId, StringComparer.InvariantCultureIgnoreCase);
                        if (!byRedundantId && !bymain)
                        {
                            errorText = license.IsUsbLicense ? Resources.License_WrongUsbID : Resources.License_WrongHardwareID;
                            return false;
                        }
                        if (!byRedundantId && license.UseServerHardwares && !license.ServerHardwares.Contains(systemId, StringComparer.InvariantCultureIgnoreCase))
                        {
                            errorText = license.IsUsbLicense ? Resources.License_WrongUsbID : Resources.License_WrongHardwareID;
                            return false;
                        }
                        if (!bymain && redundantServerIds.Count > 0 && !redundantServerIds.Contains(systemId, StringComparer.InvariantCultureIgnoreCase))
                        {
                            errorText = license.IsUsbLicense ? Resources.License_WrongUsbID : Resources.License_WrongHardwareID;
                            return false;
                        }
                    }
                    break;
				case LicenseTestTypes.Agent:
					// If neither list is in use, any machine passes. Otherwise systemId must
					// appear in at least one list that is in use, so an agent may also run on a
					// listed server machine.
					if (license.UseServerHardwares || license.UseAgentHardwares)
					{
						if ((!license.UseServerHardwares || !license.ServerHardwares.Contains(systemId, StringComparer.InvariantCultureIgnoreCase)) &&
													(!license.UseAgentHardwares || !license.AgentHardwares.Contains(systemId, StringComparer.InvariantCultureIgnoreCase)))
						{
							errorText = license.IsUsbLicense ? Resources.License_WrongUsbID : Resources.License_WrongHardwareID;
							return false;
						}
					}
					break;
				default:
					errorText = Resources.License_UnknownApplicationType;
					return false;
			}

			#endregion

            // The reparable runtime check skips the RalreNex stick test, which is meant for the
            // full check only.
            if (!igoreRuntimeReparable)
            { 
                try
                {
                    // RalreNex USB key number
                    LicenseFeatureValue feature = null;
                    // The stick step applies only when the UseRalreNexStick feature is present and
                    // enabled; its Data holds the allowed stick serials.
                    if (license.Features.TryGetValue(EnumFixedFeatures.UseRalreNexStick.ToString(), out feature) && feature != null && feature.Value)
                    {
                        var licenseKeys = new List<string>();
                        // Any enumerable Data is accepted. Null items and blank entries are
                        // dropped and the rest are lowercased, so an enabled feature with no
                        // usable serial fails just below.
                        var numbers = feature.Data as IEnumerable;
                        if (numbers != null)
                        {
                            foreach (object licenseKey in numbers)
                            {
                                if (licenseKey != null)
                                {
                                    var key = licenseKey.ToString();
                                    if (!string.IsNullOrWhiteSpace(key))
                                        licenseKeys.Add(key.ToLower());
                                }
                            }
                        }

                        // An enabled stick feature with no usable serial is treated as a
                        // configuration error, which is logged as well as returned.
                        if (licenseKeys.Count() < 1)
                        {
                            errorText = Resources.txtSerialNumberUSBstickNotSpecified;
                            Logger.Settings.Logger.WriteLog(LogSeverity.Error, errorText);
                            return false;
                        }

                        if (!ConfigMode)
                        {
                            // Init is called only on the first check, so the keeper keeps the
                            // first key list it received. Later calls with different keys do not
                            // reinitialize it.
                            if (!RalreNexStickKeeper.IsInited)
                            {
                                RalreNexStickKeeper.Init(licenseKeys);
                            }
                            // When the keeper rejects the stick, a quick scan tells the cases
                            // apart. A present, matching stick is reported as occupied; otherwise
                            // fastTestUsbStick has already set the not-found or mismatch text.
                            // Either way the check fails.
                            if (!RalreNexStickKeeper.UsbKeyIsValid)
                            {
                                if (fastTestUsbStick(licenseKeys, ref errorText))
                                    errorText = Resources.txtUSBStickOccupied;
                                return false;
                            }
                        }
                        else
                        {   // режим конфигурации: не ждем USB-ключ, но проверяем, что он есть; чтобы не было сюрпризов после перезагрузки сервера
                            if (!fastTestUsbStick(licenseKeys, ref errorText))
                                return false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only exceptions from the stick step are caught here; they become a failed
                    // check carrying the exception message, and are logged. Earlier steps lie
                    // outside the try.
                    errorText = "License checking error:" + Environment.NewLine + ex.Message;
                    Logger.Settings.Logger.WriteLog(ex);

                    return false;
                }
            }
			return true;
		}
        /// <summary>
        /// Scans the connected sticks once. It fails with txtUSBStickNotFound when none are found,
        /// or with txtUSBStickDoesNotMatch naming the first serial found when none is in
        /// licenseKeys. Intersect compares with case-sensitive string equality against the
        /// lowercased license keys.
        /// </summary>
        private static bool fastTestUsbStick(List<string> licenseKeys, ref string errorText)
        {
            List<string> keys = RalreNexStick.GetAllStringSerialKeys();
            if (keys.Count() < 1)
            {
                errorText = Resources.txtUSBStickNotFound;
                return false;
            }
            else if ((keys.Intersect(licenseKeys)).Count() < 1)
            {
                errorText = string.Format(Resources.txtUSBStickDoesNotMatch, keys[0]);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Uses the same GetHardwareID arguments that testLicense and the server checks use for
        /// non-USB licenses, so the result is directly comparable with the license's ID lists.
        /// </summary>
        public static string GetHardwareID()
        { return global::License.Status.GetHardwareID(true, true, false, false); }
		/// <summary>
		/// Главный ли это сервер?
		/// </summary>
		public static bool IsServerMain()
		{
			// Reads LicenseInfo.Current and repeats only the main-server half of the server rule
			// in testLicense; none of the other checks run.
			LicenseInfo license = LicenseInfo.Current;
			string systemId = license.IsUsbLicense ? license.UsbSerialNumber : global::License.Status.GetHardwareID(true, true, false, false);
			return !license.UseServerHardwares || license.ServerHardwares.Contains(systemId, StringComparer.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Резервный ли это сервер?
		/// </summary>
		public static bool IsServerHidRedundant()
		{
			bool useRedundancyHid;
			ReadOnlyCollection<string> hardwareIds;
			// Repeats the redundant half of the server rule. It is false when no UseRedundancyHID
			// feature exists, and an enabled feature with an empty ID list accepts every machine.
			if (!TestRedundantServerLicenseExists(out useRedundancyHid, out hardwareIds))
				return false;

			string systemId = LicenseInfo.Current.IsUsbLicense ? LicenseInfo.Current.UsbSerialNumber : global::License.Status.GetHardwareID(true, true, false, false);
			return useRedundancyHid && (hardwareIds.Count == 0 || hardwareIds.Contains(systemId, StringComparer.InvariantCultureIgnoreCase));
		}

		/// <summary>
		/// Пользуемся ли мы Redundancy HID сервером (все равно основного, или резервного?)
		/// - Найден ли среди лицензий файл с именем "Redundancy"?
		/// - используем ли фичу UseRedundancyHID? в этом файле?
		/// </summary>
		public static bool TestRedundantServerLicenseExists(out bool useRedundancyHid, out ReadOnlyCollection<string> hardwareIds)
		{
			// Both outputs start as false and an empty list, so callers can use them even when
			// this returns false.
			useRedundancyHid = false;
			hardwareIds = new ReadOnlyCollection<string>(new List<string>(0));

			// Returns true whenever the feature key exists, even if the feature is disabled, so
			// callers must also check useRedundancyHid.
			if (!LicenseInfo.Current.Features.TryGetValue("UseRedundancyHID", out var ft))
				return false; // Нет лицензионного файла Redundancy

			// Only a ReadOnlyCollection<string> in Data is used as the ID list. Any other type
			// leaves the list empty, which the callers treat as matching any machine while the
			// feature is enabled.
			var hard = ft?.Data as ReadOnlyCollection<string>;
			if (hard != null)
				hardwareIds = hard;

			useRedundancyHid = ft != null && ft.Value;
			return true;
		}

		#region Вспомогательные функции
		/// <summary>
		/// Проверка серии оборудования, абстрактно
		/// </summary>
		/// <param name="serial">Серийный номер (или его составная часть)</param>
		/// <returns>true: серийный номер в лицензии имеется и равен заданному</returns>
		public static bool TestStationSerial(string serial)
		{
            if (!LicenseInfo.Current.UseStationSerials)
            { 
                return true;	// В лицензии нет списка серий оборудования, обязательного для проверки
	        }
			if (String.IsNullOrWhiteSpace(serial))
			{
				return true;	// Серия оборудования пустая, проверять нечего
            }
			// Only a non-blank serial, under a license that uses station serials, reaches this
			// lookup; matching ignores case.
			return LicenseInfo.Current.StationSerials.Contains(serial, StringComparer.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Проверка разрешения на дополнительное подключение оборудования
		/// </summary>
		/// <returns>True: подключение допустимо</returns>
		public static bool TestStationAdd()
		{
		    // Increments before testing, so the count includes the station being added, and a
		    // rejected call still raises it. Example: with StationCount 2 the first two calls
		    // return true, and the third and every later call return false.
		    return TestStationCount(++m_stationCount);
        }

		#endregion
		#region Проверка лимитов, взятых из серии системных типов лицензии

		/// <summary>
		/// Проверка кода продукта
		/// </summary>
		/// <param name="code">Код продукта</param>
		/// <returns>Код продукта из лицензии равен данному коду?</returns>
		public static bool TestProductCode(string code)
		{
			// Comparison ignores case and culture.
			return LicenseInfo.Current.ProductCode.Equals(code, StringComparison.InvariantCultureIgnoreCase);
		}

        /// /// <summary>
        /// Проверка наличия в лицензии заданного системного типа с лимитом не меньше, чем задано 
        /// </summary>
        /// <param name="systemType"></param>
        /// <param name="count">Целевое количество конкретного системного типа системы в лицензии на рабочих станциях</param>
        /// <returns></returns>
        public static bool TestSystemCount(SystemTypeInfo.SystemTypes systemType, int count)
        {
            // A license without a system-type section sets no limit. With a section, a type
            // missing from the list fails, and the limit is inclusive: a count equal to
            // system.Count passes. Find uses the first entry for the type.
            if (!LicenseInfo.Current.UseSystemTypes)
            {	// В лицензии нет информации о системных типах

                return true;
            }
            SystemTypeInfo system = LicenseInfo.Current.SystemTypes.Find((SystemTypeInfo item) => item.SystemType == systemType);
            return system != null && count <= system.Count;
        }
        /// <summary>
        /// Проверка наличия системного типа в лицензии, без проверки лимита
        /// </summary>
        /// <param name="systemType"></param>
        /// <returns></returns>
        public static bool TestSystemUsed(SystemTypeInfo.SystemTypes systemType)
		{
			// Unlike TestSystemCount, a license without system types reports the type as unused
			// rather than allowed.
			if (!LicenseInfo.Current.UseSystemTypes)
			{
				return false;
			}

			return LicenseInfo.Current.SystemTypes.Exists(item => item.SystemType == systemType);
		}

		#endregion
		#region Проверка лимитов, читаемых из лицензий по ключевым словам

		/// <summary>
		/// Limits are inclusive and apply only when the matching Use flag is set. Example: with
		/// StationCount 5, a count of 5 passes and 6 fails. The count tests below follow the same
		/// pattern.
		/// </summary>
		public static bool TestStationCount(int count)
		{
			if (!LicenseInfo.Current.UseStationCount)
			{	
				return true;
			}
			return count <= LicenseInfo.Current.StationCount;
		}

		public static bool TestAbonentCount(int count)
		{
			if (!LicenseInfo.Current.UseAbonentCount)
			{
				return true;
			}
			return count <= LicenseInfo.Current.AbonentCount;
		}

		public static bool TestAgentCount(int count)
		{
			if (!LicenseInfo.Current.UseAgentCount)
			{
				return true;
			}
			return count <= LicenseInfo.Current.AgentCount;
		}

		public static bool TestDispatcherCount(int count)
		{
			if (!LicenseInfo.Current.UseDispatcherCount)
			{
				return true;
			}
			return count <= LicenseInfo.Current.DispatcherCount;
		}

		public static bool TestUserCount(int count)
		{
			if (!LicenseInfo.Current.UseUserCount)
			{
				return true;
			}
			return count <= LicenseInfo.Current.UserCount;
		}

		public static bool TestPeersCount(int count)
		{
			if (!LicenseInfo.Current.UsePeersCount)
			{
				return true;
			}

			return count <= LicenseInfo.Current.PeersCount;
		}

		/// <summary>
		/// Unlike TestStationSerial, there is no shortcut for a blank serial: with UsePeerSerials
		/// set, the serial must be listed, ignoring case.
		/// </summary>
		public static bool TestPeerSerial(string serial)
		{
			if (!LicenseInfo.Current.UsePeerSerials)
			{    
				return true;
			}
			return LicenseInfo.Current.PeerSerials.Contains(serial, StringComparer.InvariantCultureIgnoreCase);
		}


		#endregion
		#region Проверка наличия фич в лицензии

		/// <summary>
		/// Проверка наличия фич в текущей лицензии на основе переданного LicenseFeature
		/// </summary>
		/// <param name="feature"></param>
		/// <returns></returns>
		public static bool TestFeature(LicenseFeature feature)
		{
			if (LicenseInfo.Current.Features.ContainsKey(feature.Name))
			{
				LicenseFeatureValue v = LicenseInfo.Current.Features[feature.Name];
				return v.Value && !v.IsExpired;
			}

			return false;
		}

		/// <summary>
		/// Same rule as the overload above, but against the given license instead of
		/// LicenseInfo.Current.
		/// </summary>
		public static bool TestFeature(LicenseInfo license, LicenseFeature feature)
		{
			if (license.Features.ContainsKey(feature.Name))
			{
				LicenseFeatureValue v = license.Features[feature.Name];
				return v.Value && !v.IsExpired;
			}

			return false;
		}

        /// <summary>
        /// Finds the first FeatureExpirations entry whose key name matches, ignoring case, and
        /// reads the expiry date from the paired value feature through GetFeatureDataDateTime. A
        /// missing entry or a MinValue date means not expired. The comparison is by local calendar
        /// day, so the feature counts as expired from the day after its date.
        /// </summary>
        public static bool TestFeatureExpired(LicenseFeature feature)
        {
            foreach (KeyValuePair<LicenseFeature, LicenseFeature> expiration in LicenseInfo.FeatureExpirations)
            {
                if (expiration.Key.Name.Equals(feature.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    DateTimeEx expdt = GetFeatureDataDateTime(expiration.Value);
                    if (expdt == DateTimeEx.MinValue)
                        return false;

                    return expdt.LocalDateTime.Date < DateTimeEx.Now.LocalDateTime.Date;
                }
            }
            return false;
        }

		/// <summary>
		/// Проверка наличия всех перечисленных фич в текущей лицензии
		/// </summary>
		/// <param name="features"></param>
		/// <returns></returns>
		public static bool TestFeaturesAll(params LicenseFeature[] features)
		{
			if (features == null || features.Length == 0)
				return true;

			return features.All(feature => LicenseValidator.TestFeature(feature));
		}

		/// <summary>
		/// Проверка наличия хотя бы одной из перечисленных фич в текущей лицензии
		/// </summary>
		/// <param name="features"></param>
		/// <returns></returns>
		public static bool TestFeaturesAny(params LicenseFeature[] features)
		{
			if (features == null || features.Length == 0)
				return true;

			return features.Any(feature => LicenseValidator.TestFeature(feature));
		}

		/// <summary>
		/// Проверка наличия фич в текущей лицензии по именам feature
		/// </summary>
		/// <param name="feature"></param>
		/// <returns></returns>
		public static bool TestFeature(string feature)
		{
			return LicenseInfo.Current.Features.ContainsKey(feature) && LicenseInfo.Current.Features[feature].Value;
		}

		/// <summary>
		/// Возвращает LicenseFeature по имени для проверки
		/// </summary>
		/// <param name="feature"></param>
		/// <returns></returns>
		public static LicenseFeature GetFeature(string feature)
		{
			return LicenseInfo.AvailableFeatures.Find(f => f.Name.Equals(feature, StringComparison.InvariantCultureIgnoreCase));
		}

		/// <summary>
		/// Получает значение нужной фичи, если нет или значение = false, будет возвращено значение по умолчанию (false)
		/// </summary>
		/// <param name="feature"></param>
		/// <returns></returns>
		public static bool GetFeatureDataBool(LicenseFeature feature)
		{
			try
			{
				if (feature.DataType != FeatureDataTypes.Bool)
					return (bool)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.Bool, null);

				if (LicenseInfo.Current.Features.ContainsKey(feature.Name))
				{
					LicenseFeatureValue val = LicenseInfo.Current.Features[feature.Name];
					if (val.Value == false)
						return (bool)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.Bool, null);

					return (bool)val.Data;
				}
				else
				{
					if (feature.DefaultValue == true)
						return (bool)feature.DefaultData;

					return (bool)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.Bool, null);
				}
			}
			catch
			{
				return (bool)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.Bool, null);
			}
		}
		/// <summary>
		/// Получает значение нужной фичи, если нет или значение = false, будет возвращено значение по умолчанию (false)
		/// </summary>
		/// <param name="feature"></param>
		/// <returns></returns>
		public static int GetFeatureDataInteger(LicenseFeature feature)
		{
			try
			{
				if (feature.DataType != FeatureDataTypes.Integer)
					return (int)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.Integer, null);

				if (LicenseInfo.Current.Features.ContainsKey(feature.Name))
				{
					LicenseFeatureValue val = LicenseInfo.Current.Features[feature.Name];
					if (val.Value == false)
						return (int)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.Integer, null);

					return (int)val.Data;
				}
				else
				{
					if (feature.DefaultValue == true)
						return (int)feature.DefaultData;

					return (int)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.Integer, null);
				}
			}
			catch
			{
				return (int)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.Integer, null);
			}
		}
		/// <summary>
		/// Получает значение нужной фичи, если нет или значение = false, будет возвращено значение по умолчанию (false)
		/// </summary>
		/// <param name="feature"></param>
		/// <returns></returns>
		public static DateTimeEx GetFeatureDataDateTime(LicenseFeature feature)
		{
			try
			{
				if (feature.DataType != FeatureDataTypes.DateTime)
					return (DateTimeEx)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.DateTime, null);

				if (LicenseInfo.Current.Features.ContainsKey(feature.Name))
				{
					LicenseFeatureValue val = LicenseInfo.Current.Features[feature.Name];
					if (val.Value == false)
						return (DateTimeEx)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.DateTime, null);

					return (DateTimeEx)val.Data;
				}
				else
				{
					if (feature.DefaultValue == true)
						return (DateTimeEx)feature.DefaultData;

					return (DateTimeEx)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.DateTime, null);
				}
			}
			catch
			{
				return (DateTimeEx)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.DateTime, null);
			}
		}
		/// <summary>
		/// Получает значение нужной фичи, если нет или значение = false, будет возвращено значение по умолчанию (false)
		/// </summary>
		/// <param name="feature"></param>
		/// <returns></returns>
		public static string GetFeatureDataString(LicenseFeature feature)
		{
			try
			{
				if (feature.DataType != FeatureDataTypes.String)
					return (string)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.String, null);

				if (LicenseInfo.Current.Features.ContainsKey(feature.Name))
				{
					LicenseFeatureValue val = LicenseInfo.Current.Features[feature.Name];
					if (val.Value == false)
						return (string)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.String, null);

					return (string)val.Data;
				}
				else
				{
					if (feature.DefaultValue == true)
						return (string)feature.DefaultData;

					return (string)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.String, null);
				}
			}
			catch
			{
				return (string)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.String, null);
			}
		}
		/// <summary>
		/// Получает значение нужной фичи, если нет или значение = false, будет возвращено значение по умолчанию (false)
		/// </summary>
		/// <param name="feature"></param>
		/// <returns></returns>
		public static ReadOnlyCollection<string> GetFeatureDataList(LicenseFeature feature)
		{
			try
			{
				// Both List and SerialList are read as string lists, and every fallback uses the
				// List default.
				if (feature.DataType != FeatureDataTypes.List && feature.DataType != FeatureDataTypes.SerialList)
					return (ReadOnlyCollection<string>)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.List, null);

				if (LicenseInfo.Current.Features.ContainsKey(feature.Name))
				{
					LicenseFeatureValue val = LicenseInfo.Current.Features[feature.Name];
					if (val.Value == false)
						return (ReadOnlyCollection<string>)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.List, null);

					return (ReadOnlyCollection<string>)val.Data;
				}
				else
				{
					if (feature.DefaultValue == true)
						return (ReadOnlyCollection<string>)feature.DefaultData;

					return (ReadOnlyCollection<string>)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.List, null);
				}
			}
			catch
			{
				return (ReadOnlyCollection<string>)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.List, null);
			}
		}
		/// <summary>
		/// Получает значение нужной фичи, если нет или значение = false, будет возвращено значение по умолчанию (false)
		/// </summary>
		/// <param name="feature"></param>
		/// <returns></returns>
		public static FeatureDataEnumeratorItem GetFeatureDataEnumerator(LicenseFeature feature, LicenseInfo license = null)
		{
            if (license == null)
                license = LicenseInfo.Current;
			try
			{
				if (feature.DataType != FeatureDataTypes.Enumerator)
					return (FeatureDataEnumeratorItem)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.Enumerator, null);

				if (license.Features.ContainsKey(feature.Name))
				{
					LicenseFeatureValue val = license.Features[feature.Name];
					if (val.Value == false)
						return (FeatureDataEnumeratorItem)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.Enumerator, null);

					return (FeatureDataEnumeratorItem)val.Data;
				}
				else
				{
					if (feature.DefaultValue == true)
						return (FeatureDataEnumeratorItem)feature.DefaultData;

					return (FeatureDataEnumeratorItem)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.Enumerator, null);
				}
			}
			catch
			{
				return (FeatureDataEnumeratorItem)LicenseFeatureValue.NormalizeFeatureData(FeatureDataTypes.Enumerator, null);
			}
		}

		#endregion
	}
}
