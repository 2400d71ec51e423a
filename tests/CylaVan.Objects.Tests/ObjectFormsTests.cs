using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using BelneLin.Common;
using BelneLin.Objects;
using CylaVan.Objects;
using CylaVan.Objects.CustomFields;
using CylaVan.Objects.Devices;
using CylaVan.Objects.ExternalConnections;
using CylaVan.Objects.Map;
using CylaVan.Objects.Messages;
using CylaVan.Objects.Policies;
using CylaVan.Objects.Policies.Notification;
using CylaVan.Objects.Policies.SchedulerReport;
using CylaVan.Objects.Reports;
using CylaVan.Objects.Serialization;
using CylaVan.Objects.Telemetry;
using CylaVan.Objects.TelemtryFan;
using CylaVan.Objects.Voice;
using Xunit;

namespace CylaVan.Objects.Tests
{
    /// <summary>
    /// Every object kind travels as its ObjectType code followed by its body; the deserializer
    /// must rebuild the same kind from that, and the XML form must read back what it wrote.
    /// </summary>
    public class ObjectFormsTests
    {
        /// <summary>
        /// An object as its callers fill it: texts set and, for the kinds that need them, the
        /// parts they always travel with.
        /// </summary>
        private static ISerializableObjectExt filled(Type type)
        {
            object obj;
            if (type == typeof(TelemetryObject))
                obj = new TelemetryObject(1, new Device(), new VIOInfo(TelemetryVioTypes.DOut, 2, 0), new VIOInfo(TelemetryVioTypes.DOut, 3, 0), new VIOInfo(TelemetryVioTypes.DIn, 8, 0));
            else if (type == typeof(CallInfo))
                obj = new CallInfo(CallTypes.GroupCall, CallPriority.Normal, new ContactInfo(ContactTypes.Device, 1, "radio"), new ContactInfo(ContactTypes.DeviceGroup, 2, "group"), null);
            else if (type == typeof(ActivePolicyInfo))
                obj = new ActivePolicyInfo(new PolicyDescriptorNotification(), 1, new PolicyInfoNotification(1));
            else
                obj = Activator.CreateInstance(type);
            if (obj is CustomFieldValue value) value.Target = new TargetType(1, ObjectType.Device);
            if (obj is NotifyChangeStatusMessage message) message.Gps = new GPSInfo(0);
            foreach (var property in type.GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0))
                if (property.GetValue(obj) == null) property.SetValue(obj, "x");
            if (obj is PolicyDescriptorSchedulerReport report) report.Report = ReportFactory.CreateReport(BelneLin.Reporting.ReportEnum.GPSByFilter);
            return (ISerializableObjectExt)obj;
        }

