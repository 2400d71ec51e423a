/*
 * Exposes a report's column list through a get-only property.
 */
using System.Collections.Generic;

namespace CylaVan.Objects.Reporting
{
    public interface ICustomColumnsReport
    {
        List<VisibleColumn> Columns { get; }
    }
}
