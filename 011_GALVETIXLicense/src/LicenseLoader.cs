/*
 * Builds a LicenseInfo from the licensing library's global License.Status and converts license
 * settings to and from a SortedList of string keys named by EnumFixedFeatures. Load copies
 * evaluation and expiration data from the status, then passes the status key list to LoadKeys. Any
 * exception during that work marks the license invalid. LoadKeys reads each fixed key through read
 * helpers that return a default when the key is absent, then applies a feature list on top of
 * per-feature defaults. SaveKeys writes the same keys through write helpers, encoding lists as
 * "{a}{b}" strings that readList parses back. The write helpers use SortedList.Add, so the target
 * list must not already hold any of the keys written.
 */
using GALVETIX.License.UsbKey.Other;
using GALVETIX.Logger;
using static GALVETIX.Logger.Settings;
using GALVETIX.Time;
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace GALVETIX.License
{
    internal static class LicenseLoader
    {
        #region Constant

            /// <summary>
            /// Written by SaveKeys under the LicenseParamsVersion key.
            /// </summary>
            private const int C_PARAMS_VERSION = 2;

        #endregion

        #region Public

        #region Load

            public static LicenseInfo Load()
            {
                LicenseInfo myLicense = new LicenseInfo();
                // AllFeatures has to be filled before LoadKeys runs, because LoadKeys seeds
                // Features from it and ignores any feature name not found in it.
                myLicense.AllFeatures.AddRange(LicenseInfo.AvailableFeatures);
                try
                {
                    myLicense.IsLicenseValid = global::License.Status.Licensed;
                    if (global::License.Status.Evaluation_Lock_Enabled)
                    {
                        myLicense.EvaluationTime = global::License.Status.Evaluation_Time;
                        myLicense.EvaluationTimeCurrent = global::License.Status.Evaluation_Time_Current;
                        // The remaining count is added to today, e.g. Evaluation_Time 30 and
                        // Evaluation_Time_Current 12 give today plus 18 days.
                        myLicense.EvaluationDate = DateTimeEx.Today.AddDays(global::License.Status.Evaluation_Time - global::License.Status.Evaluation_Time_Current);
                    };
                    if (global::License.Status.Expiration_Date_Lock_Enable)
                        myLicense.ExpirationDate = new DateTimeEx(global::License.Status.Expiration_Date);
                    // KeyValueList may be null; LoadKeys then substitutes an empty list so every
                    // field takes its default.
                    LoadKeys(myLicense, global::License.Status.KeyValueList);
                }
                catch
                {
                    // Malformed values (for example a non-boolean Use flag that makes bool.Parse
                    // throw) land here. The partly filled license is still returned rather than
                    // the exception being rethrown.
                    myLicense.IsLicenseValid = false;
                }
                return myLicense;
            }

            /// <summary>
            /// Fills the identity fields, the usage limits and the feature table of license from
            /// keys. A missing key yields that field's default. Most Use flags default to true, but
            /// UseSystemTypes defaults to false. When a Use flag is false, its matching value is
            /// not read and the license keeps whatever it already held there.
            /// </summary>
            public static void LoadKeys(LicenseInfo license, SortedList keys)
            {
                // Only this substitute list is case-insensitive. A list passed in keeps whatever
                // comparer it was built with, so key matching depends on the caller.
                if (keys == null)
                    keys = new SortedList(StringComparer.InvariantCultureIgnoreCase);
                // Only parsed: a present but non-numeric value makes int.Parse throw here, before
                // any other field is read.
                readInt32(keys, EnumFixedFeatures.LicenseParamsVersion.ToString(), 0);
                #region Info

                license.LicenseID = readString(keys, EnumFixedFeatures.LicenseID.ToString(), System.Guid.Empty.ToString());
                license.LicenseCode = readString(keys, EnumFixedFeatures.LicenseCode.ToString(), string.Empty);
                Guid licenseGuid;
                // A blank code is derived from the ID, but only when the ID parses as a Guid.
                // Otherwise the code stays blank.
                if (string.IsNullOrWhiteSpace(license.LicenseCode) && System.Guid.TryParse(license.LicenseID, out licenseGuid))
                    license.LicenseCode = StringHelp.GetLicenseCode(licenseGuid);
                license.ProductName = readString(keys, EnumFixedFeatures.ProductName.ToString(), string.Empty);
                license.ProductCode = readString(keys, EnumFixedFeatures.ProductCode.ToString(), string.Empty);
                license.ProductVersion = readString(keys, EnumFixedFeatures.ProductVersion.ToString(), string.Empty);
                license.OwnerName = readString(keys, EnumFixedFeatures.OwnerName.ToString(), string.Empty);
                license.LicenseCreator = readString(keys, EnumFixedFeatures.Creator.ToString(), string.Empty);
                // Order matters: the update and release-max dates below fall back to this creation
                // date. It in turn falls back to DateTimeEx.MinValue, and readDate cuts every
                // value to its date part.
                license.LicenseCreateDate = readDate(keys, EnumFixedFeatures.LicenseCreateDate.ToString(), DateTimeEx.MinValue);
                license.LicenseUpdateDate = readDate(keys, EnumFixedFeatures.LicenseUpdateDate.ToString(), license.LicenseCreateDate);
                license.ReleaseMaxDate = readDate(keys, EnumFixedFeatures.ReleaseMaxDate.ToString(), license.LicenseCreateDate);
                license.InstanceName = readString(keys, EnumFixedFeatures.InstanceName.ToString(), string.Empty);
                var pdfInternalInformation = readString(keys, EnumFixedFeatures.LicenseInformationInternalPdf.ToString(), string.Empty);
                // A blank value leaves PdfLicenseInformation untouched instead of clearing it.
                if (!string.IsNullOrWhiteSpace(pdfInternalInformation))
                    license.PdfLicenseInformation = UsbKeyHelper.HexStrToByteArray(pdfInternalInformation);
                #endregion
                #region UsableValues

                // Serial and hardware lists are read with changeCase true, so their entries are
                // upper-cased, e.g. "{ab12}" becomes "AB12".
                license.UseStationSerials = readBoolean(keys, EnumFixedFeatures.UseStationSerials.ToString(), true);
                if (license.UseStationSerials)
                    license.StationSerials = readList(keys, EnumFixedFeatures.StationSerials.ToString(), true); // instanceName in Serial format
                license.UseStationCount = readBoolean(keys, EnumFixedFeatures.UseStationCount.ToString(), true);
                if (license.UseStationCount)
                    license.StationCount = readInt32(keys, EnumFixedFeatures.StationCount.ToString(), 0);
                license.UseAgentHardwares = readBoolean(keys, EnumFixedFeatures.UseAgentHardwares.ToString(), true);
                if (license.UseAgentHardwares)
                    license.AgentHardwares = readList(keys, EnumFixedFeatures.AgentHardwares.ToString(), true); // instanceName in Serial format

                license.UsePeersCount = readBoolean(keys, EnumFixedFeatures.UsePeersCount.ToString(), true);
                if (license.UsePeersCount)
                    license.PeersCount = readInt32(keys, EnumFixedFeatures.PeersCount.ToString(), 0); // server instance count
                license.UsePeerSerials = readBoolean(keys, EnumFixedFeatures.UsePeerSerials.ToString(), true);
                if (license.UsePeerSerials)
                    license.PeerSerials = readList(keys, EnumFixedFeatures.PeerSerials.ToString(), true); // server instateceName in Serial format
                license.UseAgentCount = readBoolean(keys, EnumFixedFeatures.UseAgentCount.ToString(), true);
                if (license.UseAgentCount)
                    license.AgentCount = readInt32(keys, EnumFixedFeatures.AgentCount.ToString(), 0); // agent instance count
                license.UseServerHardwares = readBoolean(keys, EnumFixedFeatures.UseServerHardwares.ToString(), true);
                if (license.UseServerHardwares)
                    license.ServerHardwares = readList(keys, EnumFixedFeatures.ServerHardwares.ToString(), true); // instanceName in Serial format

                license.UseSystemTypes = readBoolean(keys, EnumFixedFeatures.UseSystemTypes.ToString(), false);
                // Each raw entry keeps its case and is turned into a SystemTypeInfo by its string
                // constructor.
                if (license.UseSystemTypes)
                    license.SystemTypes = readList(keys, EnumFixedFeatures.SystemTypes.ToString(), item => new SystemTypeInfo(item));
                license.UseDispatcherCount = readBoolean(keys, EnumFixedFeatures.UseDispatcherCount.ToString(), true);
                if (license.UseDispatcherCount)
                    license.DispatcherCount = readInt32(keys, EnumFixedFeatures.DispatcherCount.ToString(), 0);
                license.UseUserCount = readBoolean(keys, EnumFixedFeatures.UseUserCount.ToString(), true);
                if (license.UseUserCount)
                    license.UserCount = readInt32(keys, EnumFixedFeatures.UserCount.ToString(), 0);
                license.UseAbonentCount = readBoolean(keys, EnumFixedFeatures.UseAbonentCount.ToString(), true);
                if (license.UseAbonentCount)
                    license.AbonentCount = readInt32(keys, EnumFixedFeatures.AbonentCount.ToString(), 0);

                #endregion
                #region Features

                // Rebuilding from AllFeatures makes every known feature present with its default.
                // Features not named in the key list keep that default, and a second LoadKeys call
                // carries nothing over from the first.
                license.Features.Clear();
                foreach (var feature in license.AllFeatures)
                    license.Features.Add(feature.Name, new LicenseFeatureValue(feature.DefaultValue, feature.DataType, feature.DefaultData, feature.EmptyListMeansAny));
                // Entries keep their case here; the name match below ignores case instead.
                var features = readList(keys, EnumFixedFeatures.Features.ToString());
                foreach (string myFeature in features)
                {
                    string sFeature;
                    bool bValue;
                    string sData = null;
                    // Each entry has one of three forms: "Name", which is enabled; "Name:bool"; or
                    // "Name:bool:data". For example "{Export:True:5}" gives sFeature "Export",
                    // bValue true and sData "5". Only the first two colons split the entry, so
                    // data may hold further colons or nested braces, such as "L:True:{a}{b}".
                    string sListValue = stripBraces(myFeature);
                    // The test is "> 0", so an entry that starts with ':' is taken whole as an
                    // enabled feature name.
                    if (sListValue.IndexOf(':') > 0)
                    {
                        sFeature = sListValue.Substring(0, sListValue.IndexOf(':'));
                        var sLicense = sListValue.Substring(sListValue.IndexOf(':') + 1);
                        if (sLicense.IndexOf(':') > 0)
                        {
                            if (!bool.TryParse(sLicense.Substring(0, sLicense.IndexOf(':')), out bValue))
                                bValue = false;
                            sData = sLicense.Substring(sLicense.IndexOf(':') + 1);
                        }
                        else 
                            if (!bool.TryParse(sLicense, out bValue))
                                bValue = false;
                    }
                    else
                    {
                        sFeature = sListValue;
                        bValue = true;
                    }
                    // Names not found in AllFeatures are skipped without error, and their entries
                    // have no effect.
                    var feature = license.AllFeatures.Find(item => item.Name.Equals(sFeature, StringComparison.CurrentCultureIgnoreCase));
                    if (feature != null) 
                    {
                        if (bValue)
                            license.Features[feature.Name] = new LicenseFeatureValue(true, feature.DataType, readFeatureData(feature.DataType, sData, feature.DefaultData), false) { EmptyListMeansAny = feature.EmptyListMeansAny };
                        else
                            license.Features[feature.Name] = new LicenseFeatureValue(false, feature.DataType, null, false);
                    }
                }

                #endregion
            }
            /// <summary>
            /// Trims the text, then removes one outer "{" and "}" pair per pass until a pass
            /// changes nothing, e.g. "{{A}}" becomes "{A}" and then "A". Null or whitespace input
            /// is returned unchanged.
            /// </summary>
            private static string stripBraces(string source)
            {
                if (string.IsNullOrWhiteSpace(source))
                    return source;
                var result = source.Trim();
                string previous;
                do
                {
                    previous = result;
                    {
                        if (result.StartsWith("{") && result.EndsWith("}"))
                        {
                            result = StringHelp.CutHeadIfEqual(result, "{");
                            result = StringHelp.CutTailIfEqual(result, "}");
                        }
                    }
                }
                while (string.Compare(result, previous) != 0);
                return result;
            }
        #endregion

        #region Save

            /// <summary>
            /// Writes every fixed key as a string in the form the matching read helper parses. The
            /// version key always gets C_PARAMS_VERSION. Each Use flag is always written, but its
            /// value only when the flag is true, mirroring LoadKeys. SortedList.Add throws
            /// ArgumentException if a key already exists, so keys must not already hold these
            /// names.
            /// </summary>
            public static void SaveKeys(LicenseInfo license, SortedList keys)
            {
                writeInt32(keys, EnumFixedFeatures.LicenseParamsVersion.ToString(), C_PARAMS_VERSION);
                writeString(keys, EnumFixedFeatures.LicenseID.ToString(), license.LicenseID);
                writeString(keys, EnumFixedFeatures.LicenseCode.ToString(), license.LicenseCode);
                writeString(keys, EnumFixedFeatures.ProductName.ToString(), license.ProductName);
                writeString(keys, EnumFixedFeatures.ProductCode.ToString(), license.ProductCode);
                writeString(keys, EnumFixedFeatures.ProductVersion.ToString(), license.ProductVersion);
                writeString(keys, EnumFixedFeatures.OwnerName.ToString(), license.OwnerName);
                writeString(keys, EnumFixedFeatures.Creator.ToString(), license.LicenseCreator);
                writeDate(keys, EnumFixedFeatures.LicenseCreateDate.ToString(), license.LicenseCreateDate);
                writeDate(keys, EnumFixedFeatures.LicenseUpdateDate.ToString(), license.LicenseUpdateDate);
                writeDate(keys, EnumFixedFeatures.ReleaseMaxDate.ToString(), license.ReleaseMaxDate);
                writeString(keys, EnumFixedFeatures.InstanceName.ToString(), license.InstanceName);

                writeBoolean(keys, EnumFixedFeatures.UseStationSerials.ToString(), license.UseStationSerials);
                if (license.UseStationSerials)
                    writeList(keys, EnumFixedFeatures.StationSerials.ToString(), license.StationSerials); // instanceName in Serial format
                writeBoolean(keys, EnumFixedFeatures.UseStationCount.ToString(), license.UseStationCount);
                if (license.UseStationCount)
                    writeInt32(keys, EnumFixedFeatures.StationCount.ToString(), license.StationCount);
                writeBoolean(keys, EnumFixedFeatures.UseAgentHardwares.ToString(), license.UseAgentHardwares);
                if (license.UseAgentHardwares)
                    writeList(keys, EnumFixedFeatures.AgentHardwares.ToString(), license.AgentHardwares); // instanceName in Serial format

                writeBoolean(keys, EnumFixedFeatures.UsePeersCount.ToString(), license.UsePeersCount);
                if (license.UsePeersCount)
                    writeInt32(keys, EnumFixedFeatures.PeersCount.ToString(), license.PeersCount); // server instance count
                writeBoolean(keys, EnumFixedFeatures.UsePeerSerials.ToString(), license.UsePeerSerials);
                if (license.UsePeerSerials)
                    writeList(keys, EnumFixedFeatures.PeerSerials.ToString(), license.PeerSerials); // server instance name in Serial format
                writeBoolean(keys, EnumFixedFeatures.UseAgentCount.ToString(), license.UseAgentCount);
                if (license.UseAgentCount)
                    writeInt32(keys, EnumFixedFeatures.AgentCount.ToString(), license.AgentCount); // agent instance count
                writeBoolean(keys, EnumFixedFeatures.UseServerHardwares.ToString(), license.UseServerHardwares);
                if (license.UseServerHardwares)
                    writeList(keys, EnumFixedFeatures.ServerHardwares.ToString(), license.ServerHardwares); // instanceName in Serial format

                writeBoolean(keys, EnumFixedFeatures.UseSystemTypes.ToString(), license.UseSystemTypes);
                if (license.UseSystemTypes)
                    writeList(keys, EnumFixedFeatures.SystemTypes.ToString(), license.SystemTypes, item => item.ToString());
                writeBoolean(keys, EnumFixedFeatures.UseDispatcherCount.ToString(), license.UseDispatcherCount);
                if (license.UseDispatcherCount)
                    writeInt32(keys, EnumFixedFeatures.DispatcherCount.ToString(), license.DispatcherCount);
                writeBoolean(keys, EnumFixedFeatures.UseUserCount.ToString(), license.UseUserCount);
                if (license.UseUserCount)
                    writeInt32(keys, EnumFixedFeatures.UserCount.ToString(), license.UserCount);
                writeBoolean(keys, EnumFixedFeatures.UseAbonentCount.ToString(), license.UseAbonentCount);
                if (license.UseAbonentCount)
                    writeInt32(keys, EnumFixedFeatures.AbonentCount.ToString(), license.AbonentCount);

                var features = new List<string>();
                foreach (var item in license.Features) 
                {
                    // Each feature becomes "Name:True" or "Name:False". Data is appended only for
                    // enabled features with a data type, e.g. an Integer feature with data 5 gives
                    // "Export:True:5". writeList then wraps each entry as "{Export:True:5}", which
                    // LoadKeys splits back apart.
                    var s = item.Key + ":" + item.Value.Value.ToString();
                    if (item.Value.DataType != FeatureDataTypes.None && item.Value.Value)
                        s += ":" + writeFeatureData(item.Value.DataType, item.Value.Data); 
                    features.Add(s);
                }
                writeList(keys, EnumFixedFeatures.Features.ToString(), features);
            }

            #region Write

            private static void writeInt32(SortedList keys, string key, int value)
            {
                // Invariant culture keeps the digits free of culture-specific formatting.
                keys.Add(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            /// <summary>
            /// The list may be null, which is stored as an empty string.
            /// </summary>
            private static void writeList(SortedList keys, string key, List<string> list)
            {
                keys.Add(key, writeList(list));
            }
            /// <summary>
            /// Unlike the overload above, list must not be null, since its Count is read before
            /// conversion.
            /// </summary>
            private static void writeList<T>(SortedList keys, string key, List<T> list, Func<T, string> converter)
            {
                var strList = new List<string>(list.Count);
                foreach (var item in list)
                    strList.Add(converter(item));
                keys.Add(key, writeList(strList));
            }
            /// <summary>
            /// Trims each item and wraps it in braces, e.g. ["a", " b "] gives "{a}{b}". A null
            /// list gives an empty string. Balanced braces inside an item survive, because readList
            /// tracks nesting.
            /// </summary>
            private static string writeList(IList<string> list)
            {
                StringBuilder sb = new StringBuilder();
                if (list != null)
                    foreach (string key in list)
                        sb.Append("{" + key.Trim() + "}");
                return sb.ToString();
            }

            private static void writeBoolean(SortedList keys, string key, bool value)
            {
                // bool.ToString gives "True" or "False", which bool.Parse in readBoolean accepts.
                keys.Add(key, value.ToString());
            }
            private static void writeDate(SortedList keys, string key, DateTimeEx value)
            {
                // Only the local date is kept and the time of day is dropped, matching readDate's
                // truncation on load.
                keys.Add(key, value.LocalDateTime.Date.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            private static void writeString(SortedList keys, string key, string value)
            {
                keys.Add(key, value);
            }
            /// <summary>
            /// Turns feature data into the text that readFeatureData parses for the same type. A
            /// DateTimeEx is written from its LocalDateTime, and other DateTime values are wrapped
            /// in a new DateTimeEx first. List types expect the ReadOnlyCollection&lt;string&gt;
            /// that readFeatureData produces, and the cast throws for anything else. Unknown types
            /// give an empty string.
            /// </summary>
            private static string writeFeatureData(FeatureDataTypes dataType, object value)
            {
                switch (dataType)
                {
                    case FeatureDataTypes.Bool: return Convert.ToBoolean(value).ToString();
                    case FeatureDataTypes.Integer: return Convert.ToInt32(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    case FeatureDataTypes.DateTime:
                        if (value is DateTimeEx) return ((DateTimeEx)value).LocalDateTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        return new DateTimeEx(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    case FeatureDataTypes.String: return value.ToString();
                    case FeatureDataTypes.List:
                    case FeatureDataTypes.SerialList: return writeList((ReadOnlyCollection<string>)value);
                    case FeatureDataTypes.Enumerator: return ((FeatureDataEnumeratorItem)value).ToString();
                    default: return string.Empty;
                }
            }
            #endregion

            #region Read

            /// <summary>
            /// A missing key gives defaultValue. A present null value comes back as an empty
            /// string, because Convert.ToString(object) maps null to string.Empty.
            /// </summary>
            private static string readString(SortedList keys, string key, string defaultValue)
            {
                if (!keys.ContainsKey(key)) return defaultValue;
                return Convert.ToString(keys[key]);
            }
            private static DateTimeEx readDate(SortedList keys, string key, DateTimeEx defaultValue)
            {
                // The default is also cut to its date part, so callers always get midnight values.
                if (!keys.ContainsKey(key)) return (DateTimeEx)defaultValue.LocalDateTime.Date;
                // Parsed with invariant culture to match writeDate, then reduced to the local
                // date.
                return (DateTimeEx)DateTimeEx.Parse(readString(keys, key, string.Empty), System.Globalization.CultureInfo.InvariantCulture).LocalDateTime.Date;
            }
            private static bool readBoolean(SortedList keys, string key, bool defaultValue)
            {
                if (!keys.ContainsKey(key)) return defaultValue;
                // bool.Parse accepts only true or false, ignoring case. Anything else throws,
                // which Load turns into an invalid license.
                return bool.Parse(readString(keys, key, string.Empty));
            }
            private static int readInt32(SortedList keys, string key, int defaultValue)
            {
                if (!keys.ContainsKey(key)) return defaultValue;
                return int.Parse(readString(keys, key, string.Empty));
            }
            /// <summary>
            /// changeCase null keeps the case, true upper-cases and false lower-cases each entry. A
            /// missing key gives an empty list.
            /// </summary>
            private static List<string> readList(SortedList keys, string key, bool? changeCase = null)
            {
                if (!keys.ContainsKey(key)) return new List<string>();
                return readList(readString(keys, key, string.Empty), changeCase);
            }
            /// <summary>
            /// The entries keep their case; converter is called once per entry in order.
            /// </summary>
            private static List<T> readList<T>(SortedList keys, string key, Func<string, T> converter)
            {
                if (!keys.ContainsKey(key)) return new List<T>();
                var list = readList(keys, key);
                var result = new List<T>(list.Count);
                foreach (var strItem in list)
                    result.Add(converter(strItem));
                return result;
            }
            /// <summary>
            /// Accepts two formats. If the trimmed value starts with "{" and ends with "}", each
            /// top-level brace group becomes one entry, with nesting kept, e.g. "{a}{b{c}}" gives
            /// "a" and "b{c}". Otherwise the value is split on , ; | / or \. Unlike the keyed
            /// overload, the default here lower-cases.
            /// </summary>
            private static List<string> readList(string value, bool? changeCase = false)
            {
                List<string> result = new List<string>();
                if (string.IsNullOrWhiteSpace(value))
                    return result;
                value = value.Trim();
                if (value.StartsWith("{") && value.EndsWith("}"))
                {
                    int cursorStart = 0;
                    while (true)
                    {
                        // Searching from cursorStart skips any text between groups, e.g. "{a}x{b}"
                        // gives "a" and "b".
                        cursorStart = value.IndexOf('{', cursorStart); // check if cursor found
                        if (cursorStart < 0) break;
                        // find last '}'
                        int numOpen = 0;
                        int cursorEnd = -1;
                        for (int cursorEndSearch = cursorStart + 1; cursorEndSearch < value.Length; cursorEndSearch++)
                        {
                            switch (value[cursorEndSearch])
                            {
                                case '{': numOpen++; break;
                                // A "}" that closes an inner "{" only lowers the nesting depth;
                                // the first "}" at depth zero ends the entry.
                                case '}':
                                    if (numOpen > 0) numOpen--;
                                    else cursorEnd = cursorEndSearch;
                                    break;
                            }
                            if (cursorEnd >= 0) break;
                        }
                        // An unclosed group stops parsing, so "{a}{b" yields only "a".
                        if (cursorEnd <= cursorStart) break;
                        var tilesString = value.Substring(cursorStart + 1, cursorEnd - cursorStart - 1); // grep string
                        if (changeCase.HasValue)
                            tilesString = changeCase.Value ? tilesString.ToUpperInvariant() : tilesString.ToLowerInvariant(); // change case
                        result.Add(tilesString);
                        // Stops once the closing brace is the last character, so the next search
                        // never starts past the end.
                        if (cursorEnd >= (value.Length - 1)) break; // check last character
                        cursorStart = cursorEnd + 1; // change start position                
                    }
                }
                else
                    foreach (var item in value.Split(new char[] { ',', ';', '|', '/', '\\' }, StringSplitOptions.RemoveEmptyEntries).ToList())
                    {
                        // Empty pieces are dropped by the split, but a blank piece becomes an
                        // empty entry after trimming, e.g. "a, ,b" gives "a", "" and "b".
                        var tilesString = item.Trim();
                        if (changeCase.HasValue)
                            tilesString = changeCase.Value ? tilesString.ToUpperInvariant() : tilesString.ToLowerInvariant(); // change case
                        result.Add(tilesString);
                    }
                return result;
            }
            /// <summary>
            /// Parses a feature's data text by type. Bool, Integer and DateTime return defaultValue
            /// when parsing fails, including for null. String returns defaultValue only for null.
            /// List lower-cases its entries and SerialList upper-cases them, and a null value gives
            /// an empty collection. Enumerator goes straight to FeatureDataEnumeratorItem.Parse
            /// with no fallback.
            /// </summary>
            private static object readFeatureData(FeatureDataTypes dataType, string value, object defaultValue)
            {
                switch (dataType)
                {
                    case FeatureDataTypes.Bool:
                        bool bValue;
                        if (bool.TryParse(value, out bValue)) return bValue;
                        return defaultValue;
                    case FeatureDataTypes.Integer:
                        int iValue;
                        if (int.TryParse(value, out iValue)) return iValue;
                        return defaultValue;
                    case FeatureDataTypes.DateTime:
                        DateTimeEx dtValue;
                        // Invariant culture matches the format writeFeatureData uses for DateTime
                        // data.
                        if (DateTimeEx.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dtValue)) return dtValue;
                        return defaultValue;
                    case FeatureDataTypes.String: return value ?? defaultValue;
                    case FeatureDataTypes.List: return new ReadOnlyCollection<string>(readList(value, false));
                    case FeatureDataTypes.SerialList: return new ReadOnlyCollection<string>(readList(value, true));
                    case FeatureDataTypes.Enumerator: return FeatureDataEnumeratorItem.Parse(value);
                    default: return defaultValue;
                }
            }


            #endregion

        #endregion

        #endregion
    }
}
