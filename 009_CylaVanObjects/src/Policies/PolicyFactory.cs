/*
 * Rebuilds policy descriptors from their stored form. The stream overload peeks at the leading
 * type byte, steps back one byte and hands the stream to the matching descriptor's reader
 * constructor. The database overload wraps a row's policy_data blob in a memory stream, calls the
 * stream overload, then sets ID and Active from the row's own columns.
 */
using System;
using System.Data.Common;
using System.IO;


namespace CylaVan.Objects.Policies
{
    public static class PolicyFactory
    {
        public static PolicyDescriptorBase CreatePolicy(BinaryReader reader)
        {
            // The type read and the rewind sit outside the try, so an empty stream or one that
            // cannot seek throws instead of returning null.
            var type = (PolicyTypes)reader.ReadByte();
            // Stepping back lets the chosen constructor read the stream from the same type byte
            // the factory just peeked at.
            reader.BaseStream.Position--;
            // Any exception thrown while a descriptor reads itself, for example from a truncated
            // stream, is swallowed and turned into null.
            try
            {
                // Each case maps one PolicyTypes value to its descriptor; a value without a case
                // falls through to the final null, so a new policy type needs a case here to be
                // loadable.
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
                        return new Recorder.PolicyDescriptorRecorder(reader);
                    case PolicyTypes.VoiceGateway:
                        return new VoiceGateway.PolicyDescriptorVoiceGateway(reader);
                    case PolicyTypes.Agenda:
                        return new Agenda.PolicyDescriptorAgenda(reader);
                    case PolicyTypes.ShiftRadioName:
                        return new ShiftRadioName.PolicyDescriptorShiftRadioName(reader);
                    case PolicyTypes.BeaconFirebird:
                        return new BeaconFirebird.PolicyDescriptorBeaconFirebird(reader);
                    case PolicyTypes.EventManager:
                        return new EventManager.PolicyDescriptorEventManager(reader);
                    case PolicyTypes.SchedulerReport:
                        return new SchedulerReport.PolicyDescriptorSchedulerReport(reader);
                    case PolicyTypes.Swd:
                        return new Swd.PolicyDescriptorSwd(reader);
                    case PolicyTypes.LoneWorkerDispatcher:
                        return new LoneworkerDispatcher.PolicyDescriptorLoneWorkerDispatcher(reader);
                    case PolicyTypes.HotSosEmail:
                        return new Hotsos.PolicyDescriptorHotSos(reader);
                    case PolicyTypes.HotSosWS:
                        return new Hotsos.PolicyDescriptorHotSosWS(reader);
                    case PolicyTypes.Timer:
                        return new PolicyTimer.PolicyDescriptorTimer(reader);
                    case PolicyTypes.MissingGpsData:
                        return new GpsMissingData.PolicyDescriptorGpsMissingData(reader);
                    case PolicyTypes.SignIn:
                        return new SignIn.PolicyDescriptorSignIn(reader);
                    case PolicyTypes.ImportRoutes:
                        return new PolicyDescriptorImportRoutes(reader);
                    case PolicyTypes.ImportPhoneLocations:
                        return new PolicyDescriptorImportPhoneLocations(reader);
                    case PolicyTypes.VoiceDownloader:
                        return new VoiceDownloader.PolicyDescriptorVoiceDownloader(reader);
                    case PolicyTypes.ScreenSaver:
                        return new ScreenSaver.PolicyDescriptorScreenSaver(reader);
                    case PolicyTypes.ImportObjects:
                        return new ImportObjects.PolicyDescriptorImportObjects(reader);
                    case PolicyTypes.ExportObjects:
                        return new ExportObjects.PolicyDescriptorExportObjects(reader);
                    case PolicyTypes.SignOut:
                        return new SignOut.PolicyDescriptorSignOut(reader);
                    case PolicyTypes.ScheduledLoneWorker:
                        return new Loneworker.PolicyDescriptorScheduledLoneWorker(reader);
                    case PolicyTypes.TmsToGps:
                        return new TmsToGps.PolicyDescriptorTmsToGps(reader);
                    case PolicyTypes.SumChannels:
                        return new SumChannels.PolicyDescriptorSumChannels(reader);
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        public static PolicyDescriptorBase CreatePolicy(DbDataReader reader)
        {
            // Columns are read before the blob is parsed; casting policy_data to byte[] needs a
            // non-null binary value in that column.
            var id = Convert.ToInt32(reader["policy_id"]);
            var active = Convert.ToBoolean(reader["active"]);
            
            var obj = CreatePolicy(new BinaryReader(new MemoryStream((byte[])reader["policy_data"])));
            // Null from the stream overload, meaning an unknown type or a failed read, is passed
            // on as is.
            if (obj == null)
                return null;

            // The row's columns override whatever ID and active flag the blob carried, so the
            // row's values win.
            obj.Active = active;
            obj.ID = id;

            return obj;
        }
    }
}
