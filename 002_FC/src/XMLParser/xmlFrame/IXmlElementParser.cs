using XMLParser.xmlFrame.item;
using System.Xml;

namespace XMLParser.xmlFrame
{
    /// <summary>
    /// An interface meant to be implemented by elements that can accept node information from
    /// XML. 
    /// 
    /// This interface defines the callback API for the event XMLElementFound.
    /// 
    /// Callback method details proper usage and assumes that the XmlTextReader current node is the
    /// one that this object's handler is registerd for.
    /// </summary>
    public interface IXmlElementParser
    {
        /// <summary>
        /// Called when an element event is raised whose node is assignable to 
        /// XmlNodeType.Element. Upon exiting this callback please ensure
        /// that the parser is still set to the element you're parsing! If you
        /// call a read within a service call then you need to call a MoveToElement
        /// to return the parser back to the current element.
        /// </summary>
        /// <param name="reader">Don't modify the contents of the parser. 
        /// If you call a read within a service call then you need to call a 
        /// MoveToElement to return the parser back to the current element.</param>
        void ParseElement(System.Xml.XmlTextReader reader);

        /// <summary>
        /// This callback will be invoked on any object that declares that it is interested
        /// in any new element found. This can be useful for elementprocessors
        /// such as Settings that iterate the tree.
        /// </summary>
        void ParseNewElement(System.Xml.XmlTextReader reader);

        /// <summary>
        /// Called when an element event is raised whose node is assignable to 
        /// XmlNodeType.EndElement. Upon exiting this callback please ensure
        /// that the parser is still set to the element you're parsing! If you
        /// call a read within a service call then you need to call a MoveToElement
        /// to return the parser back to the current element.
        /// </summary>
        /// <param name="reader">Don't modify the contents of the parser. 
        /// If you call a read within a service call then you need to call a 
        /// MoveToElement to return the parser back to the current element.</param>
        void ParseEndElement(System.Xml.XmlTextReader reader);
    }
}
