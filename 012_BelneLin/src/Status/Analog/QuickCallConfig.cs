/*
 * Holds the timing values for a QuickCall tone signal and moves them between instances, XML
 * attributes and a binary stream. The constructor chooses one of two presets from the system type.
 * Update copies all five values from another instance. The XML pair writes named attributes and
 * reads them back, keeping the current value for any attribute that is missing. The binary pair
 * writes and reads five 32-bit integers in a fixed order.
 */
using System.IO;
using System.Xml;
using BelneLin.Common;

namespace BelneLin.Status.Analog
{
    /// <summary>
    /// Конфигурация систем сигнализации QuickCall, задает временные характеристики 5-ти или 2-х тонального сигнала
    /// </summary>
    public class QuickCallConfig
    {
        /// <summary>
        /// Only QuickCall1 gets the first preset (1000/1000/4000, Pause 200); every other system
        /// type gets the second (1000/3000/8000, Pause 0). Preamble is 500 in both.
        /// </summary>
        public QuickCallConfig(AnalogSignalingSystems systemType)
        {
            Preamble = 500;
            if ( systemType == AnalogSignalingSystems.QuickCall1 ) {
                ShortTone1Duration = 1000;
                ShortTone2Duration = 1000;
                LongToneDuration = 4000;
                Pause = 200;
            }
            else {
                ShortTone1Duration = 1000;
                ShortTone2Duration = 3000;
                LongToneDuration = 8000;
                Pause = 0;
            }
        }

        // Свойства
        public int Preamble { get; set; }
        public int ShortTone1Duration { get; set; }
        public int ShortTone2Duration { get; set; }
        public int LongToneDuration { get; set; }
        public int Pause { get; set; }

        // Методы 
        public void Update(QuickCallConfig source)
        {
            // Copies every value from source, which must not be null, giving the same result as
            // reading the values back from source's serialized form.
            Preamble = source.Preamble;
            ShortTone1Duration = source.ShortTone1Duration;
            ShortTone2Duration = source.ShortTone2Duration;
            LongToneDuration = source.LongToneDuration;
            Pause = source.Pause;
        }
        public void Serialize(XmlElement node)
        {
            node.AppendAttribute("Preamble", Preamble);
            node.AppendAttribute("ShortTone1Duration", ShortTone1Duration);
            node.AppendAttribute("ShortTone2Duration", ShortTone2Duration);
            node.AppendAttribute("LongToneDuration", LongToneDuration);
            node.AppendAttribute("Pause", Pause);
        }
        public void Deserialize(XmlElement node)
        {
            // Each read falls back to the current value, so missing attributes keep the
            // constructor preset or any earlier value and the method works as an overlay.
            Preamble = node.TryGetAttributeInt("Preamble", Preamble);
            ShortTone1Duration = node.TryGetAttributeInt("ShortTone1Duration", ShortTone1Duration);
            ShortTone2Duration = node.TryGetAttributeInt("ShortTone2Duration", ShortTone2Duration);
            LongToneDuration = node.TryGetAttributeInt("LongToneDuration", LongToneDuration);
            Pause = node.TryGetAttributeInt("Pause", Pause);
        }
        internal void Serialize(BinaryWriter writer)
        {
            // Writes five Int32 values in declaration order with no tag or length; the binary
            // Deserialize reads them in the same order, so changing the order on either side
            // breaks existing data.
            writer.Write(Preamble);
            writer.Write(ShortTone1Duration);
            writer.Write(ShortTone2Duration);
            writer.Write(LongToneDuration);
            writer.Write(Pause);
        }
        internal void Deserialize(BinaryReader reader)
        {
            Preamble = reader.ReadInt32();
            ShortTone1Duration = reader.ReadInt32();
            ShortTone2Duration = reader.ReadInt32();
            LongToneDuration = reader.ReadInt32();
            Pause = reader.ReadInt32();
        }
    }
}
