using System;
using CylaVan.Objects.Properties;
using System.Reflection;

#nullable enable

namespace CylaVan.Objects.Users
{
	/// <summary>
	/// Display attribute for permissions
	/// </summary>
	public class PermissionDisplayAttribute : Attribute
	{
		/// <summary>
		/// Display order
		/// </summary>
		public int DisplayOrder { get; set; }

		/// <summary>
		/// Gets or sets permission visibility
		/// </summary>
		public bool Hidden { get; set; }

		/// <summary>
		/// Gets or sets flag that permisssion is not switchable.
		/// Such permissions always enabled
		/// </summary>
		public bool AlwaysEnabled { get; set; }

		/// <summary>
		/// Gets or sets resource name of group the permission belongs to
		/// </summary>
		public string GroupNameResource { get; set; } = string.Empty;

		private string? m_groupName;
		/// <summary>
		/// Gets permission group name
		/// <remarks> If the permission group has not been initialized, the group name is taken from the resource.</remarks>
		/// </summary>
		public string GroupName
		{
			get
			{
				// The name is resolved once and cached; changing GroupNameResource afterwards does
				// not change a name already read.
				if( m_groupName == null )
				{
					// Only a public static property of Resources is looked up; a name with no such
					// property is used literally as the group name.
					var propertyInfo = typeof( Resources ).GetProperty( GroupNameResource, BindingFlags.Static | BindingFlags.Public );
					if( propertyInfo != null )
					{
						// A resource that yields null becomes an empty string, so the cache is set
						// and the lookup is not repeated.
						m_groupName = propertyInfo.GetValue( null )?.ToString() ?? string.Empty;
					}
					else
					{
						m_groupName = GroupNameResource;
					}
				}
				return m_groupName;
			}
		}

		/// <summary>
		/// Gets or sets a value specifying whether a new group should be created for the subsequent permissions
		/// </summary>
		public bool IsNewGroup { get; set; }
	}
}
