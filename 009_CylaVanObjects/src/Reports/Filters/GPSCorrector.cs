/*
 * Cleans streams of GPS report records by dropping positions whose implied travel speed is
 * implausible and by lowering reported speeds that disagree with the distance actually covered.
 * CorrectLocation and CorrectSpeed are lazy iterators that share one windowing scheme: records are
 * bucketed per device id, a bucket is cleaned once it holds 30 records, and all but its last 10
 * are yielded, with the rest staying as context for the next batch. When the input ends, each
 * remaining bucket is cleaned and emitted in ascending device id order. Every check compares a
 * speed with GPSCorrectParams.AvailableSpeed, where the speed is a GPSUtils.CalcDelta distance
 * divided by the hours between record dates.
 */
using System;
using System.Collections.Generic;

using CylaVan.Objects.Map;
using BelneLin.Reporting;
using BelneLin;

namespace CylaVan.Objects.Reports.Filters
{
    /// <summary>
    /// Has only static members and keeps no state between calls, so each call builds its own
    /// per-device buckets.
    /// </summary>
    public class GPSCorrector
    {
        /// <summary>
        /// Nothing is grouped or filtered until the caller enumerates, and output from different
        /// devices interleaves as their buckets fill, so the result need not keep input order.
        /// </summary>
        public static IEnumerable<ReportDataRecord> CorrectLocation(GPSCorrectParams config, IEnumerable<ReportDataRecord> records)
        {
            // Keying by device id means each device's track is only ever compared with itself.
            SortedList<int, List<ReportDataRecord>> recordsByDevices = new SortedList<int, List<ReportDataRecord>>();

            foreach (ReportDataRecord record in records)
            {
                int deviceId = Convert.ToInt32(record["device_id"]);
                bool active = Convert.ToBoolean(record["active"]);
                double radius = Convert.ToDouble(record["radius"]);

                // Active records with a radius above 10 are dropped outright and never reach a
                // bucket or the output, while inactive records pass whatever their radius.
                if (active && radius > 10)
                    continue;

                List<ReportDataRecord> deviceRecords = null;
                if (!recordsByDevices.TryGetValue(deviceId, out deviceRecords))
                {
                    deviceRecords = new List<ReportDataRecord>(30);
                    recordsByDevices.Add(deviceId, deviceRecords);
                }
                deviceRecords.Add(record);

                // The 10 newest records are kept after trimming, so the first records of the next
                // batch still have earlier points to be compared with, and those 10 are filtered
                // again alongside them.
                if (deviceRecords.Count >= 30)
                {
                    filterLocationRecords(config, deviceRecords);

                    // Filtering can shrink the bucket to 10 or fewer, and then nothing is yielded
                    // until it fills to 30 again.
                    while (deviceRecords.Count > 10)
                    {
                        yield return deviceRecords[0];
                        deviceRecords.RemoveAt(0);
                    }
                }
            }

            // SortedList enumerates Values by ascending key, so leftovers come out device by
            // device in id order.
            foreach (List<ReportDataRecord> deviceRecords in recordsByDevices.Values)
            {
                filterLocationRecords(config, deviceRecords);

                foreach (ReportDataRecord record in deviceRecords)
                    yield return record;
            }
        }

