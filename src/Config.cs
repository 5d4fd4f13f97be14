/*
 * Reads settings from Config.xml, reloading the file from the working directory on every call.
 * FindString and FindInt look under the document's last child node for a ConfigString or ConfigInt
 * section, then for an element named after the setting, and return its value attribute.
 */
using System.Xml;
namespace LeagueBotDiscord
{
    public static class Config
    {
        public static string FindString(string name)
        {
            var doc = new XmlDocument();
            doc.Load("Config.xml");
            var stringConfig = FindNode(doc.LastChild.ChildNodes, "ConfigString");
            var node = FindNode(stringConfig.ChildNodes, name);
            var value = FindAttribute(node.Attributes, "value");
            return value.Value;
        }
        /// <summary>
        /// Returns the attribute text unparsed, like FindString; any conversion to a number is left
        /// to the caller.
        /// </summary>
        public static string FindInt(string name)
        {
            var doc = new XmlDocument();
            doc.Load("Config.xml");
            var intConfig = FindNode(doc.LastChild.ChildNodes, "ConfigInt");
            var node = FindNode(intConfig.ChildNodes, name);
            var value = FindAttribute(node.Attributes, "value");
            return value.Value;
        }
        /// <summary>
        /// Checks every attribute and keeps the last match, returning null when none has the name.
        /// </summary>
        private static XmlAttribute FindAttribute(XmlAttributeCollection collection, string name)
        {
            XmlAttribute value = null;
            for (int i = 0; i < collection.Count; i++)
            {
                if(collection[i].Name == name)
                {
                    value = collection[i];
                }
            }
            return value;
        }
        /// <summary>
        /// Also keeps the last match, so a later duplicate element overrides an earlier one;
        /// returns null when nothing matches.
        /// </summary>
        private static XmlNode FindNode(XmlNodeList list, string name)
        {
            XmlNode value = null;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Name == name)
                {
                    value = list[i];
                }
            }
            return value;
        }
    }
}
