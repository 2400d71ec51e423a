/*
 * Concrete collection of plain LogicalGroup items, the element type LogicalGroup's callbacks
 * expect when forwarding member changes.
 */
using System.Collections.Concurrent;
using System.Data.Common;
using System.Data.SqlClient;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;

namespace CylaVan.Objects.LogicalGroups
{
	public class LogicalGroupCollection : AbstractLogicalGroupCollection<LogicalGroup>
	{
		public LogicalGroupCollection()
			: base()
		{

		}
	}
}