        private static Type[] objectKinds() => typeof(ObjectBase).Assembly.GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && typeof(ISerializableObjectExt).IsAssignableFrom(t)
                        && t.GetConstructor(Type.EmptyTypes) != null && t.GetConstructor(new[] { typeof(BinaryReader) }) != null
                        && ((ISerializableObjectExt)Activator.CreateInstance(t)).ObjectType != ObjectType.None)
            .ToArray();

        private static byte[] write(ISerializableObjectExt obj)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write((int)obj.ObjectType);
            obj.Serialize(writer);
            return stream.ToArray();
        }

        [Fact]
        public void EveryObjectKind_RoundTripsThroughObjectDeserializer()
        {
            var failures = objectKinds().Select(type =>
            {
                try
                {
                    var bytes = write(filled(type));
                    var reader = new BinaryReader(new MemoryStream(bytes));
                    var copy = ObjectDeserializer.Instance.CreateObject(reader);
                    if (copy == null || !type.IsInstanceOfType(copy)) return type.Name + ": read back as " + copy?.GetType().Name;
                    if (reader.BaseStream.Position != bytes.Length) return type.Name + ": body not read to its end";
                    // Passwords are written encrypted with a fresh salt, so the copy is compared by size.
                    return write((ISerializableObjectExt)copy).Length == bytes.Length ? null : type.Name + ": copy writes another body";
                }
                catch (Exception e)
                {
                    return type.Name + ": " + e.GetType().Name + " " + e.Message;
                }
            }).Where(f => f != null).ToList();
            Assert.True(objectKinds().Length > 40);
            Assert.True(failures.Count == 0, string.Join("\n", failures));
        }

        [Fact]
        public void MessageTemplate_KeepsTheWholeTemplateItIsGivenWhereverTheStreamStands()
        {
            // A template as its editor writes it: version, guid, filling flag, then the body; the
            // stream is handed over where the writing left it, at its end.
            var guid = Guid.NewGuid();
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write(2);
            writer.Write(guid.ToByteArray());
            writer.Write((byte)1);
            writer.Write(new byte[] { 1, 2, 3, 4, 5 });
            var template = new MessageTemplate("Shift report", stream);
            Assert.Equal(2, template.Version);
            Assert.Equal(guid, template.TemplateGuid);
            Assert.True(template.FillingTemplate);
            Assert.Equal(stream.ToArray(), template.TemplateStream.ToArray());
        }

        [Fact]
        public void EveryObjectKindWithXmlForm_ReadsBackItsXml()
        {
            var kinds = objectKinds().Where(t => t.GetMethod("Serialize", new[] { typeof(XmlElement) }) != null
                                               && t.GetMethod("Deserialize", new[] { typeof(XmlElement) }) != null).ToList();
            var failures = kinds.Select(type =>
            {
                try
                {
                    string xml(object obj)
                    {
                        var doc = new XmlDocument();
                        var node = doc.AppendChild(doc.CreateElement("Object"));
                        type.GetMethod("Serialize", new[] { typeof(XmlElement) }).Invoke(obj, new object[] { node });
                        return doc.OuterXml;
                    }
                    object load(string text)
                    {
                        var copy = Activator.CreateInstance(type);
                        var read = new XmlDocument();
                        read.LoadXml(text);
                        type.GetMethod("Deserialize", new[] { typeof(XmlElement) }).Invoke(copy, new object[] { read.DocumentElement });
                        return copy;
                    }
                    // Loading may complete an object (a default channel, say); what a loaded
                    // object writes must then load back unchanged.
                    var loaded = xml(load(xml(Activator.CreateInstance(type))));
                    return xml(load(loaded)) == loaded ? null : type.Name + ": copy writes other XML";
                }
                catch (Exception e)
                {
                    return type.Name + ": " + (e.InnerException ?? e).GetType().Name + " " + (e.InnerException ?? e).Message;
                }
            }).Where(f => f != null).ToList();
            Assert.NotEmpty(kinds);
            Assert.True(failures.Count == 0, string.Join("\n", failures));
        }

        [Fact]
        public void ChangeEvent_ABatchReadsBackEachOfItsChanges()
        {
            // A batch of device changes as the server pushes it, read as the client reads it.
            Device device(int id)
            {
                var d = (Device)filled(typeof(Device));
                d.ID = id;
                return d;
            }
            var batch = new BindableCollectionEventArgs2<Device>(new[] { new BindableCollectionEventArgs2<Device>(device(1), ChangeAction.Update), new BindableCollectionEventArgs2<Device>(device(2), ChangeAction.Remove) });
            var read = new BindableCollectionEventArgs2<Device>(new BinaryReader(new MemoryStream(batch.Render())), ObjectDeserializer.Instance);
            Assert.Equal(ChangeAction.BeginMuchChanges, read.Action);
            Assert.Equal(new[] { 1, 2 }, read.ChangesEx.Select(c => c.ChangedObject.ID));
            Assert.Equal(new[] { ChangeAction.Update, ChangeAction.Remove }, read.ChangesEx.Select(c => c.Action).ToArray());

            // The same for objects known by a Guid.
            var connection = (ExternalConnectionConfig)filled(typeof(ExternalConnectionConfig));
            var guidBatch = new BindableCollectionEventArgsGuid2<ExternalConnectionConfig>(new[] { new BindableCollectionEventArgs2<Guid, ExternalConnectionConfig>(connection, ChangeAction.Add) });
            var guidRead = new BindableCollectionEventArgsGuid2<ExternalConnectionConfig>(new BinaryReader(new MemoryStream(guidBatch.Render())), ObjectDeserializer.Instance);
            Assert.Equal(new[] { connection.ID }, guidRead.ChangesEx.Select(c => c.ChangedObject.ID));
        }

        [Fact]
        public void EscalationSteps_CloneAsTheyWereLeft()
        {
            // Auto-generated confirmation ticked, its parameters left unset.
            var text = (CylaVan.Objects.Policies.EventManager.EventActions.TextMessageNotification)
                new CylaVan.Objects.Policies.EventManager.EventActions.TextMessageNotification { TextMessage = "Fire alarm", ConfirmationAutoGenerated = true }.Clone();
            Assert.Equal("Fire alarm", text.TextMessage);
            var voice = (CylaVan.Objects.Policies.EventManager.EventActions.VoiceNotification)
                new CylaVan.Objects.Policies.EventManager.EventActions.VoiceNotification { TextToSpeech = "Fire alarm", ConfirmationAutoGenerated = true }.Clone();
            Assert.Equal("Fire alarm", voice.TextToSpeech);
        }

        /// <summary>An action with recipients that keeps one setting of its own.</summary>
        private class RecipientsWithNote : CylaVan.Objects.Policies.EventManager.EventActions.EventActionRecipients
        {
            public string Note = string.Empty;
            public override CylaVan.Objects.Policies.EventManager.EventActions.ActionType EventType => CylaVan.Objects.Policies.EventManager.EventActions.ActionType.TextMessage;
            protected override void serializeEx(BinaryWriter writer) => writer.Write(Note);
            protected override void deserializeEx(BinaryReader reader, byte version) => Note = reader.ReadString();
        }

        [Fact]
        public void ActionWithRecipients_ReadsBackItsOwnSettings()
        {
            var action = new RecipientsWithNote { Note = "night shift", SenderAsRecipient = true };
            action.SetRecipients(ObjectType.Device, new System.Collections.Generic.List<int> { 4, 5 });
            var stream = new MemoryStream();
            action.Serialize(new BinaryWriter(stream));
            stream.Position = 0;
            var copy = new RecipientsWithNote();
            copy.Deserialize(new BinaryReader(stream));
            Assert.Equal("night shift", copy.Note);
            Assert.True(copy.SenderAsRecipient);
            Assert.Equal(new[] { 4, 5 }, copy.GetRecipients(ObjectType.Device));
            Assert.Equal(stream.Length, stream.Position);
        }

        [Fact]
        public void RecorderPolicy_StoredInTheOldLayout_KeepsItsPort()
        {
            // The old layout has no 'U' marker: the policy fields, then address, port and the
            // two NetCRR channel lists.
            var policy = new CylaVan.Objects.Policies.Recorder.PolicyDescriptorRecorder { Name = "Recorder" };
            var current = new MemoryStream();
            policy.Serialize(new BinaryWriter(current));
            var parameters = new MemoryStream();
            policy.Parameters.Serialize(new BinaryWriter(parameters));
            // After the policy fields come 'U', the version, an empty address, the port, the type
            // and the parameters.
            var policyFields = current.ToArray().Length - (1 + 1 + 1 + 4 + 1 + (int)parameters.Length);
            var old = new MemoryStream();
            old.Write(current.ToArray(), 0, policyFields);
            var writer = new BinaryWriter(old);
            writer.Write("10.0.0.5");
            writer.Write(9500);
            writer.Write(0);
            writer.Write(0);
            old.Position = 0;
            var loaded = new CylaVan.Objects.Policies.Recorder.PolicyDescriptorRecorder(new BinaryReader(old));
            Assert.Equal("10.0.0.5", loaded.RecorderIP);
            Assert.Equal(9500, loaded.RecorderPort);
            Assert.Equal(old.Length, old.Position);
        }
    }
}
