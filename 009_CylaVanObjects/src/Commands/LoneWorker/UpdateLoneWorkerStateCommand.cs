/*
 * Carries a lone worker state definition as a command. Fill copies the summary fields from a
 * LoneWorkerState and, on request, the timing, escalation, button, icon and alarm fields too.
 * Serialize and Deserialize mirror each other field by field, so a change to one must be made in
 * the other. Optional parts (cancel button, escalation settings, alarm id) are each preceded by a
 * boolean presence flag, and the button list by an Int32 count. The icon is written as raw image
 * bytes and read back through ImageTools.
 */
using CylaVan.Objects.Policies.UserActivity;
using CylaVan.Objects.Profiles.RequestToTalkProfiles;
using CylaVan.Objects.Profiles.RequestToTalkProfiles.Common;
using CylaVan.Objects.Profiles.RequestToTalkProfiles.Group;
using BelneLin.Common;
using BelneLin.Network;
using System;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Commands.LoneWorker
{
    public class UpdateLoneWorkerStateCommand : IRequest
    {
        /// <summary>
        /// Always returns true. Without detail, the fields that UpdateDetails would set keep their
        /// previous values, which are the defaults on a new instance.
        /// </summary>
        public bool Fill(LoneWorkerState state, bool detail = false)
        {
            DefaultState = state.DefaultState;
            Name = state.Name;
            ColorRed = state.ColorRed;
            ColorAlpha = state.ColorAlpha;
            ColorGreen = state.ColorGreen;
            ColorBlue = state.ColorBlue;
            LoneWorkerStateId = state.LoneWorkerStateId;

            if (detail)
            {
                UpdateDetails(state);
            }
            return true;
        }

        /// <summary>
        /// AlarmId is assigned only when the state has an alarm; otherwise it keeps its prior
        /// value, including one left by an earlier fill of this instance.
        /// </summary>
        private void UpdateDetails(LoneWorkerState state)
        {
            CancelButton = state.CancelButton;
            RepeatPushesDelay = state.RepeatPushesDelay;
            Delay = state.Delay;
            RequestLocationDelay = state.RequestLocationDelay;
            RepeatAlarmCycle = state.RepeatAlarmCycle;
            RepeatAlarmDelay = state.RepeatAlarmDelay;
            RepeatLocationCount = state.RepeatLocationCount;
            RepeatAlarmCount = state.RepeatAlarmCount;

            LoneWorkerEscalationSetting = state.LoneWorkerEscalationSetting;
            EscalationSettings = state.EscalationSettings;
            LoneWorkerButtonDisplays = state.LoneWorkerButtonDisplays;
            Icon = state.Icon;
            if (state.Alarm != null)
            {
                AlarmId = (uint?)state.Alarm?.AlarmId;
            }           
        }

        public uint LoneWorkerStateId { get; set; }
        /// <summary>
        /// Null means no alarm; on the wire it is a presence flag, followed by the value only when
        /// the flag is true.
        /// </summary>
        public uint? AlarmId { get; set; }
        public bool DefaultState { get; set; }
        public string Name { get; set; }
        public int ColorRed { get; set; }
        public int ColorAlpha { get; set; }
        public int ColorGreen { get; set; }
        public int ColorBlue { get; set; }
        public LoneWorkerStateButtonDisplay CancelButton { get; set; }
        public LoneWorkerEscalationSetting EscalationSettings { get; set; }
        public List<LoneWorkerButtonDisplay> LoneWorkerButtonDisplays { get; set; }
        public LoneWorkerState.StateIcon Icon { get; set; }
        public uint RepeatPushesDelay { get; set; }
        public uint Delay { get; set; }
        public uint RequestLocationDelay { get; set; }
        public uint RepeatAlarmCycle { get; set; }
        public uint RepeatAlarmDelay { get; set; }
        public uint RepeatLocationCount { get; set; }
        public uint RepeatAlarmCount { get; set; }
        public CommandEnum Command => CommandEnum.UpdateLoneWorkerState;
        /// <summary>
        /// A boolean switch; it is separate from EscalationSettings, the object of the type that
        /// shares this name.
        /// </summary>
        public bool LoneWorkerEscalationSetting { get; set; }

        /// <summary>
        /// Reads in exactly the order Serialize writes. Colours are fixed-width Int32s, the timings
        /// UInt32s, and Name is length-prefixed by ReadString.
        /// </summary>
        public void Deserialize(BinaryReader reader)
        {
            DefaultState = reader.ReadBoolean();
            LoneWorkerStateId = reader.ReadUInt32();
            Name = reader.ReadString();
            ColorRed = reader.ReadInt32();
            ColorAlpha = reader.ReadInt32();
            ColorGreen = reader.ReadInt32();
            ColorBlue = reader.ReadInt32();

            // When the flag is false, CancelButton is left as it was rather than set to null.
            if (reader.ReadBoolean())
            {
                CancelButton = new LoneWorkerStateButtonDisplay();
                CancelButton.Deserialize(reader);
            }
            RepeatPushesDelay = reader.ReadUInt32();
            Delay = reader.ReadUInt32();
            RequestLocationDelay = reader.ReadUInt32();
            RepeatAlarmCycle = reader.ReadUInt32();
            RepeatAlarmDelay = reader.ReadUInt32();
            RepeatLocationCount = reader.ReadUInt32();
            RepeatAlarmCount = reader.ReadUInt32();
            

            LoneWorkerEscalationSetting = reader.ReadBoolean();
            // Same presence-flag pattern; a false flag leaves EscalationSettings unchanged.
            if (reader.ReadBoolean())
            {
                EscalationSettings = new LoneWorkerEscalationSetting();
                EscalationSettings.DeserializeAll(reader);
            }

            // Always yields a list, never null. A count of 0, or a negative one, skips the loop
            // and gives an empty list.
            int count = reader.ReadInt32();
            LoneWorkerButtonDisplays = new List<LoneWorkerButtonDisplay>();
            for (int i = 0; i < count; i++)
            {
                var lw = new LoneWorkerButtonDisplay();
                lw.Deserialize(reader);
                LoneWorkerButtonDisplays.Add(lw);
            }
            // The icon has no presence flag, so ImageTools reads it unconditionally, and Icon is
            // always constructed from whatever the loader returns.
            Image icon = null;
            ImageTools.LoadImageFromFile(reader, out icon);
            Icon = new LoneWorkerState.StateIcon(icon);

            // The last item. Unlike the earlier optional parts, an absent value here resets
            // AlarmId to null.
            if (reader.ReadBoolean())
            {
                AlarmId = reader.ReadUInt32();
            }
            else
            {
                AlarmId = null;
            }
        }

        /// <summary>
        /// Writes fields in the order Deserialize reads them. Icon has no presence flag, and
        /// Icon.Image is read unconditionally, so Icon must be set before calling.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(DefaultState);
            writer.Write(LoneWorkerStateId);
            writer.Write(Name);
            writer.Write(ColorRed);
            writer.Write(ColorAlpha);
            writer.Write(ColorGreen);
            writer.Write(ColorBlue);

            if (CancelButton != null)
            {
                writer.Write(true);
                CancelButton.Serialize(writer);
            }
            else
            {
                writer.Write(false);
            }
            writer.Write(RepeatPushesDelay);
            writer.Write(Delay);
            writer.Write(RequestLocationDelay);
            writer.Write(RepeatAlarmCycle);
            writer.Write(RepeatAlarmDelay);
            writer.Write(RepeatLocationCount);
            writer.Write(RepeatAlarmCount);


            writer.Write(LoneWorkerEscalationSetting);

            if (EscalationSettings != null)
            {
                writer.Write(true);
                EscalationSettings.Serialize(writer);
            }
            else
            {
                writer.Write(false);
            }

            // A null list is written as count 0, so it reads back as an empty list rather than
            // null.
            if (LoneWorkerButtonDisplays != null)
            {
                writer.Write(LoneWorkerButtonDisplays.Count);
                foreach (var lw in LoneWorkerButtonDisplays)
                    lw.Serialize(writer);
            }
            else
            {
                writer.Write(0);
            }


            // BinaryWriter.Write(byte[]) adds no length prefix, so any length information the
            // reader needs must be inside these bytes.
            writer.Write(Icon.Image.ToArray());


            // Written last; Deserialize reads this flag after the icon.
            if (AlarmId != null)
            {
                writer.Write(true);
                writer.Write((uint)AlarmId);
            }
            else
            {
                writer.Write(false);
            }

        }
    }
}
