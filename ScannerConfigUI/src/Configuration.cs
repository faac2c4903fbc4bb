using System;
using System.IO;
using System.Reflection;
using System.Xml;


namespace ScannerConfigUI
{
	public  class Configuration
	{
		public Configuration()
		{
		}

		static Configuration()
		{
		}

		private static string m_AppDataSubdir;
  
		private static string m_AppDataDir; 

		private static  string m_AppName;

		private static  string m_VersionNumber;

		private static  string m_ConfigFileSuffix;

		private static string m_ConfigFileFullPath;

		private static XmlDocument m_ConfigDoc;

		public static void Initialize()
		{
			InitializeAppData();
			InitializeConfigIO();
		}

		public static string GetSetting(string SectionName, string SettingName, string DefaultValue)
		{
			string setting;
			setting = DefaultValue;

			try
			{
				if (Configuration.m_ConfigDoc == null || Configuration.m_ConfigDoc.DocumentElement == null)
				{
					Configuration.Initialize();
				}
				if ((Configuration.m_ConfigDoc != null) && (Configuration.m_ConfigDoc.DocumentElement != null))
				{
					XmlNode sectionNode = Configuration.m_ConfigDoc.DocumentElement.SelectSingleNode(SectionName);
					if (sectionNode != null)
					{
						XmlNode paramNode = sectionNode.SelectSingleNode("Parameter[@Name='" + SettingName + "']");
						if (paramNode != null)
						{
							setting = paramNode.Attributes.GetNamedItem("Value").InnerText;
						}
						else
						{
							EventLogger.log("Cannot find setting for " + SettingName + "under section " + SectionName);
						}
					}
				}
				else
				{
					EventLogger.log("Configuration not initialized");
				}
			}
			catch (Exception exception)
			{
				EventLogger.log("Unable to read file: " + Configuration.m_ConfigFileFullPath +
					 " Exception " + exception.ToString());
			}
			return setting;
		}

		public static int GetSetting(string SectionName, string SettingName, int DefaultValue)
		{
			int setting;
			setting = DefaultValue;
			try
			{
				string strValue = Configuration.GetSetting(SectionName, SettingName, DefaultValue.ToString());
				if (strValue.Length > 0)
				{
					setting = int.Parse(strValue);
				}
			}
			catch (Exception exception)
			{
				EventLogger.log("Error parsing setting string to int: " + SectionName + ":" + SettingName +
					" Exception " + exception.ToString());
			}
			return setting;
		}

		public static bool GetSetting(string SectionName, string SettingName, bool DefaultValue)
		{
			bool setting;
			setting = DefaultValue;
			try
			{
				string strValue = Configuration.GetSetting(SectionName, SettingName, DefaultValue.ToString());
				if (strValue.Length > 0)
				{
					setting = bool.Parse(strValue);
				}
			}
			catch (Exception exception)
			{
				EventLogger.log("Error parsing setting string to boolean: " + SectionName + ":" + SettingName +
					" Exception " + exception.ToString());
			}
			return setting;
		}

		public static DateTime GetSetting(string SectionName, string SettingName, DateTime DefaultValue)
		{
			DateTime dateTime;
			dateTime = DefaultValue;
			try
			{
				string strValue = Configuration.GetSetting(SectionName, SettingName, DefaultValue.ToShortDateString());
				if (strValue.Length > 0)
				{
					dateTime = DateTime.Parse(strValue);
				}
			}
			catch (Exception exception)
			{
				EventLogger.log("Error parsing setting string to date value: " + SectionName + ":" + SettingName +
					" Exception " + exception.ToString());
			}
			return dateTime;
		}

		public static void SaveSetting(string SectionName, string SettingName, string SettingValue)
		{
			try
			{
				if (Configuration.m_ConfigDoc == null || Configuration.m_ConfigDoc.DocumentElement == null)
				{
					Configuration.Initialize();
				}
				if ((Configuration.m_ConfigDoc == null) || (Configuration.m_ConfigDoc.DocumentElement == null))
				{
					EventLogger.log("Configuration not initialized");
				}
				XmlNode sectionNode = null;
				try
				{
					sectionNode = Configuration.m_ConfigDoc.DocumentElement.SelectSingleNode(SectionName);
				}
				catch (System.Xml.XPath.XPathException)
				{
					sectionNode = null;
				}
				if (sectionNode == null)
				{
					sectionNode = Configuration.m_ConfigDoc.CreateNode(XmlNodeType.Element, SectionName, string.Empty);
				}
				if (sectionNode != null)
				{
					XmlNode paramNode = sectionNode.SelectSingleNode("Parameter[@Name='" + SettingName + "']");
					if (paramNode == null)
					{
						XmlElement elem = Configuration.m_ConfigDoc.CreateElement("Parameter");
						elem.SetAttribute("Name", SettingName);
						elem.SetAttribute("Value", SettingValue);
						sectionNode.AppendChild(elem);
					}
					else
					{
						paramNode.Attributes.GetNamedItem("Value").InnerText = SettingValue;
					}
					Configuration.m_ConfigDoc.DocumentElement.AppendChild(sectionNode);
				}
				Configuration.m_ConfigDoc.Save(Configuration.m_ConfigFileFullPath);
			}
			catch (Exception exception)
			{
				EventLogger.log("Unable to write to file: " + Configuration.m_ConfigFileFullPath +
					 " Exception " + exception.ToString());
			}
		}

