/*
 * Specializes the generic object request for RadioUser. Each constructor passes its request type,
 * custom field values or logical group ids straight to BaseObjectRequest, which handles the
 * payload. This class adds only the SetRadioUser command code.
 */
using CylaVan.Objects.Authorization;
using CylaVan.Objects.CustomFields;
using BelneLin.Helpers;
using BelneLin.Network;
using System.Collections.Generic;

namespace CylaVan.Objects.Commands.RadioUsers
{
	/// <summary>
	/// Добавить/Обновить/Удалить пользователя
	/// </summary>
	public class RadioUserRequest : BaseObjectRequest<RadioUser>
	{

		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public RadioUserRequest() { }

		//------------------------------------------------------
		public RadioUserRequest(RequestEnum requestType, RadioUser obj)
			: base(requestType, obj) { }

		//---------------------------------------------------------
		public RadioUserRequest(RadioUser obj, List<int> logicalGroups)
			: base(obj, logicalGroups) { }

		//---------------------------------------------------------
		public RadioUserRequest(RadioUser obj, List<FieldValuePair> customFields)
			: base(obj, customFields) { }
		
		//---------------------------------------------------------
		public RadioUserRequest(RadioUser obj, List<FieldValuePair> customFields, List<int> logicalGroups)
			: base(obj, customFields, logicalGroups) { }

		/// <summary>
		/// Every instance reports this same code, so any difference between add, update and delete
		/// must come from the state held by the base class.
		/// </summary>
		public override CommandEnum Command => CommandEnum.SetRadioUser;
	}
}
