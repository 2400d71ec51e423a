/*
 * Holds the settings for handling a request to talk: alert and notification flags, an optional
 * response group, automatic processing, an expiration time, reply texts and an ordered list of
 * RequestToTalkAction entries. The profile can be copied and compared. It can be serialized to XML
 * attributes, to a binary stream after the base class fields, or to a database command whose data
 * parameter is an XML string. The XML and binary writers skip ResponseGroup when ResponseToGroup
 * is false and skip the three texts when NotifyByText is false. The readers test the same flags,
 * so each flag must come before the field it controls. When no Actions element exists, the XML
 * reader builds the action list from flag attributes instead.
 */
namespace CylaVan.Objects.Profiles.RequestToTalkProfiles {
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.IO;
    using System.Xml;
    using BelneLin.Common;
    using BelneLin.Database;

    public class RequestToTalkProfile : BaseDefaultProfile, IEquatable<RequestToTalkProfile> {
        public bool CallAlertPopup { get; set; } = true;

        public bool ShowNotifyIcon { get; set; }

        public bool ApplyColorSchema { get; set; }

        public bool ResponseToGroup { get; set; }

        /// <summary>
        /// Starts at -1 on a new object. It is serialized only while ResponseToGroup is true;
        /// otherwise the readers leave it unchanged.
        /// </summary>
        public int ResponseGroup { get; set; } = -1;

        public bool AutoProcess { get; set; } = true;

        public bool WaitResponse { get; set; } = true;

        public bool AutoDelete { get; set; } = true;

        /// <summary>
        /// Serialized as whole seconds in an unsigned integer, so the 30-minute default becomes
        /// 1800 and fractions of a second are dropped.
        /// </summary>
        public TimeSpan ExpirationTime { get; set; } = TimeSpan.FromMinutes(30);

        /// <summary>
        /// Get-only: Update and both Deserialize methods replace its contents, never the list
        /// itself.
        /// </summary>
        public List<RequestToTalkAction> Actions { get; } = new List<RequestToTalkAction>();

        public bool NotifyByText { get; set; } = true;

        public bool NotifyByAudio { get; set; } = true;

        public string TextQueued { get; set; } = string.Empty;

        public string TextRejected { get; set; } = string.Empty;

        public string TextNotAvailable { get; set; } = string.Empty;

        /// <summary>
        /// A new profile starts with ID 0 and three actions, CallHandle, CallQueued and CallReject,
        /// each constructed with null.
        /// </summary>
        public RequestToTalkProfile() {
            this.ID = 0;
            this.Actions.Add(new RequestToTalkAction(RequestToTalkActionTypes.CallHandle, null));
            this.Actions.Add(new RequestToTalkAction(RequestToTalkActionTypes.CallQueued, null));
            this.Actions.Add(new RequestToTalkAction(RequestToTalkActionTypes.CallReject, null));
        }

        /// <summary>
        /// Does not run the parameterless constructor, so the default actions are not added;
        /// properties start from their initializers, and Deserialize overwrites them from the
        /// stream.
        /// </summary>
        public RequestToTalkProfile(BinaryReader reader) {
            Deserialize(reader);
        }

        /// <summary>
        /// ID and IsDefault are copied here because Update leaves them alone; the action list
        /// starts empty and Update fills it.
        /// </summary>
        public RequestToTalkProfile(RequestToTalkProfile source) {
            this.ID = source.ID;
            this.IsDefault = source.IsDefault;
            Update(source);
        }

        public override BelneLin.Common.ObjectType ObjectType {
            get { return BelneLin.Common.ObjectType.RequestToTalkProfile; }
        }

