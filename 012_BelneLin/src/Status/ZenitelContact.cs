/*
 * Stores one contact's caption, ZenitelAction and the ZenitelZone list it covers, with no logic
 * beyond storage; each setter assigns only when the new value differs.
 */
using System.Collections.Generic;
namespace BelneLin.Status
{
    public class ZenitelContact
    {
        private ZenitelAction m_contactAction;
        private List<ZenitelZone> m_zones;
        private string m_caption = "";

        public ZenitelContact() {
            // Zones starts empty, not null, though the setter can still replace it with null.
            m_zones = new List<ZenitelZone>();
        }

        public string Caption {
            get => this.m_caption;
            set {
                if(this.m_caption != value)
                    this.m_caption = value;
            }
        }

        public ZenitelAction ContactAction {
            get => this.m_contactAction;
            set {
                // The object casts force a reference comparison, ignoring any == overload on
                // ZenitelAction.
                if((object)this.m_contactAction != (object)value)
                    this.m_contactAction = value;
            }
        }

        public List<ZenitelZone> Zones {
            get => this.m_zones;
            set {
                if(this.m_zones != value)
                    this.m_zones = value;
            }
        }
    }
}
