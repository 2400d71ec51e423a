/*
 * Export policy info that passes its policy id to PolicyInfoBase and adds nothing else.
 */
using System.ComponentModel.DataAnnotations;
using BelneLin.Common;

namespace CylaVan.Objects.Policies.ExportData
{
    public class PolicyInfoExportData : PolicyInfoBase
    {
        public PolicyInfoExportData( int policyId ) :
            base( policyId )
        {

        }
    }
}
