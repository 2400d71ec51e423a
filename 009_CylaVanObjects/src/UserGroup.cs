using System.IO;

using BelneLin.Objects;
using BelneLin.Common;

namespace CylaVan.Objects
{
	/// <summary>
	/// Группа пользователей
	/// </summary>
	public class UserGroup : SipObjectBase
	{
		private ContactInfo m_contact = null;
		private int m_radioId = 0;
		private CylaVan.Objects.Policies.PolicyCondition m_callAlertCondition = new Policies.PolicyCondition();

		/// <summary>
		/// Конструктор
		/// </summary>
		public UserGroup()
		{
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="reader">Ридер данных в группе</param>
		public UserGroup( BinaryReader reader )
		{
			// Fields start with their initialisers, so the alert condition exists before
			// Deserialize fills or clears it.
			Deserialize( reader );
		}

		/// <summary>
		/// Идентификатор группы
		/// </summary>
		public override int ID
		{
			get
			{
				return base.ID;
			}
			set
			{
				if( base.ID != value )
				{
					base.ID = value;
					// The cached contact holds the ID and Name it was built with, so a change to
					// either drops it for a rebuild on the next read.
					m_contact = null;
				}
			}
		}

		/// <summary>
		/// Название группы объектов
		/// </summary>
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				if( base.Name != value )
				{
					base.Name = value;
					m_contact = null;
				}
			}
		}

		/// <summary>
		/// Контакт группы
		/// </summary>
		public ContactInfo Contact
		{
			get
			{
				if( m_contact == null )
				{
					// Built lazily from the current ID and Name; the ID and Name setters reset it
					// whenever they change.
					m_contact = new ContactInfo( ContactTypes.GroupOfUsers, ID, Name );
				}
				return m_contact;
			}
		}

		/// <summary>
		/// Идентификатор абонентской радиостанции
		/// </summary>
		public int RadioId
		{
			get
			{
				return m_radioId;
			}
			set
			{
				m_radioId = value;
			}
		}

		/// <summary>
		/// Условие на звуковой сигнал выводв.
		/// </summary>
		public CylaVan.Objects.Policies.PolicyCondition CallAlertCondition
		{
			get
			{
				return m_callAlertCondition;
			}
		}

		/// <summary>
		/// Тип объекта
		/// </summary>
		public override ObjectType ObjectType
		{
			get
			{
				return BelneLin.Common.ObjectType.UserGroup;
			}
		}

		/// <summary>
		/// Наименование группы объектов
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}

		///<summary>
		/// Сериализация объекта в указанный поток 
		///</summary>
		///<param name="writer">Writer for serialization</param> 
		public override void Serialize( BinaryWriter writer )
		{
			base.Serialize( writer );
			// The radio id follows the base fields, then a flag byte says whether an alert
			// condition follows; Deserialize reads in the same order.
			writer.Write( m_radioId );

			// An empty condition is not written, only a false flag.
			if( !m_callAlertCondition.IsEmpty )
			{
				writer.Write( true );
				m_callAlertCondition.Serialize( writer );
			}
			else
			{
				writer.Write( false );

			}

		}

		///<summary>
		/// Десериализация объекта из указанного потока 
		///</summary>
		///<param name="reader">Reader for deserialization</param>
		public override void Deserialize( BinaryReader reader )
		{
			base.Deserialize( reader );
			m_radioId = reader.ReadInt32();
			if( reader.ReadBoolean() )
			{
				m_callAlertCondition.Deserialize( reader );
			}
			else
			{
				// Without this, a reused instance would keep the condition from an earlier read
				// when the stream holds none.
				m_callAlertCondition.Clear();
			}
		}

	}
}
