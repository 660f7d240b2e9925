/*
 * Keeps an INI file's contents in memory as an ordered list of section names plus, for each
 * section, an ordered list of key/value entries. LoadConfigControlFile clears that state and
 * refills it line by line through GetSection and AddConfigControlData. SaveConfigControlFile
 * writes the state back in the same order, and GetParameterValue reads from it. Load must run
 * before any lookup, since the constructor only fixes the path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ATP.Configuration_Control;

namespace Configuration_Control_NS
{
    /// <summary>
    /// Reads and writes the configuration control file (INI: [SECTION] blocks of key=value lines) in the program's folder
    /// </summary>
    public class Configuration_Control_Manager : IConfigurationControlManager
    {
        private string m_strFilePath;
        /// <summary>
        /// Sections in order of first appearance; the dictionary alone gives no defined order, so
        /// saving walks this list instead.
        /// </summary>
        private List<string> m_arSections = new List<string>();
        /// <summary>
        /// Each section holds a list rather than a map, so duplicate keys are all kept and saved,
        /// and lookups return the first of them.
        /// </summary>
        private Dictionary<string, List<Config_Control_Section_Data>> m_Data = new Dictionary<string, List<Config_Control_Section_Data>>();

        public Configuration_Control_Manager(string fileName)
        {
            m_strFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        }

        /// <summary>
        /// Clears the data and reads the file again
        /// </summary>
        /// <returns>false if there is no file</returns>
        public bool LoadConfigControlFile()
        {
            ClearConfigControlData();
            if (!File.Exists(m_strFilePath))
                return false;

            string strSection = null;
            foreach (string line in File.ReadAllLines(m_strFilePath))
            {
                string strLine = line.Trim();
                // "[ Main ]" gives the section "Main"; GetSection registers it even if no keys
                // follow, so Save still writes its header.
                if (strLine.StartsWith("[") && strLine.EndsWith("]"))
                {
                    strSection = strLine.Substring(1, strLine.Length - 2).Trim();
                    GetSection(strSection);
                }
                else if (strSection != null && strLine.IndexOf('=') > 0 && !strLine.StartsWith(";"))
                {
                    // Lines before the first header are skipped, as are lines without '=' and
                    // lines starting with '=' or ';'. The key ends at the first '=', so "a = b=c"
                    // gives key "a" and value "b=c".
                    int nIndex = strLine.IndexOf('=');
                    AddConfigControlData(strSection, strLine.Substring(0, nIndex).Trim(), strLine.Substring(nIndex + 1).Trim());
                }
            }
            return true;
        }

        /// <summary>
        /// Comments, blank lines and spacing from the file that was read are not kept; an empty
        /// line follows each section.
        /// </summary>
        public void SaveConfigControlFile()
        {
            List<string> arLines = new List<string>();
            foreach (string strSection in m_arSections)
            {
                arLines.Add("[" + strSection + "]");
                foreach (Config_Control_Section_Data data in m_Data[strSection])
                    arLines.Add(data.ParamName + "=" + data.ParamValue);
                arLines.Add("");
            }
            File.WriteAllLines(m_strFilePath, arLines.ToArray());
        }

        public void ClearConfigControlData()
        {
            m_arSections.Clear();
            m_Data.Clear();
        }

        public void AddConfigControlData(string section, string key, string value)
        {
            GetSection(section).Add(new Config_Control_Section_Data(key, value));
        }

        private List<Config_Control_Section_Data> GetSection(string section)
        {
            if (!m_Data.ContainsKey(section))
            {
                m_arSections.Add(section);
                m_Data[section] = new List<Config_Control_Section_Data>();
            }
            return m_Data[section];
        }

        public string GetParameterValue(string section, string key)
        {
            if (m_Data.ContainsKey(section))
            {
                foreach (Config_Control_Section_Data data in m_Data[section])
                {
                    // Names compare case-sensitively.
                    if (data.ParamName == key)
                        return data.ParamValue;
                }
            }
            // Reached for a missing section as well as for a missing key.
            throw new Exception("The key '" + key + "' is missing in section [" + section + "] of the file '" + Path.GetFileName(m_strFilePath) + "'.");
        }
    }
}
