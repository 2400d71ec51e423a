using System.Collections.Generic;
using System.IO;
using System.Xml;
using BelneLin.Common;

namespace BelneLin.Status.RuleFilter
{
    /// <summary>
    /// One data filtering rule: the radio ids that match Patterns (PatternHelper syntax).
    /// </summary>
    public class PersistanceFilterRule
    {
        public string Patterns { get; set; } = string.Empty;

        public bool EqualsContent(PersistanceFilterRule other)
        {
            return other != null && Patterns == other.Patterns;
        }
    }

    /// <summary>
    /// The data filtering rules of a repeater: which calls are let into the system and stored.
    /// </summary>
    public class PersistanceFilterConfig : ISerializableObject
    {
        public List<PersistanceFilterRule> Rules { get; } = new List<PersistanceFilterRule>();

        public void Save(XmlElement node)
        {
            foreach (PersistanceFilterRule rule in Rules)
            {
                XmlElement ruleNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Rule");
                XmlHelper.AppendAttribute(node.OwnerDocument, ruleNode, "Patterns", rule.Patterns);
            }
        }

        public void Load(XmlElement node)
        {
            Rules.Clear();
            foreach (XmlElement ruleNode in node.SelectNodes("Rule"))
            {
                Rules.Add(new PersistanceFilterRule
                {
                    Patterns = XmlHelper.GetAttributeValue(ruleNode, "Patterns", string.Empty),
                });
            }
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Rules.Count);
            foreach (PersistanceFilterRule rule in Rules)
            {
                writer.Write(rule.Patterns ?? string.Empty);
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            Rules.Clear();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                Rules.Add(new PersistanceFilterRule
                {
                    Patterns = reader.ReadString(),
                });
            }
        }

        public bool EqualsContent(PersistanceFilterConfig other)
        {
            if (other == null || other.Rules.Count != Rules.Count)
                return false;
            for (int i = 0; i < Rules.Count; i++)
            {
                if (!Rules[i].EqualsContent(other.Rules[i]))
                    return false;
            }
            return true;
        }
    }
}
