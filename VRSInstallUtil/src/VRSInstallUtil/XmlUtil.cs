/*
 * Static XML helpers: a namespace manager bound to the root element's namespace, case-insensitive
 * lookup of child elements and attributes with optional creation, search and update in attribute
 * arrays, and saving a document as indented UTF-8. The Find methods throw ArgumentNullException
 * for a null node or empty name. The array helpers return null or false for a null array instead.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;

namespace VRSInstallUtil
{
    internal class XmlUtil
    {
        /// <summary>
        /// Maps the trimmed prefix to the root element's namespace URI, so XPath such as "p:item"
        /// can reach elements in a default namespace. oDoc must have a root element.
        /// </summary>
        public static XmlNamespaceManager CreateXmlNamespaceManager(XmlDocument oDoc, String prefix)
        {
            if(oDoc == null)
            {
                throw new ArgumentNullException("oDoc");
            }
            if(String.IsNullOrEmpty(prefix))
            {
                throw new ArgumentNullException("prefix");
            }
            XmlNamespaceManager xmlns = new XmlNamespaceManager(oDoc.NameTable);
            xmlns.AddNamespace(prefix.Trim(), oDoc.DocumentElement.NamespaceURI);
            return xmlns;
        }

        /// <summary>
        /// Returns the first child whose Name equals strNodeName ignoring case. Name includes any
        /// prefix, so "x:item" does not match "item". If nothing matches and creation is requested,
        /// an empty element is appended as the last child; otherwise null is returned.
        /// </summary>
        public static XmlNode FindChildElementNode(XmlNode xmlNode, String strNodeName, Boolean bCreateIfNotFound)
        {
            if(xmlNode == null)
            {
                throw new ArgumentNullException("xmlNode");
            }
            if(String.IsNullOrEmpty(strNodeName))
            {
                throw new ArgumentNullException("strNodeName");
            }

            XmlNode xmlRtn = null;

            if(xmlNode.HasChildNodes)
            {
                foreach(XmlNode oChild in xmlNode.ChildNodes)
                {
                    if(strNodeName.Equals(oChild.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        xmlRtn = oChild;
                        break;
                    }
                }
            }
            if((xmlRtn == null) && bCreateIfNotFound)
            {
                // The new element takes the parent's namespace URI, so a document with a default
                // namespace does not gain an xmlns="" declaration on save.
                xmlRtn = xmlNode.OwnerDocument.CreateNode(XmlNodeType.Element, strNodeName, xmlNode.NamespaceURI);
                xmlRtn.InnerXml = "";
                xmlNode.AppendChild(xmlRtn);
            }
            return xmlRtn;
        }

        /// <summary>
        /// Attribute counterpart of FindChildElementNode: first attribute whose name matches
        /// ignoring case, or a new empty attribute without a namespace appended to the node.
        /// Creation needs an element, because Attributes is null for other node types.
        /// </summary>
        public static XmlNode FindChildAttributeNode(XmlNode xmlNode, String strAttributeName, Boolean bCreateIfNotFound)
        {
            if(xmlNode == null)
            {
                throw new ArgumentNullException("xmlNode");
            }
            if(String.IsNullOrEmpty(strAttributeName))
            {
                throw new ArgumentNullException("strAttributeName");
            }

            XmlAttribute xmlRtn = null;

            if(xmlNode.Attributes != null)
            {
                foreach(XmlAttribute xmlAttribute in xmlNode.Attributes)
                {
                    if(strAttributeName.Equals(xmlAttribute.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        xmlRtn = xmlAttribute;
                        break;
                    }
                }
            }
            if((xmlRtn == null) && bCreateIfNotFound)
            {
                xmlRtn = xmlNode.OwnerDocument.CreateAttribute(strAttributeName);
                xmlRtn.Value = "";
                xmlNode.Attributes.Append(xmlRtn);
            }
            return xmlRtn;
        }

        /// <summary>
        /// Case-insensitive search that returns the first match, or null for a null array or no
        /// match.
        /// </summary>
        public static XmlAttribute FindAttributeByName(XmlAttribute[] xmlAttributes, String strName)
        {
            if(xmlAttributes == null)
            {
                return null;
            }
            foreach (XmlAttribute xmlAttribute in xmlAttributes)
            {
                if (String.Equals(strName, xmlAttribute.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return xmlAttribute;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets only the first attribute whose name matches. Unlike FindAttributeByName, the
        /// comparison here is case-sensitive, so "Name" does not match "name". Returns true when a
        /// value was set.
        /// </summary>
        public static Boolean ModifyAttributeValue(ref XmlAttribute[] xmlAttributes, String strName, String strValue)
        {
            Boolean bRtn = false;
            if(xmlAttributes != null)
            {
                foreach(XmlAttribute xmlAttribute in xmlAttributes)
                {
                    if(String.Equals(strName, xmlAttribute.Name))
                    {
                        xmlAttribute.Value = strValue;
                        bRtn = true;
                        break;
                    }
                }
            }
            return bRtn;
        }

        /// <summary>
        /// Throws for a null document or a blank file name. It creates the target folder if needed,
        /// then writes indented UTF-8 and replaces any existing file.
        /// </summary>
        public static void SaveXmlDocumentToFile(XmlDocument oDoc, String strFileName)
        {
            if(oDoc == null)
            {
                throw new ArgumentNullException("oDoc");
            }
            if(String.IsNullOrEmpty(strFileName) || "".Equals(strFileName.Trim()))
            {
                throw new ArgumentNullException("strFileName");
            }
            FileInfo oFile = new FileInfo(strFileName);
            if(!oFile.Directory.Exists)
            {
                Directory.CreateDirectory(oFile.Directory.FullName);
            }
            XmlWriterSettings oSettings = new XmlWriterSettings();
            oSettings.Indent = true;
            oSettings.OmitXmlDeclaration = true;
            oSettings.NewLineOnAttributes = false;
            oSettings.Encoding = Encoding.UTF8;
            // This later assignment wins, so the XML declaration is written.
            oSettings.OmitXmlDeclaration = false;
            using(XmlWriter oWriter = XmlWriter.Create(strFileName, oSettings))
            {
                oDoc.Save(oWriter);
            }
        }
    }
}
