/*
 * Decides whether a given moment falls inside configured weekly working hours, and saves and loads
 * that configuration in a versioned binary format. IsWorkingHours looks through DayIntervals for
 * an entry whose first UTC day matches the moment's UTC weekday, then checks the time of day
 * against that entry's start and end. Serialize writes version 4. Deserialize reads the version
 * byte and picks one of three layouts, so its reads must mirror the write order exactly.
 */
using BelneLin.TimeInterval;
using GALVETIX.Time;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BelneLin.Helpers
{
    public class WorkingHours
    {

        #region Const members
        /// <summary>
        /// Serialize writes this first, and Deserialize uses it to choose a layout: below 3 goes to
        /// oldDeserialize, 3 carries two extra times before each interval, and anything higher
        /// reads intervals directly.
        /// </summary>
        private const byte C_VERSION = 4;
        #endregion

        #region Public members

        /// <summary>
        /// One millisecond before midnight, which is the last instant of a day at millisecond
        /// precision.
        /// </summary>
        public static readonly TimeSpan MaxDayTime = new TimeSpan(  0, 23, 59, 59, 999);

        public bool Activated { get; set; }



        #endregion

        #region Public methods


        public bool IsWorkingHours( DateTimeEx dateTime )
        {

            // if we are not in activated mode, always return true
            if( !Activated )
                return true;

            // All comparisons use UTC, so near midnight the weekday and time can differ from local
            // values.
            var nowDayOfWeek = dateTime.UtcDateTime.DayOfWeek;
            var nowTimeOfDay = dateTime.UtcDateTime.TimeOfDay;

            foreach( var day in DayIntervals )
            {
              // Only the first UTC day of each interval is compared. The first matching interval
              // whose window contains the time returns true, and an empty list yields false.
              if( day.GetUtcDays().First() == nowDayOfWeek )
              {
                var startTime = day.Times[0].Item1.UtcDateTime.TimeOfDay;
                var endTime = day.Times[1].Item1.UtcDateTime.TimeOfDay;

                // Example: with start 08:00 and end 00:00, a time of 23:00 is inside because a
                // zero end counts as open-ended. With end 17:00, the same time is outside.
                if( nowTimeOfDay >= startTime )
                {
                  // end time equal TimeSpan.Zero mean no end time
                  if( (nowTimeOfDay <= endTime) || (endTime == TimeSpan.Zero) )
                    return true;

                }

              }
            }

            return false;
        }

        public bool IsNowWorkingHours()
        {
            return IsWorkingHours( DateTimeEx.Now );
        }

        public void Serialize( BinaryWriter writer )
        {
            writer.Write( C_VERSION );

            writer.Write( Activated );

            writer.Write( DayIntervals.Count );
            foreach( var workingDay in DayIntervals )
            {
                // Each entry is flagged true so that the reader keeps it, since Deserialize drops
                // entries whose flag is false.
                writer.Write( true );
                workingDay.Serialize( writer );
            }
        }

        public void Deserialize( BinaryReader reader )
        {
            byte version = reader.ReadByte();

            Activated = reader.ReadBoolean();

            DayIntervals.Clear();

            if ( version < 3 )
            {
                oldDeserialize( version, reader );
            }
            else
            {

                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    var save = reader.ReadBoolean();
                    DayInterval dayInterval;

                    if (version == 3)
                    {
                        var startTime = reader.ReadDateTimeEx(false);
                        var endTime = reader.ReadDateTimeEx(false);

                        dayInterval = DayInterval.Deserialize(reader);

                        // Version 3 stored the times separately, so the interval is rebuilt from
                        // its first UTC day using those times.
                        dayInterval = new DayInterval(dayInterval.GetUtcDays().First(), startTime, endTime);
                    }
                    else
                    {
                        dayInterval = DayInterval.Deserialize(reader);
                    }

                    if (save)
                        DayIntervals.Add(dayInterval);
                }
            }
        }

        private void oldDeserialize( byte version, BinaryReader reader )
        {
            int count = reader.ReadInt32();
            for( int i = 0; i < count; i++ )
            {
                var day = (DayOfWeek)reader.ReadByte();

                var save = false;

                // Version 1 has no keep flag, so save stays false and its entries are read but
                // never added.
                if( version > 1 )
                {
                    save = reader.ReadBoolean();
                }

                var startTimeSpan = new TimeSpan(reader.ReadInt64());
                var endTimeSpan = new TimeSpan(reader.ReadInt64());

                var today = DateTimeEx.Today;


                // Stored ticks keep only the hours and minutes, placed on today's local date. For
                // example, 09:30:45 becomes 09:30 today.
                var startTime = new DateTimeEx(today.LocalDateTime.Year, today.LocalDateTime.Month, today.LocalDateTime.Day, startTimeSpan.Hours, startTimeSpan.Minutes, DateTimeExKind.Local );
                var endTime = new DateTimeEx( today.LocalDateTime.Year, today.LocalDateTime.Month, today.LocalDateTime.Day, endTimeSpan.Hours, endTimeSpan.Minutes, DateTimeExKind.Local );

                var dayInterval = new DayInterval(day, startTime, endTime);

                if( save )
                    DayIntervals.Add( dayInterval );

            }
        }

        #endregion

        /// <summary>
        /// Capacity is set to seven, one per weekday. Deserialize clears the list before refilling
        /// it.
        /// </summary>
        public List<DayInterval> DayIntervals = new List<DayInterval>( 7 );

    }


}