        /// <summary>
        /// Copies every setting except ID and IsDefault. Actions are rebuilt as new
        /// RequestToTalkAction objects made from the source's, so the two profiles do not share
        /// action instances.
        /// </summary>
        public void Update(RequestToTalkProfile source) {
            this.Name = source.Name;
            this.Description = source.Description;
            this.CallAlertPopup = source.CallAlertPopup;
            this.ShowNotifyIcon = source.ShowNotifyIcon;
            this.ApplyColorSchema = source.ApplyColorSchema;
            this.ResponseToGroup = source.ResponseToGroup;
            this.ResponseGroup = source.ResponseGroup;
            this.AutoProcess = source.AutoProcess;
            this.WaitResponse = source.WaitResponse;
            this.AutoDelete = source.AutoDelete;
            this.ExpirationTime = source.ExpirationTime;

            this.Actions.Clear();
            foreach (var action in source.Actions) {
                this.Actions.Add(new RequestToTalkAction(action));
            }

            this.NotifyByText = source.NotifyByText;
            this.NotifyByAudio = source.NotifyByAudio;
            this.TextQueued = source.TextQueued;
            this.TextRejected = source.TextRejected;
            this.TextNotAvailable = source.TextNotAvailable;
        }

        public bool Equals(RequestToTalkProfile other) {
            // Actions are compared as sets: each action must have an equal one in the other list
            // and vice versa, so order and repeats are ignored. For example, [A, A, B] equals [B,
            // A]. ID and IsDefault are not compared, and other must not be null.
            if (
                this.Name == other.Name &&
                this.Description == other.Description &&
                this.CallAlertPopup == other.CallAlertPopup &&
                this.ShowNotifyIcon == other.ShowNotifyIcon &&
                this.ApplyColorSchema == other.ApplyColorSchema &&
                this.ResponseToGroup == other.ResponseToGroup &&
                this.ResponseGroup == other.ResponseGroup &&
                this.AutoProcess == other.AutoProcess &&
                this.WaitResponse == other.WaitResponse &&
                this.AutoDelete == other.AutoDelete &&
                this.ExpirationTime.Equals(other.ExpirationTime) &&
                !this.Actions.Exists(a => !other.Actions.Exists(a1 => a1.Equals(a))) &&
                !other.Actions.Exists(a => !this.Actions.Exists(a1 => a1.Equals(a))) &&
                this.NotifyByText == other.NotifyByText &&
                this.NotifyByAudio == other.NotifyByAudio &&
                this.TextQueued == other.TextQueued &&
                this.TextRejected == other.TextRejected &&
                this.TextNotAvailable == other.TextNotAvailable
            ) {
                return true;
            }
            return false;
        }

        #region XML/Serialization interface

