/*
 * Turns workflow data into aligned "key: value" text lines. getParamList walks the data and
 * collects pairs: it recurses into object sets and emits entries for beacons and GPS info. Other
 * object types add nothing. displayList then pads every valued key to the longest one, and entries
 * with a blank value print as headings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CylaVan.Objects.Beacons;
using CylaVan.Objects;
using BelneLin.Logic.Utils;


namespace CylaVan.WebConsole.Helpers
{
    static public class DisplayHelper
    {
        public static string GetWorkflowDataText(object data)
        {
            var items = new List<KeyValuePair<string, string>>();
            getParamList(data, items);
            return displayList(items);
        }

        static void getParamList(object obj, List<KeyValuePair<string, string>> result)
        {
            // Recursion flattens nested sets in their stored order.
            if (obj is ObjectSet)
            {
                ObjectSet os = (ObjectSet)obj;
                foreach (var data in os.Objects)
                { getParamList(data, result); }
            }
            else if (obj is BeaconDescriptor)
            {
                var bc = (BeaconDescriptor)obj;
                // The "<b>" prefix with an empty value marks a section heading for displayList.
                result.Add(new KeyValuePair<string, string>("<b>Beacon", string.Empty));
                result.Add(new KeyValuePair<string, string>("Beacon Name", string.IsNullOrWhiteSpace(bc.Name) ? "Unknown" : bc.Name));
                result.Add(new KeyValuePair<string, string>("Beacon Type", bc.BeaconType.ToString()));
                // Zero or empty beacon fields are omitted rather than shown as 0.
                if (bc.Uuid != Guid.Empty)
                { result.Add(new KeyValuePair<string, string>("Beacon UUID", bc.Uuid.ToString())); }
                if (bc.Major != 0)
                { result.Add(new KeyValuePair<string, string>("Beacon Major", bc.Major.ToString())); }
                if (bc.Minor != 0)
                { result.Add(new KeyValuePair<string, string>("Beacon Minor", bc.Minor.ToString())); }
                if (bc.Rssi != 0)
                { result.Add(new KeyValuePair<string, string>("Beacon RSSI", bc.Rssi.ToString("0") + " dBm")); }
                if (bc.TxPower != 0)
                { result.Add(new KeyValuePair<string, string>("Beacon TX Power", bc.TxPower.ToString("0") + " dBm")); }
            }
            else if (obj is CylaVan.Objects.Map.GPSInfo)
            {
                var gps = (CylaVan.Objects.Map.GPSInfo)obj;
                if (gps.IsEmpty)
                { return; }

                result.Add(new KeyValuePair<string, string>("GPS Data", string.Empty));
                result.AddRange(UnitConverter.GetFullGPSParameters(gps.Latitude, gps.Longitude, gps.Altitude, gps.Radius,
                    gps.Speed, gps.Direction, gps.InfoDate, true));
            }
        }

        static string displayList(List<KeyValuePair<string, string>> items)
        {
            var sb = new StringBuilder();
            int maxKeyLen = 0;
            foreach (var kvp in items)
            {
                // Only entries with a value set the width, so headings do not widen the columns;
                // with keys "Beacon Name" (11) and "Beacon TX Power" (15), the first gets 4 spaces
                // after its colon.
                if (!string.IsNullOrWhiteSpace(kvp.Value) && kvp.Key.Length > maxKeyLen)
                { maxKeyLen = kvp.Key.Length; }
            }
            foreach (var kvp in items)
            {
                if (string.IsNullOrWhiteSpace(kvp.Value))
                {
                    // The "<b>" marker is stripped, and the heading is preceded by a blank line.
                    if (kvp.Key.StartsWith("<b>")) { sb.AppendLine(Environment.NewLine + kvp.Key.Substring(3)); }
                    else { sb.AppendLine(kvp.Key); }
                }
                else
                { sb.AppendLine(kvp.Key + ": " + new string(' ', maxKeyLen - kvp.Key.Length) + kvp.Value); }
            }
            return sb.ToString();
        }
    }
}