        /// <summary>
        /// Applies the same outlier rule as filterLocationRecords to GPSInfo items, in place and in
        /// one pass over the whole list, with no active flag to skip and with absolute time gaps
        /// through testGpsAllow.
        /// </summary>
        public static void FilterLocationRecords(GPSCorrectParams config, List<GPSInfo> records)
        {
            // Counts accepted steps since the last reset; when the step from x to y fails but y to
            // z passes, a positive count spares x and is reset, while zero removes x as the
            // outlier.
            int activeRecordCount = 0;

            for (int x = 0; x < records.Count; x++)
            {
                GPSInfo record1 = records[x];
                
                // Every path through this loop ends in break, so y is always x + 1 here and the
                // loop only guards against x being last.
                for (int y = x + 1; y < records.Count; y++)
                {
                    GPSInfo record2 = records[y];

                    if (testGpsAllow(record1, record2, config))
                    {
                        activeRecordCount++;
                        break;
                    }

                    // We have not active recod? Try find other one
                    bool found = false;
                    // Only the first z after y is used; if there is none, the body never runs and
                    // y is removed below.
                    for (int z = y + 1; z < records.Count; z++)
                    {
                        GPSInfo record3 = records[z];

                        if (testGpsAllow(record2, record3, config))
                        {
                            if (activeRecordCount > 0)
                                activeRecordCount = 0;
                            else
                            {
                                // Removing x and then decrementing makes the outer loop revisit
                                // the same index, which now holds the record that followed x.
                                records.RemoveAt(x);
                                x--;
                                activeRecordCount = 0;
                            }
                        }
                        else
                        {
                            // Both steps, x to y and y to z, are too fast, so y is taken as the
                            // stray point, and x-- re-tests x against the record that followed y.
                            records.RemoveAt(y);
                            x--;
                        }

                        found = true;
                        break;
                    }

                    if (found)
                        break;

                    // Reject this record
                    records.RemoveAt(y);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns true when the speed between two fixes is below AvailableSpeed; Math.Abs makes
        /// their order irrelevant, and equal dates give an infinite or NaN speed, which never
        /// passes.
        /// </summary>
        private static bool testGpsAllow(GPSInfo gps1, GPSInfo gps2, GPSCorrectParams config)
        {
            double dis = GPSUtils.CalcDelta(gps1.Latitude, gps1.Longitude, gps2.Latitude, gps2.Longitude);
            // For example, a CalcDelta result of 5 over 0.1 hours gives 50, which is accepted when
            // AvailableSpeed is 60.
            double vel = dis / Math.Abs((gps2.InfoDate - gps1.InfoDate).TotalHours);
            return vel < config.AvailableSpeed;
        }

        /// <summary>
        /// Removes position outliers from one device bucket in place, looking only at active
        /// records, so inactive ones are never compared or removed.
        /// </summary>
        private static void filterLocationRecords(GPSCorrectParams config, List<ReportDataRecord> records)
        {
            int activeRecordCount = 0;

            for (int x = 0; x < records.Count; x++)
            {
                if (!Convert.ToBoolean(records[x]["active"]))
                    continue;

                DateTime date1 = Convert.ToDateTime(records[x]["date"]);
                double lat1 = Convert.ToDouble(records[x]["latitude"]);
                double lon1 = Convert.ToDouble(records[x]["longitude"]);

                // As in FilterLocationRecords, every non-skipped path breaks, so y is always the
                // first active record after x.
                for (int y = x + 1; y < records.Count; y++)
                {
                    if (!Convert.ToBoolean(records[y]["active"]))
                        continue;

                    DateTime date2 = Convert.ToDateTime(records[y]["date"]);
                    double lat2 = Convert.ToDouble(records[y]["latitude"]);
                    double lon2 = Convert.ToDouble(records[y]["longitude"]);

                    double dis = GPSUtils.CalcDelta(lat1, lon1, lat2, lon2);
                    // Unlike testGpsAllow, the time gap keeps its sign, so a record dated earlier
                    // than x gives a negative speed that passes whenever AvailableSpeed is
                    // positive; a zero gap gives infinity or NaN, which fails.
                    double vel = dis / (date2 - date1).TotalHours;

                    // Example: with AvailableSpeed 100, a step from x to y covering 30 in 0.2
                    // hours gives 150, so the jump is suspect and the next active record z decides
                    // which record goes.
                    if (vel < config.AvailableSpeed)
                    {
                        activeRecordCount++;
                        break;
                    }

                    // We have not active recod? Try find other one
                    bool found = false;
                    // Inactive records after y are skipped; the first active z decides, and if
                    // none exists, y is removed below.
                    for (int z = y + 1; z < records.Count; z++)
                    {
                        if (!Convert.ToBoolean(records[z]["active"]))
                            continue;
                        
                        DateTime date3 = Convert.ToDateTime(records[z]["date"]);
                        double lat3 = Convert.ToDouble(records[z]["latitude"]);
                        double lon3 = Convert.ToDouble(records[z]["longitude"]);

                        double dis2 = GPSUtils.CalcDelta(lat2, lon2, lat3, lon3);
                        // This speed uses the y-to-z distance divided by the time from y to z.
                        double vel2 = dis2 / (date3 - date2).TotalHours;

                        // If y to z passes, for instance 10 in 0.5 hours giving 20, then y looks
                        // right and x is the odd point: x is removed unless activeRecordCount
                        // shows accepted steps since the last reset, in which case only the count
                        // is reset.
                        if (vel2 < config.AvailableSpeed)
                        {
                            if (activeRecordCount > 0)
                                activeRecordCount = 0;
                            else
                            {
                                records.RemoveAt(x);
                                x--;
                                activeRecordCount = 0;
                            }
                        }
                        else
                        {
                            records.RemoveAt(y);
                            // x-- makes the outer loop test x again against the record that now
                            // follows it.
                            x--;
                        }

                        found = true;
                        break;
                    }

                    if (found)
                        break;

                    // Reject this record
                    records.RemoveAt(y);
                    break;
                }
            }
        }

        #region Speed Correction

        /// <summary>
        /// Uses the same per-device windowing and radius drop as CorrectLocation, but cleans each
        /// bucket with correctSpeedRecords.
        /// </summary>
        public static IEnumerable<ReportDataRecord> CorrectSpeed(GPSCorrectParams config, IEnumerable<ReportDataRecord> records)
        {
            SortedList<int, List<ReportDataRecord>> recordsByDevices = new SortedList<int, List<ReportDataRecord>>();

            foreach (ReportDataRecord record in records)
            {
                int deviceId = Convert.ToInt32(record["device_id"]);
                bool active = Convert.ToBoolean(record["active"]);
                double radius = Convert.ToDouble(record["radius"]);

                if (active && radius > 10)
                    continue;

                List<ReportDataRecord> deviceRecords = null;
                if (!recordsByDevices.TryGetValue(deviceId, out deviceRecords))
                {
                    deviceRecords = new List<ReportDataRecord>(30);
                    recordsByDevices.Add(deviceId, deviceRecords);
                }
                deviceRecords.Add(record);

                if (deviceRecords.Count >= 30)
                {
                    correctSpeedRecords(config, deviceRecords);

                    while (deviceRecords.Count > 10)
                    {
                        yield return deviceRecords[0];
                        deviceRecords.RemoveAt(0);
                    }
                }
            }

            foreach (List<ReportDataRecord> deviceRecords in recordsByDevices.Values)
            {
                correctSpeedRecords(config, deviceRecords);

                foreach (ReportDataRecord record in deviceRecords)
                    yield return record;
            }
        }

        /// <summary>
        /// Works on one bucket in place: it removes active records whose reported speed exceeds
        /// AvailableSpeed, and lowers speeds above 60% of it when the neighbouring positions show
        /// far slower movement.
        /// </summary>
        private static void correctSpeedRecords(GPSCorrectParams config, List<ReportDataRecord> records)
        {
            // Index of the last kept active record; it is null at the start and after any inactive
            // record, so the first active record after a gap is never recomputed.
            int? prevIndex = null;

            // Remove possible errorneous coords
            for (int x = 0; x < records.Count; x++)
            {
                if (!Convert.ToBoolean(records[x]["active"]))
                {
                    prevIndex = null;
                    continue;
                }

                double speed = Convert.ToDouble(records[x]["speed"]);
                if (speed > config.AvailableSpeed)
                {
                    // Removing at x cannot shift prevIndex, which always points before x.
                    records.RemoveAt(x);
                    x--;
                    // Previous index is unchanged
                    continue;
                }

                if (prevIndex != null && speed > config.AvailableSpeed * 0.6)
                {
                    int? nextIndex = null;
                    // Only the record at x + 1 is looked at, because the loop breaks on its first
                    // pass; nextIndex stays null when that record is inactive or x is last.
                    for (int i = x + 1; i < records.Count; i++)
                    {
                        if (!Convert.ToBoolean(records[i]["active"]))
                            break;
                        else
                        {
                            nextIndex = i;
                            break;
                        }
                    }

                    if (nextIndex.HasValue)
                    {
                        // Remove incorrect speed value
                        double dis = GPSUtils.CalcDelta(
                            Convert.ToDouble(records[prevIndex.Value]["latitude"]), 
                            Convert.ToDouble(records[prevIndex.Value]["longitude"]),
                            Convert.ToDouble(records[x]["latitude"]), 
                            Convert.ToDouble(records[x]["longitude"])) +
                            GPSUtils.CalcDelta(
                            Convert.ToDouble(records[x]["latitude"]),
                            Convert.ToDouble(records[x]["longitude"]),
                            Convert.ToDouble(records[nextIndex.Value]["latitude"]),
                            Convert.ToDouble(records[nextIndex.Value]["longitude"]));

                        // The elapsed time spans prev to next, the same route that dis measures,
                        // and the next record's own speed is not checked first.
                        TimeSpan elapsed = (Convert.ToDateTime(records[x]["date"]) - Convert.ToDateTime(records[prevIndex.Value]["date"])) + (
                            Convert.ToDateTime(records[nextIndex.Value]["date"]) - Convert.ToDateTime(records[x]["date"]));

                        double velocity = dis / elapsed.TotalHours;
                        // Example: with AvailableSpeed 100 and a reported speed of 80 (above 60),
                        // prev to x covering 0.5 and x to next covering 0.5 over 0.25 hours give a
                        // velocity of 4, and 40 < 80, so the speed becomes 4; a velocity of 8 or
                        // more would leave 80 unchanged.
                        if (velocity * 10 < speed)
                        {
                            // Self correct
                            records[x]["speed"] = velocity;
                        }
                    }
                }

                // Reached only for kept active records, because removed ones have already
                // continued, so prevIndex stays on the earlier record.
                prevIndex = x;
            }
        }

        #endregion
    }
}
