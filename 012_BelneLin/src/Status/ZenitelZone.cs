/*
 * Describes one zone by an ID string and a caption, both empty by default, and treats two zones as
 * equal when both fields match.
 */
using System;

namespace BelneLin.Status {
    public class ZenitelZone {
        private string m_id = "";
        private string m_caption = "";

        public ZenitelZone() { }

        public ZenitelZone(string id, string caption) {
            m_id = id;
            m_caption = caption;
        }

        /// <summary>ID, формат String</summary>
        public string ID {
            get => this.m_id;
            set {
                if(this.m_id != value) 
                    this.m_id = value;
            }
        }

        /// <summary>Наименование группы зон, формат String</summary>
        public string Caption {
            get => this.m_caption;
            set {
                if(this.m_caption != value)
                    this.m_caption = value;
            }
        }

        public override bool Equals(object obj) {
            if(!(obj is ZenitelZone other))
                return false;

            // Strings compare ordinally and case-sensitively, so ("1","Hall") equals ("1","Hall")
            // but not ("1","hall"); a null or non-zone argument already returned false above.
            return this.ID == other.ID && this.Caption == other.Caption;
        }
    }
}
