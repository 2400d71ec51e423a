/*
 * Packs a radio address into one 32-bit word, with CAI in the top 8 bits and ID in the low 24, and
 * lets each part be edited without disturbing the other. Setting either part raises
 * PropertyChanged for that name. The IDataErrorInfo indexer reports range errors for both parts to
 * data-bound editors. Serialize and Deserialize move the whole word as one uint, and Deserialize
 * raises no change event.
 */
using System.ComponentModel;
using System.IO;

namespace BelneLin.SwiftV2.Device.Properties
{
    public class Radio: INotifyPropertyChanged, IDataErrorInfo
    {
        // [31:24] CAI, [23:0] ID
        private uint m_iRadio = 0x0c_00_00_01;

        #region Constructor

        public Radio()
        {
        }

        public Radio(uint id, uint cai)
        {
            // ID is set before CAI, and each setter masks only its own bits, so the order does not
            // change the result.
            ID = id;
            CAI = cai;
        }

        public Radio(uint radio)
        {
            // Splits a packed word; for example, 0x0C000001 gives ID 1 and CAI 12.
            ID = radio & 0xffffff;
            CAI = (radio >> 24);
        }
        #endregion

        // ---------------------------------------------
        public uint ID
        {
            // ---------------------------------------------
            get
            {
                return m_iRadio & 0xffffff;
            }
            // ---------------------------------------------
            set
            {
                // Clearing the low 24 bits first keeps CAI intact. The value is masked to 24 bits,
                // so 0x01234567 is stored as ID 0x234567.
                m_iRadio &= 0xff000000;
                m_iRadio |= (value & 0xffffff);
                OnPropertyChanged("ID");
            }
        }
        // ---------------------------------------------
        public uint CAI
        {
            // ---------------------------------------------
            get
            {
                return (m_iRadio >> 24);
            }
            // ---------------------------------------------
            set
            {
                // Clearing the top 8 bits first keeps ID intact. Shifting left by 24 drops any CAI
                // bits above the eighth, so 0x10C is stored as 0x0C.
                m_iRadio &= 0xffffff;
                m_iRadio |= (value << 24);
                OnPropertyChanged("CAI");
            }
        }
        // ---------------------------------------------
        public uint Address
        {
            // Address is the packed word as stored, the same value Serialize writes.
            get { return m_iRadio; }
        }

        public override string ToString()
        {
            return $"CAI : {CAI}, ID : {ID}";
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_iRadio);
        }

        public void Deserialize(BinaryReader reader)
        {
            m_iRadio = reader.ReadUInt32();
        }

        #region IDataErrorInfo
        // ---------------------------------------------
        public string Error
        {
            // ---------------------------------------------
            get { return null; }
            // ---------------------------------------------
        }
        // ---------------------------------------------
        public string this[string columnName]
        {
            // ---------------------------------------------
            get
            {
                // A null result means valid. ID must be 1 to 16776415, and CAI must be 1 to 126 or
                // 225 to 239; any other column name passes.
                var _check = (string)null;
                // ---------------------------------------------
                switch (columnName)
                {
                    // --------------------------------------------- 
                    case "ID":
                        // ---------------------------------------------
                        if (ID == 0 || ID > 16776415)
                            _check = "Enter a value in range: 1 - 16776415";
                        // ---------------------------------------------
                        break;
                    // ---------------------------------------------
                    case "CAI":
                        // ---------------------------------------------
                        if (CAI == 0 || (CAI > 126 && CAI < 225) || CAI > 239)
                            _check = "Invalid CAI value";
                        // ---------------------------------------------
                        break;
                        // ---------------------------------------------
                }
                // ---------------------------------------------
                return _check;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
