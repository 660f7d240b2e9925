/*
 * Parses an 11-byte status reply and formats it as text: a one-byte state, an 8-byte byte count at
 * offset 1 and a 2-byte error count at offset 9.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ehernet_Burst_Classes
{
    public class ETN_Send_Status_Response_STRUCT
    {
        /// <summary>
        /// Byte-sized to match the one-byte wire field; 0, 1 and 2 map to these values, and any
        /// other byte is kept and prints as its number.
        /// </summary>
        public enum Send_Data_Status :byte
        {
            Not_Active,
            Started,
            Done
        }
        public Send_Data_Status Send_Status;
        public UInt64 Bytes_Sent;
        public UInt16 Number_Of_Errors;


        public ETN_Send_Status_Response_STRUCT () { }

        public void From_Bytes_Array(Byte[] data)
        {
            int index = 0;

            Send_Status = (Send_Data_Status)data[index];
            index++;
            Bytes_Sent = BitConverter.ToUInt64(data, index);
            index += 8;
            Number_Of_Errors = BitConverter.ToUInt16(data, index);
        }

        public String Get_As_String()
        {
            String str = "Send status:" + Environment.NewLine +
                         "Send_Status = " + Send_Status.ToString() + Environment.NewLine +
                         "Bytes_Sent = " + Bytes_Sent.ToString() + Environment.NewLine +
                         "Number_Of_Errors = " + Number_Of_Errors.ToString();
            return str;
        }

    }
}
