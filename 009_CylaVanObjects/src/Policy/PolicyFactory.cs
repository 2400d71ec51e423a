/*
 * Rebuilds policy descriptors from stored bytes. The binary overload peeks at the first byte as a
 * PolicyTypes value, steps back one byte and hands the reader to the matching descriptor's reader
 * constructor. The DbDataReader overload takes policy_id, active and policy_data from the current
 * row, decodes the blob through the binary overload, and then overwrites the descriptor's ID and
 * active flag with the row's values. An unknown type, or any exception while a descriptor is being
 * built, yields null instead of throwing.
 */
using System;
using System.Data.Common;
using System.IO;
using CylaVan.Objects.Policy.Agenda;
using CylaVan.Objects.Policy.BeaconFirebird;
using CylaVan.Objects.Policy.EventManager;
using CylaVan.Objects.Policy.ExportObjects;
using CylaVan.Objects.Policy.GpsMissingData;
using CylaVan.Objects.Policy.Hotsos;
using CylaVan.Objects.Policy.ImportObjects;
using CylaVan.Objects.Policy.LoneworkerDispatcher;
using CylaVan.Objects.Policy.PolicyTimer;
using CylaVan.Objects.Policy.Recorder;
using CylaVan.Objects.Policy.ScreenSaver;
using CylaVan.Objects.Policy.SchedulerReport;
using CylaVan.Objects.Policy.ShiftRadioName;
using CylaVan.Objects.Policy.SignIn;
using CylaVan.Objects.Policy.SignOut;
using CylaVan.Objects.Policy.Swd;
using CylaVan.Objects.Policy.VoiceDownloader;
using CylaVan.Objects.Policy.VoiceMessages;
using CylaVan.Objects.Policy.Loneworker;

namespace CylaVan.Objects.Policy
{
    public static class PolicyFactory
    {
        public static PolicyDescriptorBase CreatePolicy(BinaryReader reader)
        {
            // The peek and the rewind sit outside the try, so an empty or non-seekable stream
            // makes them throw to the caller instead of returning null.
            var type = (PolicyTypes)reader.ReadByte();
            // Stepping back lets each descriptor constructor read the stream from the same byte
            // its Serialize started writing at.
            reader.BaseStream.Position--;

            try
            {
                // Each case maps one enum value to its descriptor class. Any value without a case
                // falls through to null, so a new policy type needs a case here before it can be
                // loaded.
                switch (type)
                {
                    case PolicyTypes.LoneWorker:
                        return new PolicyDescriptorLoneWorker(reader);

                    case PolicyTypes.Geofencing:
                        return new PolicyDescriptorGeofencing(reader);

                    case PolicyTypes.Notification:
                        return new PolicyDescriptorNotification(reader);

                    case PolicyTypes.UserActivity:
                        return new PolicyDescriptorUserActivity(reader);

                    case PolicyTypes.ExportData:
                        return new PolicyDescriptorExportData(reader);

                    case PolicyTypes.IdleTime:
                        return new PolicyDescriptorIdleTime(reader);

                    case PolicyTypes.VoiceMessage:
                        return new PolicyDescriptorVoiceMessage(reader);

                    case PolicyTypes.Recorder:
                        return new PolicyDescriptorRecorder(reader);

                    case PolicyTypes.Agenda:
                        return new PolicyDescriptorAgenda(reader);

                    case PolicyTypes.ShiftRadioName:
                        return new PolicyDescriptorShiftRadioName(reader);

                    case PolicyTypes.BeaconFirebird:
                        return new PolicyDescriptorBeaconFirebird(reader);

                    case PolicyTypes.EventManager:
                        return new PolicyDescriptorEventManager(reader);

                    case PolicyTypes.SchedulerReport:
                        return new PolicyDescriptorSchedulerReport(reader);

                    case PolicyTypes.Swd:
                        return new PolicyDescriptorSwd(reader);

                    case PolicyTypes.LoneWorkerDispatcher:
                        return new PolicyDescriptorLoneWorkerDispatcher(reader);

                    case PolicyTypes.HotSosEmail:
                        return new PolicyDescriptorHotSos(reader);

                    case PolicyTypes.HotSosWS:
                        return new PolicyDescriptorHotSosWS(reader);

                    case PolicyTypes.Timer:
                        return new PolicyDescriptorTimer(reader);

                    case PolicyTypes.MissingGpsData:
                        return new PolicyDescriptorGpsMissingData(reader);

                    case PolicyTypes.SignIn:
                        return new PolicyDescriptorSignIn(reader);

                    case PolicyTypes.ImportRoutes:
                        return new PolicyDescriptorImportRoutes(reader);

                    case PolicyTypes.ImportPhoneLocations:
                        return new PolicyDescriptorImportPhoneLocations(reader);

                    case PolicyTypes.VoiceDownloader:
                        return new PolicyDescriptorVoiceDownloader(reader);

                    case PolicyTypes.ScreenSaver:
                        return new PolicyDescriptorScreenSaver(reader);

                    case PolicyTypes.ImportObjects:
                        return new PolicyDescriptorImportObjects(reader);

                    case PolicyTypes.ExportObjects:
                        return new PolicyDescriptorExportObjects(reader);

                    case PolicyTypes.SignOut:
                        return new PolicyDescriptorSignOut(reader);

                    case PolicyTypes.ScheduledLoneWorker:
                        return new PolicyDescriptorScheduledLoneWorker(reader);
                }
            }
            catch
            {
                // Any failure, such as a truncated stream, is reported as null. The reader is then
                // left wherever the failure happened.
                return null;
            }
            // Reached only when the type byte matches no case.
            return null;
        }

        public static PolicyDescriptorBase CreatePolicy(DbDataReader reader)
        {
            // These values come from the current row, so the caller must already have moved the
            // reader onto a row.
            var policyId = Convert.ToInt32(reader["policy_id"]);
            var active = Convert.ToBoolean(reader["active"]);

            // The blob is wrapped in a MemoryStream, which is seekable, as the rewind in the
            // binary overload requires.
            var policy = CreatePolicy(new BinaryReader(new MemoryStream((byte[])reader["policy_data"])));
            if (policy == null)
            {
                return null;
            }

            // The row's columns override any ID or active state decoded from the blob.
            policy.Active = active;
            policy.ID = policyId;

            return policy;
        }
    }
}
