/*
 * Holds a bracketed text template, a time zone, and radio, logical-group and radio-group
 * selections for the TmsToGps policy type, plus static checks of that template. Serialize and
 * Deserialize run under LockManager's lock and keep a fixed field order, with the time zone kept
 * as TimeZoneInfo's serialized string. ValidateTemplate accepts the bracketed fields [LAT], [LON]
 * and [TAG] and one date format, passing the date check to ValidateDateTemplate. DateTimePattern
 * separately finds a bracketed date format containing y, M, d, H and m characters.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using GALVETIX.Logger;
using GALVETIX.Map;
using GALVETIX.Lock;
using BelneLin.Helpers;
using System.Linq;

namespace CylaVan.Objects.Policies.TmsToGps
{
    public class PolicyDescriptorTmsToGps:PolicyDescriptorBase
    {
        private const byte C_VERSION = 1;

        /// <summary>
        /// The lookaheads require the bracket contents, up to the next bracket, to contain y, M, d,
        /// H and m; the lazy body then stops at the first ']' and the "dt" group holds the inner
        /// text. For the default Pattern it matches "[yyyy-MM-dd HH:mm]" with dt set to "yyyy-MM-dd
        /// HH:mm", and it skips "[LAT]".
        /// </summary>
        internal static Regex DateTimePattern { get; } = 
            new Regex(@"\[(?<dt>(?=[^\[\]]*y)(?=[^\[\]]*M)(?=[^\[\]]*d)(?=[^\[\]]*H)(?=[^\[\]]*m)[yMdHm\s\S]*?)\]");
        public string Pattern { get; set; } = "[yyyy-MM-dd HH:mm] [LAT] [LON]";
        public bool AllRadios { get; set; } = true;
        public TimeZoneInfo TimeZone { get; set; } = TimeZoneInfo.Utc;
        public HashSet<int> SelectedRadios { get; } = new HashSet<int>(0);
        public HashSet<int> SelectedLogicalGroups { get; } = new HashSet<int>(0);
        public HashSet<int> SelectedRadioGroups { get; } = new HashSet<int>(0);

        public PolicyDescriptorTmsToGps() { Name = Properties.Resources.PolicyName_TmsToGps; }
        /// <summary>
        /// Reads everything, base part included, through Deserialize.
        /// </summary>
        public PolicyDescriptorTmsToGps(BinaryReader reader) { Deserialize(reader); }

        public override PolicyInfoBase CreatePolicyInfo() { return new PolicyInfoTmsToGps(ID); }

        public override PolicyTypes PolicyType { get { return PolicyTypes.TmsToGps; } }
        public override bool IsSystem { get { return false; } }
        public override bool IsStatic { get { return false; } }
        public override bool AlwaysStarted { get { return false; } }

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);

                writer.Write(C_VERSION);
                writer.Write(Pattern);
                writer.Write(AllRadios);
                writer.Write(TimeZone.ToSerializedString());
                SelectedRadios.Serialize(writer);
                SelectedLogicalGroups.Serialize(writer);
                SelectedRadioGroups.Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);

                // The version byte is skipped because there is only one layout.
                reader.ReadByte();
                Pattern = reader.ReadString();
                AllRadios = reader.ReadBoolean();
                TimeZone = TimeZoneInfo.FromSerializedString(reader.ReadString());
                SelectedRadios.Deserialize(reader);
                SelectedLogicalGroups.Deserialize(reader);
                SelectedRadioGroups.Deserialize(reader);
            }
        }

        public static bool ValidateTemplate(string template, out string error)
        {
            error = null;

            if (string.IsNullOrWhiteSpace(template))
            {
                error = "Template is empty.";
                return false;
            }

            // Collects the contents of every bracket pair with no brackets inside; these are the
            // fields checked below.
            var matches = Regex.Matches(template, @"\[(?<value>[^\[\]]*)\]");

            // проверяем скобки: удаляем все корректные [..]
            string withoutValid = Regex.Replace(template, @"\[[^\[\]]*\]", "");

            // Any bracket left after removing the well-formed pairs means an unmatched or nested
            // bracket: "[[LAT]]" leaves "[]", and "[LAT]]" leaves "]".
            if (withoutValid.Contains("[") || withoutValid.Contains("]"))
            {
                error = "Invalid brackets in template.";
                return false;
            }

            var fields = new HashSet<string>(StringComparer.Ordinal);
            bool hasDate = false;

            foreach (Match m in matches)
            {
                string v = m.Groups["value"].Value;

                // Field names are compared exactly and case-sensitively, and each may appear only
                // once.
                if (v == "LAT" || v == "LON" || v == "TAG")
                {
                    if (!fields.Add(v))
                    {
                        error = $"Duplicate field: [{v}].";
                        return false;
                    }
                    continue;
                }

                // Anything else must be a date format; empty brackets "[]" fail here and end up
                // reported as an unknown field.
                if (ValidateDateTemplate(v))
                {
                    if (hasDate)
                    {
                        error = "Duplicate date field.";
                        return false;
                    }
                    hasDate = true;
                    continue;
                }

                error = $"Unknown or invalid field: [{v}].";
                return false;
            }

            // A date field is optional; only a second one is rejected.
            bool hasLat = fields.Contains("LAT");
            bool hasLon = fields.Contains("LON");
            bool hasTag = fields.Contains("TAG");

            // For example, "[LAT] [TAG]" fails here, while "[TAG]" alone passes the next check.
            if (hasLat ^ hasLon)
            {
                error = "LAT and LON must be specified together.";
                return false;
            }

            if (!hasLat && !hasTag)
            {
                error = "Template must contain LAT+LON or TAG.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Scans left to right for the tokens yyyy, MM, dd, HH, mm and ss, case-sensitively, and
        /// ignores any other text. A token seen twice fails; year, month and day must be all
        /// present or all absent; HH and mm are required, while ss is optional. So "HH:mm" and
        /// "yyyy-MM-dd HH:mm:ss" pass, "dd.MM HH:mm" fails for lack of yyyy, and "HH:mm:mm" fails
        /// as a duplicate.
        /// </summary>
        public static bool ValidateDateTemplate(string format)
        {
            if (string.IsNullOrEmpty(format))
                return false;

            var tokens = Regex.Matches(format, @"yyyy|MM|dd|HH|mm|ss");

            var seen = new HashSet<string>(StringComparer.Ordinal);

            foreach (Match match in tokens)
            {
                string v = match.Value;

                if (!seen.Add(v))
                    return false; // дубль
            }

            bool y = seen.Contains("yyyy");
            bool M = seen.Contains("MM");
            bool d = seen.Contains("dd");
            bool H = seen.Contains("HH");
            bool m = seen.Contains("mm");

            if ((y || M || d) && !(y && M && d))
                return false;

            if (!H || !m)
                return false;

            return true;
        }


    }

    public class PolicyInfoTmsToGps : PolicyInfoBase
    {
        public PolicyInfoTmsToGps(int policyId) : base(policyId) { }
    }
}