        public override void Serialize(XmlElement node) {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "CallAlertPopup", this.CallAlertPopup);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ShowNotifyIcon", this.ShowNotifyIcon);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ApplyColorSchema", this.ApplyColorSchema);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ResponseToGroup", this.ResponseToGroup);
            if (this.ResponseToGroup) {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "ResponseGroup", this.ResponseGroup);
            }
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AutoProcess", this.AutoProcess);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "WaitResponse", this.WaitResponse);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AutoDelete", this.AutoDelete);
            // The attribute is named ExpiredTime, not ExpirationTime; its value is whole seconds.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ExpiredTime", (uint)this.ExpirationTime.TotalSeconds);

            // Actions become child Action elements, in list order, under one Actions element. An
            // empty list still writes the Actions element, which the reader turns into a single
            // CallHandle action with "OK".
            var automat = XmlHelper.AppendElement(node.OwnerDocument, node, "Actions");
            foreach (var action in this.Actions) {
                var actionNode = XmlHelper.AppendElement(automat.OwnerDocument, automat, "Action");
                action.Serialize(actionNode);
            }

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "NotifyByText", this.NotifyByText);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "NotifyByAudio", this.NotifyByAudio);
            // The three texts are written only when NotifyByText is true.
            if (this.NotifyByText) {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "TextQueued", this.TextQueued);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "TextRejected", this.TextRejected);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "TextNotAvailable", this.TextNotAvailable);
            }
        }

        public override void Deserialize(XmlElement node) {
            // Each attribute read here falls back to the property's current value when it is
            // absent. The exception is the texts, which are cleared when NotifyByText is false.
            this.CallAlertPopup = node.TryGetAttributeBoolean("CallAlertPopup", this.CallAlertPopup);
            this.ShowNotifyIcon = node.TryGetAttributeBoolean("ShowNotifyIcon", this.ShowNotifyIcon);
            this.ApplyColorSchema = node.TryGetAttributeBoolean("ApplyColorSchema", this.ApplyColorSchema);
            this.ResponseToGroup = node.TryGetAttributeBoolean("ResponseToGroup", this.ResponseToGroup);
            if (this.ResponseToGroup) {
                this.ResponseGroup = node.TryGetAttributeInt("ResponseGroup", this.ResponseGroup);
            }
            this.AutoProcess = node.TryGetAttributeBoolean("AutoProcess", this.AutoProcess);
            this.WaitResponse = node.TryGetAttributeBoolean("WaitResponse", this.WaitResponse);
            this.AutoDelete = node.TryGetAttributeBoolean("AutoDelete", this.AutoDelete);
            // Reads whole seconds back into a TimeSpan; a missing attribute keeps the current
            // value through the same uint conversion.
            this.ExpirationTime = TimeSpan.FromSeconds(node.TryGetAttributeUInt("ExpiredTime", (uint)this.ExpirationTime.TotalSeconds));

            // The list is always rebuilt from the node, discarding whatever actions the object
            // held.
            this.Actions.Clear();
            var automat = node.SelectSingleNode("Actions") as XmlElement;
            if (automat != null) {
                // Action elements are read in document order, so the list order is preserved.
                foreach (XmlElement actionNode in automat.SelectNodes("Action")) {
                    var action = new RequestToTalkAction();
                    action.Deserialize(actionNode);
                    this.Actions.Add(action);
                }
            }
            else {
                // With no Actions element, the list is derived from four flag attributes whose
                // defaults are false, true, true and true. With all defaults the result is
                // CallHandle, CallQueued, CallReject, the same as a new profile.
                var disableWorkflow = node.TryGetAttributeBoolean("DisableWorkflow", false);
                var autoStartCall = node.TryGetAttributeBoolean("AutoStartCall", true);
                var allowRejectCall = node.TryGetAttributeBoolean("AllowRejectCall", true);
                var allowQueueCall = node.TryGetAttributeBoolean("AllowQueueCall", true);
                // DisableWorkflow overrides the other three flags: it yields a single CallHandle
                // action with "OK", and further down it turns AutoProcess off.
                if (disableWorkflow) {
                    this.Actions.Add(new RequestToTalkAction(RequestToTalkActionTypes.CallHandle, "OK"));
                }
                else {
                    if (autoStartCall) {
                        this.Actions.Add(new RequestToTalkAction(RequestToTalkActionTypes.CallHandle, null));
                    }
                    else {
                        // AutoStartCall false replaces CallHandle with CallAccept; queue and
                        // reject are then added independently of it.
                        this.Actions.Add(new RequestToTalkAction(RequestToTalkActionTypes.CallAccept, null));
                    }
                    if (allowQueueCall) {
                        this.Actions.Add(new RequestToTalkAction(RequestToTalkActionTypes.CallQueued, null));
                    }
                    if (allowRejectCall) {
                        this.Actions.Add(new RequestToTalkAction(RequestToTalkActionTypes.CallReject, null));
                    }
                }
                if (disableWorkflow) {
                    this.AutoProcess = false;
                }
            }
            // Only an Actions element without Action children reaches here with an empty list, and
            // it receives a single CallHandle with "OK".
            if (this.Actions.Count == 0) {
                this.Actions.Add(new RequestToTalkAction(RequestToTalkActionTypes.CallHandle, "OK"));
            }

            this.NotifyByText = node.TryGetAttributeBoolean("NotifyByText", this.NotifyByText);
            this.NotifyByAudio = node.TryGetAttributeBoolean("NotifyByAudio", this.NotifyByAudio);
            if (this.NotifyByText) {
                this.TextQueued = node.GetAttributeValue("TextQueued", this.TextQueued);
                this.TextRejected = node.GetAttributeValue("TextRejected", this.TextRejected);
                this.TextNotAvailable = node.GetAttributeValue("TextNotAvailable", this.TextNotAvailable);
            }
            else {
                // With NotifyByText off, the texts are cleared, which matches Serialize not
                // writing them.
                this.TextQueued = string.Empty;
                this.TextRejected = string.Empty;
                this.TextNotAvailable = string.Empty;
            }
        }

        public override void Serialize(BinaryWriter writer) {
            // The base class fields come first in the stream, and Deserialize calls
            // base.Deserialize at the same point.
            base.Serialize(writer);
            writer.Write(this.CallAlertPopup);
            writer.Write(this.ShowNotifyIcon);
            writer.Write(this.ApplyColorSchema);
            writer.Write(this.ResponseToGroup);
            if (this.ResponseToGroup) {
                // The four-byte ResponseGroup appears only after a true ResponseToGroup byte.
                writer.Write(this.ResponseGroup);
            }
            writer.Write(this.AutoProcess);
            writer.Write(this.WaitResponse);
            writer.Write(this.AutoDelete);
            writer.Write((uint)this.ExpirationTime.TotalSeconds);
            // The action count takes a single byte, and the reader loops exactly that many times.
            writer.Write((byte)this.Actions.Count);
            foreach (var action in this.Actions) {
                action.Serialize(writer);
            }

            writer.Write(this.NotifyByText);
            writer.Write(this.NotifyByAudio);
            if (this.NotifyByText) {
                writer.Write(this.TextQueued);
                writer.Write(this.TextRejected);
                writer.Write(this.TextNotAvailable);
            }
        }

        public override void Deserialize(BinaryReader reader) {
            // Reads fields in exactly the order Serialize(BinaryWriter) wrote them; each
            // conditional field is read only when the flag just read is true.
            base.Deserialize(reader);
            this.CallAlertPopup = reader.ReadBoolean();
            this.ShowNotifyIcon = reader.ReadBoolean();
            this.ApplyColorSchema = reader.ReadBoolean();
            this.ResponseToGroup = reader.ReadBoolean();
            if (this.ResponseToGroup) {
                // When ResponseToGroup is false, ResponseGroup keeps its current value, which on a
                // fresh object is -1.
                this.ResponseGroup = reader.ReadInt32();
            }
            this.AutoProcess = reader.ReadBoolean();
            this.WaitResponse = reader.ReadBoolean();
            this.AutoDelete = reader.ReadBoolean();
            this.ExpirationTime = TimeSpan.FromSeconds(reader.ReadUInt32());

            // Actions are replaced, so no earlier entries remain alongside the ones from the
            // stream.
            this.Actions.Clear();
            var count = reader.ReadByte();
            for (var i = 0; i < count; i++) {
                var action = new RequestToTalkAction();
                action.Deserialize(reader);
                this.Actions.Add(action);
            }

            this.NotifyByText = reader.ReadBoolean();
            this.NotifyByAudio = reader.ReadBoolean();
            if (this.NotifyByText) {
                this.TextQueued = reader.ReadString();
                this.TextRejected = reader.ReadString();
                this.TextNotAvailable = reader.ReadString();
            }
            else {
                this.TextQueued = string.Empty;
                this.TextRejected = string.Empty;
                this.TextNotAvailable = string.Empty;
            }
        }

        #endregion

        #region Database Serialization

        public void Serialize(TrboCommand cmd) {
            // Clears earlier parameters so the same command can be filled again for each save.
            cmd.RemoveParameters();
            // @id is always 0 and @is_default always true, whatever this profile's ID and
            // IsDefault hold; @profileType is the fixed value 13.
            cmd.AddParameter("@id", 0);
            cmd.AddParameter("@name", this.Name);
            cmd.AddParameter("@description", this.Description);
            cmd.AddParameter("@is_default", true);
            cmd.AddParameter("@profileType", (byte)13);
            // @data carries the string XmlHelper builds from this object under the root name
            // Configuration; Deserialize(DbDataReader) reads it back through
            // XmlHelper.LoadObjectFromXmlString.
            cmd.AddParameter("@data", XmlHelper.SaveObjectToXmlString(this, "Configuration"));
        }

        public void Deserialize(DbDataReader reader) {
            // Name and Description come from their own columns; Convert.ToString accepts a
            // database null without throwing.
            this.Name = Convert.ToString(reader["name"]);
            this.Description = Convert.ToString(reader["description"]);
            // ID is set to 0, matching the 0 written as @id; the remaining settings come from the
            // XML in the data column.
            this.ID = 0;
            XmlHelper.LoadObjectFromXmlString(this, Convert.ToString(reader["data"]));
        }
        #endregion
    }
}
