/*
 * Parses a reply into a packet size and a packet count, two 32-bit values in machine byte order at
 * offsets 0 and 4, so the array needs at least 8 bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ehernet_Burst_Classes
{
    public class ETN_Send_Data_Response_STRUCT
    {
        public UInt32 Packet_Size;
        public UInt32 Number_Of_Packets;


        public ETN_Send_Data_Response_STRUCT() { }

        public void From_Bytes_Array(Byte[] data)
        {
            int index = 0;
            Packet_Size = BitConverter.ToUInt32(data, index);
            index += 4;
            Number_Of_Packets = BitConverter.ToUInt32(data, index);
        }
    }
}
