/*
 * Packs a radio address into one 32-bit word, with ID in the low 24 bits and CAI in the high 8
 * bits. Each setter masks only its own bits and raises PropertyChanged. The string indexer returns
 * a validation message for each property, for IDataErrorInfo binding. Serialize and Deserialize
 * copy the whole word unchanged.
 */
using System.ComponentModel;
using System.IO;

namespace BelneLin.SwiftV1.Device.Properties
{
    public class Radio : INotifyPropertyChanged, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// The default word gives CAI 0x0C (12) and ID 1.
        /// </summary>
        private uint m_iRadio = 0x0C000001;

        #endregion Fields

        #region Initialization

        public Radio()
        {
        }

        public Radio(uint id, uint cai)
        {
            ID     = id;
            CAI    = cai;
        }

        public Radio(uint radio)
        {
            // For example, 0x0C000001 splits into ID 1 and CAI 12.
            ID = radio & 0xFFFFFF;
            CAI = radio >> 24;
        }

        #endregion Initialization

        #region Properties

        public uint ID
        {
            get { return m_iRadio & 0x00FFFFFF; }
            set
            {
                // Only the low 24 bits are cleared, so CAI survives, and any bits of value above
                // bit 23 are dropped; setting 0x1000005 stores ID 5.
                m_iRadio &= 0xFF000000;
                m_iRadio |= value & 0x00FFFFFF;
                OnPropertyChanged("ID");
            }
        }

        public uint CAI
        {
            get { return m_iRadio >> 24; }
            set
            {
                // For a uint, value << 24 keeps only the low 8 bits of value, so setting CAI 0x1FF
                // stores 0xFF.
                m_iRadio &= 0xFFFFFF;
                m_iRadio |= value << 24;
                OnPropertyChanged("CAI");
            }
        }

        public uint Address => m_iRadio;

        #endregion Properties

        #region Overrides

        public override string ToString()
        {
            return string.Format("CAI : {0}, ID : {1}", CAI, ID);
        }

        #endregion Overrides

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_iRadio);
        }

        public void Deserialize(BinaryReader reader)
        {
            // The word is replaced directly, so no PropertyChanged is raised for ID or CAI.
            m_iRadio = reader.ReadUInt32();
        }

        #region IPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion IPropertyChanged Members

        /// <summary>
        /// There is no object-level error; all checks are per property in the indexer.
        /// </summary>
        public string Error => null;

        public string this[string columnName]
        {
            get
            {
                string message = null;

                switch (columnName)
                {
                    case "ID":
                        // 0xFFFCDF equals 16776415, the upper bound quoted in the message.
                        if (ID == 0 || ID > 0xFFFCDF)
                        {
                            message = "Enter a value in range: 1 - 16776415";
                        }
                        break;
                    case "CAI":
                        // Because && binds tighter than ||, CAI is rejected when it is 0, when it
                        // lies in 0x7F–0xE0, or when it is above 0xEF; 0x80 fails and 0xE1 passes.
                        if (CAI == 0 || CAI > 0x7E && CAI < 0xE1 || CAI > 0xEF)
                        {
                            message = "Invalid CAI value";
                        }
                        break;
                }

                // Null means the value is valid, and any column name not handled above also yields
                // null.
                return message;
            }

        }
    }
}
