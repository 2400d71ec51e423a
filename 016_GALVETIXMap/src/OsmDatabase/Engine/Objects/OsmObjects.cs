using System.Collections.Generic;

namespace GALVETIX.Map.OsmDatabase.Engine.Objects
{
    public class OsmNode
    {
        public long Id { get; set; }
        public double Lat { get; set; }
        public double Lon { get; set; }
    }

    /// <summary>
    /// A k=v tag of the node, way or relation whose id is Id.
    /// </summary>
    public class OsmTag
    {
        public long Id { get; set; }
        public string K { get; set; }
        public string V { get; set; }
    }

    public class OsmWay
    {
        public long Id { get; set; }
        public List<OsmTag> Tags { get; } = new List<OsmTag>();
    }

    /// <summary>
    /// A node reference (NodeId) of the way whose id is Id.
    /// </summary>
    public class OsmWayNode
    {
        public long Id { get; set; }
        public long NodeId { get; set; }
    }

    /// <summary>
    /// MemberType is a number, as the import writes it unquoted into the RelationMembers row,
    /// and MemberRole the member's role text; MemberTypeEn is MemberType as the enum.
    /// </summary>
    public class OsmRelationMember
    {
        public long RelationId { get; set; }
        public long MemberId { get; set; }
        public int MemberType { get; set; }
        public string MemberRole { get; set; }

        public MemberTypeEnum MemberTypeEn
        {
            get { return (MemberTypeEnum)MemberType; }
            set { MemberType = (int)value; }
        }
    }

    /// <summary>
    /// OSM writes member types in lower case ("node", "way", "relation") and the importer parses
    /// them case-sensitively, so each value also stands under its lower-case name.
    /// </summary>
    public enum MemberTypeEnum
    {
        Undefined = 0,
        Node = 1,
        Way = 2,
        Relation = 3,
        node = Node,
        way = Way,
        relation = Relation,
    }

    /// <summary>
    /// A tag condition of a search (OsmFinderQueryParameters.QueryTags).
    /// </summary>
    public class QueryTag
    {
    }
}
