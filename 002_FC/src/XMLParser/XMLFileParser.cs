/*
 * Loads an XML list of files and registry values into two lists, lets callers search, edit and
 * compare them, and writes them back under an Info root. The constructor parses right away, and
 * each child element is routed by name to the file list or the registry list, which parse
 * themselves. Update checks compare an entry from another list against this one by file name plus
 * relative install path, ignoring case. The installation version number is read and written
 * through the file list.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;
using XMLParser.xmlFrame;
using XMLParser.fileInfo;
using XMLParser.xmlFrame.item;
using XMLParser.registryInfo;
using Action = XMLParser.xmlFrame.item.Action;

namespace XMLParser
{
    /// <summary>
    /// Handle the parsing of the xml. It was design to handle the new arrivals elements. 
    /// It contains a collection of files and a collection of registry values.
    /// </summary>
    public class XMLFileParser : XmlElementParser
    {
        public static readonly string ROOT_ELEMENT = "Info";

        private string theXMLFilePath;

        private RSFileInfoList theFileInfoList = new RSFileInfoList();

        private RSRegistryInfoList theRegistryInfoList = new RSRegistryInfoList();

        public XMLFileParser(string xmlVersionPath):base(ROOT_ELEMENT)
        {
            theXMLFilePath = xmlVersionPath;
            // A missing or zero-length file is not an error: both lists simply stay empty.
            parseXMLFile( theXMLFilePath );
        }

        #region XmlElementParser members
        public override void ParseNewElement(XmlTextReader reader)
        {
            // Element names match ignoring case, and any other element is passed over without
            // being parsed here.
            if (reader.Name.ToUpper().Equals(RSFileInfoList.ELEMENT_NEW_FILES.ToUpper()))
            {
                theFileInfoList.ParseElement(reader);
            }
            else if (reader.Name.ToUpper().Equals(RSRegistryInfoList.ELEMENT_REGISTRY.ToUpper()))
            {
                theRegistryInfoList.ParseElement(reader);
            }
        }
        #endregion

        /// <summary>
        /// Delegate the parsing of the xml.
        /// </summary>
        /// <param name="xmlPath">The path of the xml in order to parse it.</param>
        private void parseXMLFile( string xmlPath )
        {
            if (File.Exists(xmlPath))
            {
                XmlTextReader reader = new XmlTextReader(xmlPath);
                try
                {
                    // With no resolver, external references in the document are not fetched.
                    reader.XmlResolver = null;
                    FileInfo infoFile = new FileInfo(xmlPath);
                    if (infoFile.Length>0)
                    {
                        ParseElement(reader);
                    }
                }
                finally
                {
                    // Closed even when the document is malformed, so the file is not left locked.
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Construct and write the files and registry values into the xml file.
        /// </summary>
        /// <returns>True if was possible to write the file file.</returns>
        public bool ToXml(String path)
        {
            bool writeOk = false;
            if (File.Exists(path))
            {
                // An existing file at the target is removed first, so a failed write leaves only
                // the XML declaration behind.
                File.Delete(path);
            }
            XmlTextWriter writer = new XmlTextWriter(path, Encoding.UTF8);
            writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
            // The body is written only while the file this parser was loaded from exists.
            // Exceptions are printed to the console and reported as false, and the writer is
            // closed either way.
            if (theXMLFilePath.Length > 0 && File.Exists(theXMLFilePath))
            {
                try
                {
                    this.ToXml(writer);
                    writeOk = true;
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                }
            }
            writer.Close();
            return writeOk;
        }

        public bool ToXml()
        {
            return ToXml(theXMLFilePath);
        }

        /// <summary>
        /// Search in the file list for a specific file.
        /// </summary>
        /// <param name="aFilename">Filename used to find the RSFileInfo object.</param>
        /// <returns>The article we want from the file.</returns>
        public RSFileInfo getFileInfo(String aFilename, String aPath)
        {
            bool isArticleFind = false;
            int i = 0;
            RSFileInfo aFileInfo = null;
            if (theFileInfoList != null)
            {
                // A linear scan that stops at the first entry whose name and relative path both
                // match, ignoring case; it returns null when none does.
                while (!isArticleFind && i < theFileInfoList.Count)
                {
                    //verify both directory and file name
                    if (theFileInfoList[i].GetFileName().ToLower().Equals(aFilename.ToLower()) && theFileInfoList[i].GetRelativeInstallPath().ToLower().Equals(aPath.ToLower()))
                    {
                        isArticleFind = true;
                        aFileInfo = theFileInfoList[i];
                    }
                    i++;
                }
            }
            return aFileInfo;
        }

        public RSFileInfo getFileInfo(int index)
        {
            RSFileInfo result = null;
            // An index at or past Count gives null instead of throwing.
            if (theFileInfoList != null && index < theFileInfoList.Count)
            {
                result = theFileInfoList[index];
            }
            return result;
        }

        public RSFileInfo getFileInfo(RSFileInfo aFileInfo)
        {
            return getFileInfo(aFileInfo.GetFileName(), aFileInfo.GetRelativeInstallPath());
        }

        public void Add(RSFileInfo aFileInfo)
        {
            theFileInfoList.Add(aFileInfo);

        }

        public void SetRegistryValue(string KeyName, string ValueName, string value)
        {
            // Key names and value names match case-sensitively; every matching entry is updated,
            // and with no match nothing changes.
            foreach (RSRegistryInfo aRegistryInfo in theRegistryInfoList)
            {
                if (aRegistryInfo.KeyName.Equals(KeyName) && aRegistryInfo.ValueName.Equals(ValueName))
                {
                    aRegistryInfo.Value=value;
                }
            }
        }
        
        /// <summary>
        /// Specify if the file must be updated.
        /// The file can be update if it is an add file/directory/execution or by the fact that a more recent version of this file/directory/execution exist.
        /// </summary>
        /// <param name="aFileInfo"></param>
        /// <returns>true if the file must be updated</returns>
        public bool MustUpdate(RSFileInfo aFileInfo)
        {
            // Remove entries, and any other action, never need updating. For AddUpdate or Execute
            // the entry is looked up in this parser's own list: a missing entry means true,
            // otherwise the result is true only for a strictly higher version, e.g. 5 against 4 is
            // true but 4 against 4 is false.
            if (aFileInfo.GetAction().Equals(Action.AddUpdate) || aFileInfo.GetAction().Equals(Action.Execute))
            {
                RSFileInfo existingFile = getFileInfo(aFileInfo.GetFileName(), aFileInfo.GetRelativeInstallPath());
                if (existingFile == null || aFileInfo.GetVersion() > existingFile.GetVersion())
                {
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        public RSRegistryInfoList GetRSRegistryInfoList()
        {
            return theRegistryInfoList;
        }

        public RSFileInfoList GetRSInfoList()
        {
            return theFileInfoList;
        }

        public int GetXMLVersionNo()
        {
            // Read from the installation version object held by the file list, not from any single
            // file entry.
            return theFileInfoList.GetInstallationVersion().GetLastVersionNo();
        }

        public void SetXMLVersionNo(int version)
        {
            theFileInfoList.GetInstallationVersion().SetVersion(version);
        }

        public bool Exist(RSFileInfo aFileInfo)
        {
            // True when an entry with the same name and path exists here, whatever its version.
            return getFileInfo(aFileInfo) != null;
        }

        public int GetLastCompatibleVersionNo()
        {
            return theFileInfoList.GetInstallationVersion().GetLastVersionCompatible();
        }

        public String GetFullName()
        {
            return theXMLFilePath;
        }

        public override void ToXml(XmlTextWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(ROOT_ELEMENT);
            // Files are written before registry values, both inside the single Info element.
            theFileInfoList.ToXml(xmlWriter);
            theRegistryInfoList.ToXml(xmlWriter);
            xmlWriter.WriteEndElement();
        }
    }
}
