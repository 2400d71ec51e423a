using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GALVETIX.Controls.LocalizationEditor
{
    /// <summary>
    /// One language file (lang.&lt;culture&gt;.lxml) as the localisation editor reads and writes it: the
    /// Row elements that LocalizationStorage reads (Parameter "text", a "key" cell holding the stored
    /// key as it is and a "value" cell), the culture from the file name, and the culture it was
    /// translated from in the root's BaseCulture attribute.
    /// </summary>
    public class CultureFile
    {
        private string m_filePath;

        /// <summary>A new, empty file; it is written by Save.</summary>
        public CultureFile()
        {
            IsNew = true;
        }

        public CultureFile(string filePath)
        {
            SetFilePath(filePath);
            try
            {
                var doc = new XmlDocument();
                doc.Load(filePath);
                BaseCultureExtension = doc.DocumentElement?.GetAttribute("BaseCulture") ?? string.Empty;
                foreach (XmlNode row in doc.GetElementsByTagName("Row"))
                {
                    if (row.Attributes?["Parameter"]?.Value != "text") continue;
                    string key = null, value = null;
                    foreach (XmlNode cell in row.ChildNodes)
                    {
                        string p = cell.Attributes?["Parameter"]?.Value;
                        if (p == "key") key = cell.InnerText;
                        else if (p == "value") value = cell.InnerText;
                    }
                    if (key != null && value != null && !CultureProperties.ContainsKey(key))
                        CultureProperties.Add(key, value);
                }
            }
            catch (Exception ex)
            {
                Error = true;
                ErrorMessage = string.Format("Cannot load localization file {0}: {1}", filePath, ex.Message);
            }
        }

        /// <summary>Stored keys and their texts.</summary>
        public Dictionary<string, string> CultureProperties { get; set; } = new Dictionary<string, string>();

        /// <summary>Culture name of this file, e.g. "de" for lang.de.lxml.</summary>
        public string CultureExtension { get; set; } = string.Empty;

        /// <summary>Culture of the source file the texts were translated from.</summary>
        public string BaseCultureExtension { get; set; } = string.Empty;

        public bool IsNew { get; private set; }
        public bool Error { get; private set; }
        public string ErrorMessage { get; private set; }

        /// <summary>Sets where the file is saved and takes the culture from its name.</summary>
        public void SetFilePath(string filePath)
        {
            m_filePath = filePath;
            string ext = Path.GetExtension(Path.GetFileNameWithoutExtension(filePath ?? string.Empty));
            CultureExtension = string.IsNullOrEmpty(ext) ? string.Empty : ext.Substring(1);
        }

        /// <summary>Writes the texts to path (or to the file's own path), translated from source.</summary>
        public void Save(CultureFile source, string path = null)
        {
            if (source != null) BaseCultureExtension = source.CultureExtension;
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement("Localization");
            root.SetAttribute("Culture", CultureExtension);
            root.SetAttribute("BaseCulture", BaseCultureExtension);
            doc.AppendChild(root);
            // Untranslated (empty) texts are left out: a missing key reads back as untranslated.
            foreach (var kv in CultureProperties)
            {
                if (string.IsNullOrEmpty(kv.Value)) continue;
                XmlElement row = doc.CreateElement("Row");
                row.SetAttribute("Parameter", "text");
                foreach (var cell in new[] { ("key", kv.Key), ("value", kv.Value) })
                {
                    XmlElement c = doc.CreateElement("Cell");
                    c.SetAttribute("Parameter", cell.Item1);
                    c.AppendChild(doc.CreateTextNode(cell.Item2));
                    row.AppendChild(c);
                }
                root.AppendChild(row);
            }
            doc.Save(path ?? m_filePath);
            IsNew = false;
        }
    }
}
