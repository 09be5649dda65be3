/*
 * Reads and writes typed settings as strings keyed by name, in an XML file of configuration/item
 * elements with key and value attributes. Each Get or Save reloads the whole file, and Save
 * rewrites it completely, so nothing is cached between calls. Instances made with the
 * parameterless constructor also use an HKEY_CURRENT_USER subkey: Get reads it only when the file
 * does not exist, and Save writes or deletes the value there after updating the file. The file
 * name itself is read from that same subkey, with a fixed fallback name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using log4net;
using Microsoft.Win32;

namespace DRADELIX.IdealFinish.EasyDownload.Utilities
{
    /// <summary>
    /// Stores options as key/value strings in an XML file under CommonApplicationData\DRADELIX,
    /// with optional registry mirroring.
    /// </summary>
    public class ApplicationOptionsPersistance
    {
        private static readonly ILog s_Log = LogManager.GetLogger("RegistrySettings");
        private const string c_UserRoot = "HKEY_CURRENT_USER";
        private const string c_Subkey = "HKEY_CURRENT_USER\\Software\\DRADELIX\\Autocal\\default";
        /// <summary>
        /// True only for instances built with the parameterless constructor; it decides whether the
        /// registry subkey is read as a fallback and written as a mirror.
        /// </summary>
        private readonly bool m_UseRegistryAsABackup;
        private string m_ConfigurationFile;

        public static string BackingFileName
        {
            get
            {
                // Registry.GetValue returns the given default when the value is missing and null
                // when the subkey is missing; the as-cast also turns a non-string value into null,
                // and the fixed name is used in all these cases.
                var backingFileName = Registry.GetValue(c_Subkey, "EasyDownloadPersistanceFileName", "") as string;
                if (string.IsNullOrEmpty(backingFileName))
                {
                    backingFileName = "EasyDownload.config";
                }
                return backingFileName;
            }
            set
            {
                Registry.SetValue(c_Subkey, "EasyDownloadPersistanceFileName", value);
            }
        }

        public static bool IsPersistanceFileAvailable
        {
            get
            {
                // Checks the CommonApplicationData path used by instances.
                return !string.IsNullOrEmpty(BackingFileName)
                    && File.Exists(new ApplicationOptionsPersistance(BackingFileName).m_ConfigurationFile);
            }
        }

        /// <summary>
        /// The chained constructor runs first and sets the flag to false; this body then sets it to
        /// true.
        /// </summary>
        public ApplicationOptionsPersistance()
            : this(BackingFileName)
        {
            m_UseRegistryAsABackup = true;
        }

        public ApplicationOptionsPersistance(string backingFileName)
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DRADELIX");
            m_ConfigurationFile = Path.Combine(path, backingFileName);
            m_UseRegistryAsABackup = false;
        }

        public T Get<T>(string name, T defaultValue)
        {
            T retValue = defaultValue;
            // Any exception, such as an XML parse error, a repeated key or a failed conversion, is
            // logged, and the default is returned.
            try
            {
                object val = null;
                if (File.Exists(m_ConfigurationFile))
                {
                    var dict = LoadDictionary();
                    if (dict.ContainsKey(name))
                    {
                        val = dict[name];
                    }
                }
                else if (m_UseRegistryAsABackup)
                {
                    // Passing defaultValue means a missing registry value yields the default
                    // itself; if that default is null, the method returns it unchanged.
                    val = Registry.GetValue(c_Subkey, name, defaultValue);
                }
                if (val == null)
                {
                    return defaultValue;
                }

                // Values are converted with invariant culture: "True" becomes true for bool, while
                // "abc" for int throws, and the catch below returns the default.
                retValue = (T)Convert.ChangeType(val, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                s_Log.Error(string.Format("Failed to read {0} {1}", name, defaultValue), e);
            }
            return retValue;
        }

        public static void SerializeDictionaryToFile(Dictionary<string, string> dict, string fileName)
        {
            // Encoding.Unicode writes UTF-16, and an existing file at this path is overwritten;
            // keys and values go into attributes, so the writer escapes special characters.
            using (var output = new XmlTextWriter(fileName, System.Text.Encoding.Unicode))
            {
                output.Formatting = Formatting.Indented;
                output.WriteStartElement("configuration");
                foreach (var de in dict)
                {
                    output.WriteStartElement("item");
                    output.WriteAttributeString("key", de.Key);
                    output.WriteAttributeString("value", de.Value);
                    output.WriteEndElement();
                }
                output.WriteEndElement();
                output.Flush();
            }
        }

        private Dictionary<string, string> LoadDictionary()
        {
            var dict = new Dictionary<string, string>();
            if (File.Exists(m_ConfigurationFile))
            {
                var xmldoc = new XmlDocument();
                // A null XmlResolver keeps the document from fetching external resources, such as
                // DTDs, while it loads.
                xmldoc.XmlResolver = null;
                xmldoc.Load(m_ConfigurationFile);
                var nodelist = xmldoc.SelectNodes("/configuration/item");
                foreach (XmlNode node in nodelist)
                {
                    // A repeated key makes Add throw, and an item without a key or value attribute
                    // throws as well; Get catches these, while Save lets them propagate.
                    dict.Add(node.Attributes["key"].Value, node.Attributes["value"].Value);
                }
            }
            return dict;
        }

        public void Save<T>(string name, T newValue)
        {
            if (!string.IsNullOrEmpty(m_ConfigurationFile))
            {
                var dict = LoadDictionary();
                // A null value removes the key instead of storing an empty entry.
                if (newValue == null)
                {
                    if (dict.ContainsKey(name))
                    {
                        dict.Remove(name);
                    }
                }
                else
                {
                    // Invariant formatting makes a bool become "True" and a double use a period as
                    // its decimal separator, matching how Get converts values back.
                    dict[name] = string.Format(CultureInfo.InvariantCulture, "{0}", newValue);
                }
                // Creates the DRADELIX folder on the first save; CreateDirectory does nothing if
                // the folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(m_ConfigurationFile));
                SerializeDictionaryToFile(dict, m_ConfigurationFile);
            }
            // The registry copy is written whether or not the file was written, so Get can fall
            // back to it when the file is absent.
            if (m_UseRegistryAsABackup)
            {
                if (newValue == null)
                {
                    DeleteValue<T>(name);
                }
                else
                {
                    Registry.SetValue(c_Subkey, name, string.Format(CultureInfo.InvariantCulture, "{0}", newValue));
                }
            }
        }

        private static void DeleteValue<T>(string name)
        {
            // Yields "Software\DRADELIX\Autocal\default"; the +1 skips the backslash after the
            // hive name.
            using (var subKey = Registry.CurrentUser.OpenSubKey(c_Subkey.Substring(c_UserRoot.Length + 1), true))
            {
                // A missing subkey means there is nothing to delete.
                if (subKey == null)
                {
                    return;
                }
                try
                {
                    // RegistryKey.DeleteValue(name) throws when the value does not exist; that
                    // case is logged rather than propagated.
                    subKey.DeleteValue(name);
                }
                catch (Exception e)
                {
                    s_Log.Error(string.Format("Failed to delete {0}", name), e);
                }
            }
        }


        /// <summary>
        /// Reads an array stored as a count under keyName_Count plus elements keyName_0, keyName_1
        /// and so on. For example, "Files" with Files_Count = 3 reads Files_0 to Files_2. A missing
        /// count, or a count of zero or less, returns defaultValues unchanged.
        /// </summary>
        public T[] ReadArray<T>(string keyName, T[] defaultValues)
        {
            T[] retValue = defaultValues;
            // Make sure that the countName for keyname  can be read
            var countName = keyName + "_Count";
            s_Log.Error(string.Format("Looking for  {0}\\{1}", c_Subkey, countName));
            // The default of -1 marks a count that is missing or cannot be read.
            var count = Get(countName, -1);
            if (count > 0)
            {
                var sourceList = new List<T>();
                for (var i = 0; i < count; i++)
                {
                    var name = keyName + "_" + i;
                    s_Log.Error(string.Format("Looking for element {0}  {1}\\{2}", i, c_Subkey, name));
                    // Existence is checked in the store that Get reads; missing elements are
                    // skipped and the result may be shorter than the count.
                    if (Get<object>(name, null) != null)
                    {
                        sourceList.Add(Get<T>(name, default(T)));
                    }
                }
                retValue = sourceList.ToArray();
            }
            return retValue;
        }
    }
}