		public static void SaveSetting(string SectionName, string SettingName, int SettingValue)
		{
			Configuration.SaveSetting(SectionName, SettingName, SettingValue.ToString());
		}

		public static void SaveSetting(string SectionName, string SettingName, bool SettingValue)
		{
			Configuration.SaveSetting(SectionName, SettingName, SettingValue.ToString());
		}

		public static void SaveSetting(string SectionName, string SettingName, DateTime SettingValue)
		{
			Configuration.SaveSetting(SectionName, SettingName, SettingValue.ToShortDateString());
		}

		public static void Close()
		{
			try
			{
				if (Configuration.m_ConfigDoc != null)
				{
					Configuration.m_ConfigDoc.Save(Configuration.m_ConfigFileFullPath);
					Configuration.m_ConfigDoc = null;
				}
			}
			catch (Exception exception)
			{
				EventLogger.log("Cannot save configuration file " + Configuration.m_ConfigFileFullPath +
					" Exception " + exception.ToString());
			}
		}

		public static string VRSDataDirectory
		{
			get
			{
				return Configuration.m_AppDataDir;
			}
		}

		public static string VRSApplicationName
		{
			get
			{
				return Configuration.m_AppName;
			}
		}

		public static string VRSVersionNumber
		{
			get
			{
				return Configuration.m_VersionNumber;
			}
		}
  
		public static void DeleteConfigurationFile()
		{
			try
			{
				if (System.IO.File.Exists(Configuration.m_ConfigFileFullPath))
				{
					  m_ConfigDoc = null;
					  System.IO.File.Delete(Configuration.m_ConfigFileFullPath);
				}
			}
			catch
			{
			}
		}
		
		private static void InitializeAppData()
		{
			m_AppName = "ScannerConfig";
			m_AppDataSubdir = "Galtarix";
			string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			if (folderPath != null)
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				AssemblyName name = assembly.GetName();
				m_VersionNumber = name.Version.Major + "." + name.Version.Minor;
				m_AppDataDir = folderPath + "\\" + m_AppDataSubdir + "\\" + m_AppName;
				  if (!System.IO.Directory.Exists(m_AppDataDir))
				   {
					  System.IO.Directory.CreateDirectory(m_AppDataDir);
				   }
			}
		}

		private static void InitializeConfigIO()
		{
			XmlTextReader xmlReader = null;
			try
			{
				m_ConfigFileSuffix = ".xml";
				m_ConfigFileFullPath = m_AppDataDir + "\\" + m_AppName + m_ConfigFileSuffix;
				if (!File.Exists(m_ConfigFileFullPath))
				{
					XmlTextWriter writer = new XmlTextWriter(m_ConfigFileFullPath, null);
					writer.Formatting = Formatting.Indented;
					writer.WriteStartDocument();
					writer.WriteDocType("ScannerConfig", null, null, null);
					writer.WriteComment("This file has the configuration settings for ScannerConfig. DO NOT EDIT!!!!");
					writer.WriteStartElement("ScannerConfiguration");
					writer.WriteEndElement(); //// Closing "ScannerCongiguration" element
					writer.Flush();
					writer.Close();
					writer = null;
				}
				m_ConfigDoc = new XmlDocument();
				xmlReader = new XmlTextReader(m_ConfigFileFullPath);
				xmlReader.XmlResolver = null;
				xmlReader.Read();
				m_ConfigDoc.Load(xmlReader);
			}
			catch (Exception)
			{
				m_ConfigDoc = null;
			}
			finally
			{
				if (xmlReader != null)
				{
					xmlReader.Close();
					xmlReader = null;
				}
			}
		}
	}
}
