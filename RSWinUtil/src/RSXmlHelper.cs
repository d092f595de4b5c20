/*
 * Loads an XML file from the given path and runs XPath queries relative to its root element.
 * updateSingleNode replaces one attribute on the first matching node and then saves the whole
 * document back to the same path. It returns false without saving when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace RSWinUtil
{
    public class RSXmlHelper
    {
        private XmlDocument doc;
        private string xmlDoc;


        public RSXmlHelper(string xmlDoc)
        {
            this.xmlDoc = xmlDoc;

            this.doc = new XmlDocument();
            // A null resolver stops the loader from fetching external resources such as DTDs.
            doc.XmlResolver = null;
            doc.Load(this.xmlDoc);

        }

        public XmlNodeList getNodeList(String xpath)
        {
            XmlElement root = doc.DocumentElement;
            return root.SelectNodes(xpath);
        }

        public XmlNode getSingleNode(String xpath)
        {
            XmlElement root = doc.DocumentElement;
            return root.SelectSingleNode(xpath);
        }

        public bool updateSingleNode(String xpath, String nameAttr, String valueAttr)
        {
            XmlElement root = doc.DocumentElement;

            XmlNode xn = root.SelectSingleNode(xpath);
            if (xn == null)
                return false;

            XmlAttribute oldAttr = (XmlAttribute) xn.Attributes.GetNamedItem(nameAttr);
            xn.Attributes.Remove(oldAttr);

            // The attribute is created fresh rather than edited in place, so it is appended after
            // the node's remaining attributes.
            XmlAttribute newAttr = doc.CreateAttribute(nameAttr);
            newAttr.Value =valueAttr;
           xn.Attributes.SetNamedItem(newAttr);

            // Every successful update rewrites the file immediately.
            doc.Save(xmlDoc);
            return true;


        }

    }
}
