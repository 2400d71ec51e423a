/*
 * Describes a screen saver policy: a display text, background and foreground colors, target
 * dispatcher ids or all dispatchers, and an inactivity period that defaults to 30 minutes.
 * Serialize writes base fields, a version byte, the text, each color, the dispatcher list, the
 * all-dispatchers flag and the period as ticks. Deserialize reads them in the same order. Unlike
 * the other descriptors here, it takes no LockManager lock.
 */
using BelneLin.Helpers;
using System.Collections.Generic;
using System;
using System.IO;
using System.Drawing;

namespace CylaVan.Objects.Policies.ScreenSaver
{
    public class PolicyDescriptorScreenSaver : PolicyDescriptorBase
    {
        private const byte C_VERSION = 1;   
        public string Text { get; set; } = "RalreNex";
        public Color BackColor { get; set; } = Color.RoyalBlue;
        public Color ForeColor { get; set; } = Color.WhiteSmoke;

        public List<int> Dispatchers { get; set; } = [];
        public bool AllDispatchers { get; set; } = true;

        public TimeSpan InactivityTime { get; set; } = TimeSpan.FromMinutes(30);

        public PolicyDescriptorScreenSaver() { }

        /// <summary>
        /// Reads the whole object, base part included, through this class's Deserialize.
        /// </summary>
        public PolicyDescriptorScreenSaver(BinaryReader reader) { Deserialize(reader); }

        public override PolicyInfoBase CreatePolicyInfo() { return new PolicyInfoScreenSaver(ID); }

        public override PolicyTypes PolicyType { get { return PolicyTypes.ScreenSaver; } }
        public override bool IsSystem { get { return false; } }
        public override bool IsStatic { get { return false; } }

        public override bool AlwaysStarted { get { return false; } }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(C_VERSION);
            writer.Write(Text);

            // Each color is stored as a flag followed by either its name or its ARGB int, so named
            // colors come back by name. RoyalBlue writes true and "RoyalBlue", while
            // Color.FromArgb(255, 10, 20, 30) writes false and its 32-bit ARGB value.
            writer.Write(BackColor.IsNamedColor);
            if (BackColor.IsNamedColor)
            {
                writer.Write(BackColor.Name);
            }
            else
            {
                writer.Write(BackColor.ToArgb());
            }

            writer.Write(ForeColor.IsNamedColor);
            if (ForeColor.IsNamedColor)
            {
                writer.Write(ForeColor.Name);
            }
            else
            {
                writer.Write(ForeColor.ToArgb());
            }

            Dispatchers.Serialize(writer);
            writer.Write(AllDispatchers);
            // Stored as ticks; the 30-minute default is 18,000,000,000 ticks.
            writer.Write(InactivityTime.Ticks);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            // Only one layout exists, so the version value is not checked.
            byte vers = reader.ReadByte();

            Text = reader.ReadString();

            // The flag written by Serialize picks between Color.FromName and Color.FromArgb for
            // the payload that follows.
            if (reader.ReadBoolean())
            {
                BackColor = Color.FromName(reader.ReadString());
            }
            else
            {
                BackColor = Color.FromArgb(reader.ReadInt32());
            }

            if (reader.ReadBoolean())
            {
                ForeColor = Color.FromName(reader.ReadString());
            }
            else
            {
                ForeColor = Color.FromArgb(reader.ReadInt32());
            }

            Dispatchers.Deserialize(reader);
            AllDispatchers = reader.ReadBoolean();
            InactivityTime = TimeSpan.FromTicks(reader.ReadInt64());
        }
    }

    public class PolicyInfoScreenSaver : PolicyInfoBase
    {
        public PolicyInfoScreenSaver(int policyId) : base(policyId) { }
    }

}
