/*
 * Reads just enough of a serialized rule to choose its class, rewinds, and lets that class's
 * reading constructor parse the whole record. Streams of version 6 or earlier carry no type byte
 * and always become a MapGeofencingRule. Newer streams hold the type byte right after the version.
 * The reader's stream must allow setting Position.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;

namespace CylaVan.Objects.Policies.Geofencing
{
    public static class GeofencingRuleFactory
    {
        public static GeofencingRuleBase CreateGeofencingRule( BinaryReader reader )
        {
            var streamVersion = reader.ReadByte();
            if (streamVersion <= 6)
            {
                reader.BaseStream.Position -= 1;
                return new MapGeofencingRule( reader );
            }

            var rule = (RuleType)reader.ReadByte();
            // Rewinds past both bytes, so the constructor reads the version and type itself.
            reader.BaseStream.Position -= 2;
            
            switch (rule)
            {
                case RuleType.MapRegion:
                    return new MapGeofencingRule( reader );
                case RuleType.Beacon:
                    return new BeaconGeofencingRule( reader );
                case RuleType.Device:
                    return new DeviceGeofencingRule( reader );
                case RuleType.LoneWorker:
                    return new LoneWorkerRule( reader );
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
