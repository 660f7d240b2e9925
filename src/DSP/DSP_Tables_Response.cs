using System;

namespace DSP
{
    /// <summary>
    /// The unit's DSP tables status (reply of the get-DSP-tables command): for each DSP in Dsp_Name order
    /// (A, B, E, D), one FieldValue byte for each of its tables
    /// </summary>
    public class DSP_Tables_Response
    {
        public const int NOF_TABLES = 3;

        private FieldValue[][] m_arFields = new FieldValue[(int)Dsp_Name.NOF][];

        public void FromBytesArray(byte[] data)
        {
            for (int dsp = 0; dsp < m_arFields.Length; dsp++)
            {
                m_arFields[dsp] = new FieldValue[NOF_TABLES];
                for (int table = 0; table < NOF_TABLES; table++)
                    m_arFields[dsp][table] = (FieldValue)data[dsp * NOF_TABLES + table];
            }
        }

        public FieldValue[] GetFields(Dsp_Name dspName)
        {
            return m_arFields[(int)dspName];
        }
    }
}
