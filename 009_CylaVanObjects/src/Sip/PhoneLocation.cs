/*
 * Holds one phone number's location record (number parts, address parts, coordinates and an update
 * date) and moves it between a database command, a data reader and a printable address string.
 * Serialize writes every field as a named command parameter inside a LockManager lock on the
 * instance, and Deserialize reads the same column names back. The Fields indexer gives string
 * access to any field: its getter formats coordinates, and its setter validates the numeric phone
 * parts and parses coordinates. FormatAddress finds the %NAME% placeholders with parseParameters,
 * fills them from c_fieldsMap and the indexer through replaceParameter, and tidies the result with
 * normalizeAddress.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using BelneLin.Database;
using GALVETIX.Time;
using GALVETIX.Lock;
using CylaVan.Objects.Map;
using CylaVan.Objects.Properties;

namespace CylaVan.Objects.Sip
{
    public class PhoneLocation
    {
        /// <summary>
        /// Matches the empty string or a string made only of \d characters. The indexer setter uses
        /// it for the country code, area code and phone number, so an empty country or area code
        /// passes the digit check.
        /// </summary>
        private static readonly Regex m_regexDigits = new Regex(@"^\d*$");

        /// <summary>
        /// Used by FormatAddress when the given format is null or whitespace. Each %NAME% is filled
        /// only if NAME is in c_fieldsMap. The dashes, commas and spaces between placeholders are
        /// kept and later cleaned by normalizeAddress.
        /// </summary>
        public const string C_DEFAULT_ADDRESS_FORMAT = "%HOUSE_NUMBER%-%FLAT_NUMBER%, %STREET_NAME%, %COMMUNITY_NAME%, %STATE_NAME% %POSTCODE%, %COUNTRY_NAME%";
        /// <summary>
        /// Holds the same placeholders as the default template in reverse order, from postcode down
        /// to house and flat number.
        /// </summary>
        public const string C_DEFAULT_ADDRESS_FORMAT1 = "%POSTCODE%, %COUNTRY_NAME%, %STATE_NAME%, %COMMUNITY_NAME%, %STREET_NAME%, %HOUSE_NUMBER%-%FLAT_NUMBER%";

        #region Fields

        /// <summary>
        /// Selects one value of the record for the string indexer. None, and any value without a
        /// case, reads as an empty string and is ignored on write.
        /// </summary>
        public enum Fields : byte
        {
            None,
            CountryCode,
            AreaCode,
            PhoneNumber,
            PostCode,
            HouseNumber,
            HouseNumberSuffix,
            FlatNumber,
            StreetPrefix,
            StreetName,
            StreetSuffix,
            DirectionalPrefix,
            /// <summary>
            /// DirectionalPostfix is backed by the DirectionalSuffix property and stored in the
            /// directional_postfix column.
            /// </summary>
            DirectionalPostfix,
            CommunityName,
            StateName,
            CountryName,
            ExtraAddressInfo,
            CustomerName,
            ServiceClass,
            Latitude,
            Longitude
        }

        /// <summary>
        /// Maps the placeholder names used in address formats to record fields. FormatAddress
        /// matches a name by exact, case-sensitive comparison against the upper-cased placeholder
        /// name, and GetAllParameters returns the names in this order. Coordinates, phone parts,
        /// customer name and service class have no entry, so placeholders for them format as empty.
        /// </summary>
        private static Tuple<string, Fields>[] c_fieldsMap = new Tuple<string, Fields>[]
        {
            new Tuple<string,Fields>("HOUSE_NUMBER", Fields.HouseNumber),
            new Tuple<string,Fields>("FLAT_NUMBER", Fields.FlatNumber),
            new Tuple<string,Fields>("STREET_NAME", Fields.StreetName),
            new Tuple<string,Fields>("COMMUNITY_NAME", Fields.CommunityName),
            new Tuple<string,Fields>("STATE_NAME", Fields.StateName),
            new Tuple<string,Fields>("POSTCODE", Fields.PostCode),
            new Tuple<string,Fields>("COUNTRY_NAME", Fields.CountryName),
            new Tuple<string,Fields>("EXTRA_INFO", Fields.ExtraAddressInfo)
        };

        /// <summary>
        /// Backing field for CountryCode; Deserialize assigns it directly, so the indexer's length
        /// and digit checks are not applied to stored values.
        /// </summary>
        private string m_countryCode = string.Empty;
        public string PostCode
        {
            get;
            set;
        } = string.Empty;
        public string HouseNumber
        {
            get;
            set;
        } = string.Empty;
        public string HouseNumberSuffix
        {
            get;
            set;
        } = string.Empty;
        public string FlatNumber
        {
            get;
            set;
        } = string.Empty;
        public string DirectionalPrefix
        {
            get;
            set;
        } = string.Empty;
        public string StreetPrefix
        {
            get;
            set;
        } = string.Empty;
        public string StreetName
        {
            get;
            set;
        } = string.Empty;
        public string StreetSuffix
        {
            get;
            set;
        } = string.Empty;
        public string DirectionalSuffix
        {
            get;
            set;
        } = string.Empty;
        public string CommunityName
        {
            get;
            set;
        } = string.Empty;
        public string StateName
        {
            get;
            set;
        } = string.Empty;
        public string CountryName
        {
            get;
            set;
        } = string.Empty;
        public string ExtraAddressInfo
        {
            get;
            set;
        } = string.Empty;
        public string CustomerName
        {
            get;
            set;
        } = string.Empty;
        public string ServiceClass
        {
            get;
            set;
        } = string.Empty;


        /// <summary>
        /// Backing fields for AreaCode and PhoneNumber, also filled directly by Deserialize without
        /// the indexer's checks.
        /// </summary>
        private string m_areaCode = string.Empty;
        private string m_phoneNumber = string.Empty;
        /// <summary>
        /// Stays at DateTimeEx.MinValue until Deserialize or a caller sets it; Serialize stores its
        /// ServerDateTime value.
        /// </summary>
        public DateTimeEx UpdateDate
        {
            get;
            set;
        } = DateTimeEx.MinValue;

        #endregion

        #region constructor

        /// <summary>
        /// All string parts start empty and both coordinates start at 0, which the indexer reads
        /// back as empty strings.
        /// </summary>
        public PhoneLocation() { }

        #endregion

        #region internal methods

        /// <summary>
        /// Plain accessor with no checks; only the indexer setter enforces the rule of at most 3
        /// digits.
        /// </summary>
        public string CountryCode
        {
            get
            {
                return m_countryCode;
            }
            set
            {
                m_countryCode = value;
            }
        }
        /// <summary>
        /// Plain accessor; the limit of at most 5 digits is checked only in the indexer setter.
        /// </summary>
        public string AreaCode
        {
            get
            {
                return m_areaCode;
            }
            set
            {
                m_areaCode = value;
            }
        }

        /// <summary>
        /// Plain accessor; the indexer setter is what makes this required and limits it to 22
        /// digits.
        /// </summary>
        public string PhoneNumber
        {
            get
            {
                return m_phoneNumber;
            }
            set
            {
                m_phoneNumber = value;
            }
        }

        /// <summary>
        /// A value of exactly 0 means "not set": the indexer returns an empty string for it and
        /// stores 0 for blank input.
        /// </summary>
        public double Latitude
        {
            get;
            set;
        }

        public double Longitude
        {
            get;
            set;
        }

        /// <summary>
        /// Clears the command's parameters and adds one per stored column, named as the columns
        /// Deserialize reads, so one command can be reused for several records. All parameters are
        /// added inside a LockManager lock taken on this instance, which the using block releases.
        /// </summary>
        public void Serialize(TrboCommand cmd)
        {
            //Для потокобезопасности
            using (GALVETIX.Lock.LockManager.LockItem lck = GALVETIX.Lock.LockManager.Lock(this))
            {
                cmd.RemoveParameters();
                cmd.AddParameter("country_code", CountryCode);
                cmd.AddParameter("area_code", AreaCode);
                cmd.AddParameter("phone_number", PhoneNumber);
                cmd.AddParameter("post_code", PostCode);
                cmd.AddParameter("house_number", HouseNumber);
                cmd.AddParameter("house_number_suffix", HouseNumberSuffix);
                cmd.AddParameter("flat_number", FlatNumber);
                cmd.AddParameter("street_prefix", StreetPrefix);
                cmd.AddParameter("street_name", StreetName);
                cmd.AddParameter("street_suffix", StreetSuffix);
                cmd.AddParameter("directional_prefix", DirectionalPrefix);
                cmd.AddParameter("directional_postfix", DirectionalSuffix);
                cmd.AddParameter("community_name", CommunityName);
                cmd.AddParameter("state_name", StateName);
                cmd.AddParameter("country_name", CountryName);
                cmd.AddParameter("extra_address_info", ExtraAddressInfo);
                cmd.AddParameter("customer_name", CustomerName);
                cmd.AddParameter("service_class", ServiceClass);
                // Coordinates are passed as doubles, not as the formatted strings the indexer
                // returns.
                cmd.AddParameter("latitude", Latitude);
                cmd.AddParameter("longitude", Longitude);
                cmd.AddParameter("update_date", UpdateDate.ServerDateTime);
            }
        }

        public void Deserialize(DbDataReader reader)
        {
            m_countryCode = reader["country_code"].ToString().Trim();
            m_areaCode = reader["area_code"].ToString().Trim();
            m_phoneNumber = reader["phone_number"].ToString().Trim();
            PostCode = reader["post_code"].ToString().Trim();
            HouseNumber = reader["house_number"].ToString().Trim();
            HouseNumberSuffix = reader["house_number_suffix"].ToString().Trim();
            FlatNumber = reader["flat_number"].ToString().Trim();
            StreetPrefix = reader["street_prefix"].ToString().Trim();
            StreetName = reader["street_name"].ToString().Trim();
            StreetSuffix = reader["street_suffix"].ToString().Trim();
            DirectionalPrefix = reader["directional_prefix"].ToString().Trim();
            DirectionalSuffix = reader["directional_postfix"].ToString().Trim();
            CommunityName = reader["community_name"].ToString().Trim();
            StateName = reader["state_name"].ToString().Trim();
            CountryName = reader["country_name"].ToString().Trim();
            ExtraAddressInfo = reader["extra_address_info"].ToString().Trim();
            CustomerName = reader["customer_name"].ToString().Trim();
            ServiceClass = reader["service_class"].ToString().Trim();
            Latitude = Convert.ToDouble(reader["latitude"]);
            Longitude = Convert.ToDouble(reader["longitude"]);
            UpdateDate = DateTimeEx.Deserialize(reader, "update_date");
        }

        /// <summary>
        /// Gives string get and set access to the field chosen by Fields. FormatAddress uses the
        /// getter to fill every mapped placeholder except house number and street name.
        /// </summary>
        public string this[Fields field]
        {
            get
            {
                switch (field)
                {
                    case Fields.CountryCode:
                        return CountryCode;
                    case Fields.AreaCode:
                        return AreaCode;
                    case Fields.PhoneNumber:
                        return PhoneNumber;
                    case Fields.PostCode:
                        return PostCode;
                    case Fields.HouseNumber:
                        return HouseNumber;
                    case Fields.HouseNumberSuffix:
                        return HouseNumberSuffix;
                    case Fields.FlatNumber:
                        return FlatNumber;
                    case Fields.StreetPrefix:
                        return StreetPrefix;
                    case Fields.StreetName:
                        return StreetName;
                    case Fields.StreetSuffix:
                        return StreetSuffix;
                    case Fields.DirectionalPrefix:
                        return DirectionalPrefix;
                    case Fields.DirectionalPostfix:
                        return DirectionalSuffix;
                    case Fields.CommunityName:
                        return CommunityName;
                    case Fields.StateName:
                        return StateName;
                    case Fields.CountryName:
                        return CountryName;
                    case Fields.ExtraAddressInfo:
                        return ExtraAddressInfo;
                    case Fields.CustomerName:
                        return CustomerName;
                    case Fields.ServiceClass:
                        return ServiceClass;
                    case Fields.Latitude:
                        // Formats with six fixed decimals in the current culture: 55.7 reads as
                        // "55.700000" or "55,700000" depending on the decimal separator, and 0
                        // reads as empty.
                        return (Latitude != 0) ? Latitude.ToString("0.000000") : string.Empty;
                    case Fields.Longitude:
                        return (Longitude != 0) ? Longitude.ToString("0.000000") : string.Empty;
                    default:
                        return string.Empty;
                }
            }
            set
            {
                switch (field)
                {
                    // Null becomes empty, then the value must have at most 3 characters, all
                    // digits. So "" and "7" pass, while "1234" and "+7" throw FormatException.
                    case Fields.CountryCode:
                        if (value == null)
                        {
                            value = string.Empty;
                        }
                        if (value.Length > 3)
                        {
                            throw new FormatException(
                                string.Format(
                                    Resources.Error_InvalidFieldFormat,
                                    field.ToString()));
                        }
                        if (!m_regexDigits.IsMatch(value))
                        {
                            throw new FormatException(
                                string.Format(
                                    Resources.Error_InvalidFieldFormat,
                                    field.ToString()));
                        }
                        CountryCode = value;
                        break;
                    // Null becomes empty, then up to 5 digits are allowed: "495" passes and "49a"
                    // throws.
                    case Fields.AreaCode:
                        if (value == null)
                        {
                            value = string.Empty;
                        }
                        if (value.Length > 5)
                        {
                            throw new FormatException(
                                string.Format(
                                    Resources.Error_InvalidFieldFormat,
                                    field.ToString()));
                        }
                        if (!m_regexDigits.IsMatch(value))
                        {
                            throw new FormatException(
                                string.Format(
                                    Resources.Error_InvalidFieldFormat,
                                    field.ToString()));
                        }
                        AreaCode = value;
                        break;
                    case Fields.PhoneNumber:
                        // Null, empty or whitespace throws a FormatException without the resource
                        // message. This happens before the length check (at most 22) and the digit
                        // check, which do use that message.
                        if (string.IsNullOrWhiteSpace(value)) //required
                        {
                            throw new FormatException();
                        }
                        if (value.Length > 22)
                        {
                            throw new FormatException(
                                string.Format(
                                    Resources.Error_InvalidFieldFormat,
                                    field.ToString()));
                        }
                        if (!m_regexDigits.IsMatch(value))
                        {
                            throw new FormatException(
                                string.Format(
                                    Resources.Error_InvalidFieldFormat,
                                    field.ToString()));
                        }
                        PhoneNumber = value;
                        break;
                    // Address parts, customer name and service class take the value as given,
                    // including null, with no trimming or validation.
                    case Fields.PostCode:
                        PostCode = value;
                        break;
                    case Fields.HouseNumber:
                        HouseNumber = value;
                        break;
                    case Fields.HouseNumberSuffix:
                        HouseNumberSuffix = value;
                        break;
                    case Fields.FlatNumber:
                        FlatNumber = value;
                        break;
                    case Fields.StreetPrefix:
                        StreetPrefix = value;
                        break;
                    case Fields.StreetName:
                        StreetName = value;
                        break;
                    case Fields.StreetSuffix:
                        StreetSuffix = value;
                        break;
                    case Fields.DirectionalPrefix:
                        DirectionalPrefix = value;
                        break;
                    case Fields.DirectionalPostfix:
                        DirectionalSuffix = value;
                        break;
                    case Fields.CommunityName:
                        CommunityName = value;
                        break;
                    case Fields.StateName:
                        StateName = value;
                        break;
                    case Fields.CountryName:
                        CountryName = value;
                        break;
                    case Fields.ExtraAddressInfo:
                        ExtraAddressInfo = value;
                        break;
                    case Fields.CustomerName:
                        CustomerName = value;
                        break;
                    case Fields.ServiceClass:
                        ServiceClass = value;
                        break;
                    // Blank input resets the coordinate to 0, the "not set" value.
                    case Fields.Latitude:
                        if (string.IsNullOrWhiteSpace(value))
                        {
                            Latitude = 0;
                        }
                        else
                        { 
                            double resultDouble;
                            // Both '.' and ',' are replaced with the current culture's decimal
                            // separator before parsing, so "55.75" and "55,75" both give 55.75
                            // whichever separator the culture uses. Text that still fails to parse
                            // throws FormatException.
                            if (!double.TryParse(
                                    value
                                        .Replace(@".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)
                                        .Replace(@",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator),
                                out resultDouble))
                            {
                                throw new FormatException(
                                    string.Format(
                                        Resources.Error_InvalidFieldFormat,
                                        field.ToString()));
                            }
                            Latitude = resultDouble;
                        }
                        break;
                    case Fields.Longitude:
                        if (string.IsNullOrWhiteSpace(value))
                        {
                            Longitude = 0;
                        }
                        else
                        {
                            // Same parsing and blank handling as for latitude.
                            double resultDouble;
                            if (!double.TryParse(value
                                                        .Replace(@".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)
                                                        .Replace(@",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator),
                                out resultDouble))
                            {
                                throw new FormatException(
                                    string.Format(
                                        Resources.Error_InvalidFieldFormat,
                                        field.ToString()));
                            }
                            Longitude = resultDouble;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns a new list of the placeholder names from c_fieldsMap, without the surrounding %
        /// signs, in table order.
        /// </summary>
        public static List<string> GetAllParameters()
        {
            List<string> list = new List<string>();
            foreach (Tuple<string, Fields> tuple in c_fieldsMap)
            {
                list.Add(tuple.Item1);
            }
            return list;
        }

        #endregion

        #region Normalization

        /// <summary>
        /// Describes one %NAME% occurrence in the format string. It holds the upper-cased name
        /// between the signs, the index of the opening %, and the length including both signs.
        /// replaceParameter moves Start when an earlier placeholder changes length.
        /// </summary>
        private class AddressParamInfo
        {
            public AddressParamInfo(string name, int start, int length)
            {
                // Upper-casing lets "%street_name%" match the STREET_NAME entry.
                Name = name.ToUpper();
                Start = start;
                Length = length;
            }

            public string Name
            {
                get;
                set;
            }
            public int Start
            {
                get;
                set;
            }
            public int Length
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Builds an AddressInfo that carries the coordinates and an address made from format.
        /// Placeholders are found once by parseParameters and replaced left to right. Each
        /// replacement changes the string length, so replaceParameter shifts the recorded starts of
        /// the later placeholders. The filled string is then cleaned by normalizeAddress.
        /// </summary>
        public AddressInfo FormatAddress(string format)
        {
            AddressInfo result = new AddressInfo();
            result.Latitude = Latitude;
            result.Longitude = Longitude;

            if (string.IsNullOrWhiteSpace(format))
            {
                format = C_DEFAULT_ADDRESS_FORMAT;
            }

            List<AddressParamInfo> parameters = parseParameters(format);

            foreach (AddressParamInfo param in parameters)
            {
                // An unknown name, including the empty name produced by "%%", has no match and is
                // replaced with an empty string.
                Tuple<string, Fields> field = Array.Find(c_fieldsMap, t => t.Item1.Equals(param.Name));
                if (field == null)
                {
                    replaceParameter(ref format, parameters, param, string.Empty);
                }
                else
                {
                    switch (field.Item2)
                    {
                        case Fields.HouseNumber:
                            // The suffix is joined with a space even when it is empty, leaving "12
                            // " for normalizeAddress to tidy.
                            replaceParameter(ref format, parameters, param, HouseNumber + " " + HouseNumberSuffix);
                            break;
                        case Fields.StreetName:
                            // The five street parts are joined with single spaces, so empty parts
                            // leave runs of spaces. With only StreetName "Main" set, this gives "
                            // Main  ".
                            replaceParameter(ref format, parameters, param, DirectionalPrefix + " " + StreetPrefix + " " + StreetName + " " + StreetSuffix + " " + DirectionalSuffix);
                            break;
                        default:
                            // Every other mapped field is read through the indexer getter.
                            replaceParameter(ref format, parameters, param, this[field.Item2]);
                            break;
                    }
                }
            }

            // Example with the default format, HouseNumber "12", StreetName "Main", CommunityName
            // "Town" and the rest empty. The filled string is "12 -,   Main  , Town,  , ", which
            // normalizes to "12, Main, Town".
            result.Address = normalizeAddress(format);

            return result;
        }

        /// <summary>
        /// Removes separators left behind by empty parts. The ends are trimmed of spaces, commas,
        /// dashes and slashes once, first. Then each rule repeats until its pattern is gone: spaces
        /// around '-' and '/' are removed, a '-' or '/' before a comma is dropped, doubled '-', '/'
        /// and ',' collapse, a space before a comma goes, and space runs become one space. Trace:
        /// "12 -,   Main  , Town" becomes "12-,   Main  , Town", then "12,   Main  , Town", then
        /// "12,   Main, Town", then "12, Main, Town".
        /// </summary>
        private string normalizeAddress(string value)
        {
            value = value.Trim(' ', ',', '-', '/');
            // Loops because one Replace pass removes only one space in front of each dash, so "
            // -" needs three passes.
            while (value.IndexOf(" -") >= 0)
            {
                value = value.Replace(" -", "-");
            }
            while (value.IndexOf(@"- ") >= 0)
            {
                value = value.Replace(@"- ", @"-");
            }
            while (value.IndexOf(@"-,") >= 0)
            {
                value = value.Replace(@"-,", @",");
            }
            while (value.IndexOf(@"--") >= 0)
            {
                value = value.Replace(@"--", @"-");
            }
            while (value.IndexOf(" /") >= 0)
            {
                value = value.Replace(" /", "/");
            }
            while (value.IndexOf(@"/ ") >= 0)
            {
                value = value.Replace(@"/ ", @"/");
            }
            while (value.IndexOf(@"/,") >= 0)
            {
                value = value.Replace(@"/,", @",");
            }
            while (value.IndexOf(@"//") >= 0)
            {
                value = value.Replace(@"//", @"/");
            }
            while (value.IndexOf(@" ,") >= 0)
            {
                value = value.Replace(@" ,", @",");
            }
            while (value.IndexOf(@",,") >= 0)
            {
                value = value.Replace(@",,", @",");
            }
            while (value.IndexOf(@"  ") >= 0)
            {
                value = value.Replace("  ", " ");
            }
            return value;
        }

        /// <summary>
        /// Scans format for pairs of '%' from left to right. Each pair becomes one
        /// AddressParamInfo, and scanning resumes after the closing sign, so the list is in
        /// ascending Start order. A final unpaired '%' stays as text.
        /// </summary>
        private List<AddressParamInfo> parseParameters(string format)
        {
            List<AddressParamInfo> list = new List<AddressParamInfo>();

            int startIndex = 0;
            while (startIndex < format.Length)
            {
                int startParam = format.IndexOf('%', startIndex);
                if (startParam < 0)
                {
                    break;
                }

                int endParam = format.IndexOf('%', startParam + 1);
                if (endParam < 0)
                {
                    break;
                }

                // Example: "%POSTCODE%, x" gives name POSTCODE, Start 0 and Length 10, which
                // counts both signs.
                list.Add(new AddressParamInfo(format.Substring(startParam + 1, endParam - startParam - 1), startParam, endParam - startParam + 1));

                startIndex = endParam + 1;
            }

            return list;
        }

        /// <summary>
        /// Replaces the placeholder text at param.Start with value (null counts as empty) and
        /// shifts every later placeholder by the change in length. Example: "%HOUSE_NUMBER%"
        /// (length 14) at index 0 replaced by "12 " gives a diff of -11, so %FLAT_NUMBER% moves
        /// from 15 to 4. Earlier placeholders keep their starts because their text comes before the
        /// change.
        /// </summary>
        private void replaceParameter(ref string format, List<AddressParamInfo> parameters, AddressParamInfo param, string value)
        {
            value = value ?? string.Empty;
            int diff = value.Length - param.Length;
            format = format.Remove(param.Start, param.Length);
            format = format.Insert(param.Start, value);
            foreach (AddressParamInfo p in parameters)
            {
                if (p.Start > param.Start)
                {
                    p.Start = p.Start + diff;
                }
            }
        }

        #endregion
    }
}
