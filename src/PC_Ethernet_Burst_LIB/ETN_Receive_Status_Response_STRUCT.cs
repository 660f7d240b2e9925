/*
 * Converts the 27-byte receive-status reply to and from its fields, in a fixed order with no
 * header, and formats it as text. To_Bytes_Array writes exactly the layout that From_Bytes_Array
 * reads, with all multi-byte values in BitConverter's host byte order.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ehernet_Burst_Classes
{
    public class ETN_Receive_Status_Response_STRUCT
    {
        /// <summary>
        /// 1 status byte plus 8 + 2 + 8 + 8 make 27; the fields start at offsets 0, 1, 9, 11 and
        /// 19.
        /// </summary>
        public const int MESSAGE_LENGTH = 27;
        public enum Receive_Data_Status :byte
        {
            Not_Active,
            Started,
            Done
        }
        public Receive_Data_Status Receive_Status;
        public UInt64 Bytes_Received;
        public UInt16 Number_Of_Errors;
        public Int64 Time_Elapsed;
        public Int64 Bytes_Read_NIC;
        
        

        public ETN_Receive_Status_Response_STRUCT () { }

        public void From_Bytes_Array(Byte[] data)
        {
            int index = 0;

            // The cast accepts any byte, so a value above 2 becomes an unnamed status that
            // ToString prints as a number.
            Receive_Status = (Receive_Data_Status )data[index];
            index++;
            Bytes_Received = BitConverter.ToUInt64(data, index);
            index += 8;
            Number_Of_Errors = BitConverter.ToUInt16(data, index);
            index += 2;
            Time_Elapsed = BitConverter.ToInt64(data, index);
            index += 8;
            Bytes_Read_NIC = BitConverter.ToInt64(data, index);
        }

        public Byte[] To_Bytes_Array()
        {
            byte[] temp;

            byte[] data = new byte[MESSAGE_LENGTH];
            int index = 0;
            data[index] = (byte)Receive_Status;
            index++;
            temp = BitConverter.GetBytes(Bytes_Received);
            temp.CopyTo(data, index);
            index += 8;
            temp = BitConverter.GetBytes(Number_Of_Errors);
            temp.CopyTo(data, index);
            index += 2;
            temp = BitConverter.GetBytes(Time_Elapsed);
            temp.CopyTo(data, index);
            index += 8;
            temp = BitConverter.GetBytes(Bytes_Read_NIC);
            temp.CopyTo(data, index);
            return data;
        }

        public String Get_As_String()
        {
            // Time_Elapsed is treated as TimeSpan ticks of 100 ns each, so 10,000,000 prints as
            // 00:00:01.
            String str = "Recive status:" + Environment.NewLine +
                         "Receive_Status = "    + Receive_Status.ToString() + Environment.NewLine +
                         "Bytes_Received = " + Bytes_Received.ToString() + Environment.NewLine +               
                         "Number_Of_Errors = " + Number_Of_Errors.ToString() + Environment.NewLine +
                         "Time_Elapsed = " + new TimeSpan(Time_Elapsed).ToString() + Environment.NewLine +                         
                         "Bytes_Read_NIC = " + Bytes_Read_NIC.ToString();
            return str;
        }

    }
}
