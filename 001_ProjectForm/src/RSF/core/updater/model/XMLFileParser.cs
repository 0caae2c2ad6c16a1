/*
 * Loads an updater manifest from disk into two in-memory collections, one of file entries and one
 * of registry entries, and writes them back under a single root element. The constructor parses at
 * once, and ParseNewElement is the override that routes each child element to the list whose name
 * it matches. Lookups, additions and registry changes act only on those lists, so edits reach disk
 * only when a ToXml overload is called. Version numbers are read and set through the file list's
 * installation version.
 */
using RSF.core.updater.model.xmlParser.fileInfo;
using RSF.core.updater.model.xmlParser.registryInfo;
using RSF.core.updater.model.xmlParser.registryInfoList;
using RSF.core.updater.model.xmlParser.xmlFrame;
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace RSF.core.updater.model
{
	public class XMLFileParser : XmlElementParser
	{
		public XMLFileParser(string xmlVersionPath) : base(ROOT_ELEMENT)
		{
			theXMLFilePath = xmlVersionPath;
			parseXMLFile(theXMLFilePath);
		}

		public override void ParseNewElement(XmlTextReader reader)
		{
			// Both names are upper-cased so the match ignores case; an element matching neither
			// list name is skipped.
			if (reader.Name.ToUpper().Equals(RSFileInfoList.ELEMENT_NEW_FILES.ToUpper()))
			{
				theFileInfoList.ParseElement(reader);
			}
			else
			{
				if (reader.Name.ToUpper().Equals(RSRegistryInfoList.ELEMENT_REGISTRY.ToUpper()))
				{
					theRegistryInfoList.ParseElement(reader);
				}
			}
		}

		private void parseXMLFile(string xmlPath)
		{
			if (File.Exists(xmlPath))
			{
				XmlTextReader reader = new XmlTextReader(xmlPath);
				try
				{
					// A null resolver keeps the reader from fetching external resources such as DTDs.
					reader.XmlResolver = null;
					FileInfo info = new FileInfo(xmlPath);
					// A missing or empty file skips parsing, leaving both lists as the empty ones
					// from the field initialisers.
					if (info.Length > 0L)
					{
						ParseElement(reader);
					}
				}
				finally
				{
					// Closed even when the manifest is malformed, so the file is not left locked.
					reader.Close();
				}
			}
		}

		public bool ToXml(string path)
		{
			bool flag = false;
			if (File.Exists(path))
			{
				// Any file already at the target path is removed before the writer opens it.
				File.Delete(path);
			}
			XmlTextWriter xmlWriter = new XmlTextWriter(path, Encoding.UTF8);
			xmlWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
			// The body is written only when the manifest path is non-empty and that file exists;
			// serialising errors go to the console and the writer still closes.
			if ((this.theXMLFilePath.Length > 0) && File.Exists(this.theXMLFilePath))
			{
				try
				{
					this.ToXml(xmlWriter);
					flag = true;
				}
				catch (Exception exception)
				{
					Console.WriteLine(exception.Message);
				}
			}
			xmlWriter.Close();
			return flag;
		}

		public bool ToXml()
		{
			return this.ToXml(this.theXMLFilePath);
		}

		public RSFileInfo getFileInfo(string aFilename, string aPath)
		{
			bool flag = false;
			int num = 0;
			RSFileInfo info = null;
			if (this.theFileInfoList != null)
			{
				// The scan stops at the first match, comparing lower-cased names and paths, so
				// "App.EXE" in "Bin" matches "app.exe" in "bin"; with no match the result stays
				// null.
				while ((!flag && (num < this.theFileInfoList.Count)))
				{
					if (theFileInfoList[num].GetFileName().ToLower().Equals(aFilename.ToLower()) && theFileInfoList[num].GetRelativeInstallPath().ToLower().Equals(aPath.ToLower()))
					{
						flag = true;
						info = this.theFileInfoList[num];
					}
					num++;
				}
			}
			return info;
		}

		public RSFileInfo getFileInfo(int index)
		{
			RSFileInfo info = null;
			// An index at or past Count gives null instead of throwing.
			if ((this.theFileInfoList != null) && (index < this.theFileInfoList.Count))
			{
				info = this.theFileInfoList[index];
			}
			return info;
		}

		public RSFileInfo getFileInfo(RSFileInfo aFileInfo)
		{
			return this.getFileInfo(aFileInfo.GetFileName(), aFileInfo.GetRelativeInstallPath());
		}

		public void Add(RSFileInfo aFileInfo)
		{
			// No duplicate check is made here, and lookups return only the first match.
			this.theFileInfoList.Add(aFileInfo);
		}

		public void SetRegistryValue(string KeyName, string ValueName, string value)
		{
			foreach (RSRegistryInfo info in this.theRegistryInfoList)
			{
				// Key and value names match case-sensitively; every matching entry is updated, and
				// nothing is added when none matches.
				if (info.KeyName.Equals(KeyName) && info.ValueName.Equals(ValueName))
				{
					info.Value = value;
				}
			}
		}

		public RSRegistryInfoList GetRSRegistryInfoList()
		{
			return this.theRegistryInfoList;
		}

		public RSFileInfoList GetRSInfoList()
		{
			return this.theFileInfoList;
		}

		public int GetXMLVersionNo()
		{
			return this.theFileInfoList.GetInstallationVersion().GetLastVersionNo();
		}

		public void SetXMLVersionNo(int version)
		{
			this.theFileInfoList.GetInstallationVersion().SetVersion(version);
		}

		public bool Exist(RSFileInfo aFileInfo)
		{
			return (this.getFileInfo(aFileInfo) != null);
		}

		public int GetLastCompatibleVersionNo()
		{
			return this.theFileInfoList.GetInstallationVersion().GetLastVersionCompatible();
		}

		public string GetFullName()
		{
			return this.theXMLFilePath;
		}

		public override void ToXml(XmlTextWriter xmlWriter)
		{
			// The file list is written before the registry list, both inside the one root element.
			xmlWriter.WriteStartElement(ROOT_ELEMENT);
			this.theFileInfoList.ToXml(xmlWriter);
			this.theRegistryInfoList.ToXml(xmlWriter);
			xmlWriter.WriteEndElement();
		}

		public static readonly string ROOT_ELEMENT = "Info";
		private string theXMLFilePath;
		private RSFileInfoList theFileInfoList = new RSFileInfoList();
		private RSRegistryInfoList theRegistryInfoList = new RSRegistryInfoList();
	}
}
