/*
 * Packs and unpacks the 11-byte send-and-receive command. It has the same layout as the
 * receive-data command but with subcode 5: header bytes 0x11, 0x16 and 5, then Packet_Size and
 * Number_Of_Packets as unsigned 32-bit values in host byte order.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ehernet_Burst_Classes
{
    public class ETN_Send_Receive_Data_STRUCT
    {
        /// <summary>
        /// 3 header bytes plus 2 × 4 make 11.
        /// </summary>
        public const int MESSAGE_LENGTH = 1 * 3 + 2 * (sizeof(UInt32));
        public const byte Diag_Opcode = 0x11;
        public const byte Etn_Test_Opcode = 0x16;
        public const byte Etn_Test_SubOpcode = 5;

        public UInt32 Packet_Size;
        public UInt32 Number_Of_Packets;
        

        public ETN_Send_Receive_Data_STRUCT() { }

        public ETN_Send_Receive_Data_STRUCT(UInt32 packet_Size, UInt32 number_Of_Packets)
        {
            Packet_Size = packet_Size;
            Number_Of_Packets = number_Of_Packets;
        }

        public void From_Bytes_Array(Byte[] data)
        {
            int index = 0;
            // Bytes 0 to 2 are skipped without checking the subcode, so a receive-data message
            // would parse here as well.
            index += 3;
            Packet_Size = BitConverter.ToUInt32(data, index);
            index += 4;
            Number_Of_Packets = BitConverter.ToUInt32(data, index);
        }

        public Byte[] To_Bytes_Array()
        {
            byte[] temp;
            byte[] data = new byte[MESSAGE_LENGTH];
            int index = 0;
            data[index++] = Diag_Opcode;
            data[index++] = Etn_Test_Opcode;
            data[index++] = Etn_Test_SubOpcode;
            temp = BitConverter.GetBytes(Packet_Size);
            temp.CopyTo(data, index);
            index += 4;
            temp = BitConverter.GetBytes(Number_Of_Packets);
            temp.CopyTo(data, index);
            return data;
        }
    }
}
