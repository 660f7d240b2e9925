/*
 * Packs and unpacks the 11-byte send-data command: the opcode header 0x11, 0x16 and subcode 4,
 * then Number_Of_Bytes as an unsigned 64-bit value in BitConverter's host byte order.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ehernet_Burst_Classes
{
    public class ETN_Send_Data_STRUCT
    {
        /// <summary>
        /// 3 header bytes plus 8 make 11.
        /// </summary>
        public const int MESSAGE_LENGTH = 1 * 3 + sizeof(UInt64);
        public const byte Diag_Opcode = 0x11;
        public const byte Etn_Test_Opcode = 0x16;
        public const byte Etn_Test_SubOpcode = 4;
        public UInt64 Number_Of_Bytes;        

        public ETN_Send_Data_STRUCT() { }

        public ETN_Send_Data_STRUCT(UInt64 number_Of_Bytes)
        {
            Number_Of_Bytes = number_Of_Bytes;
        }

        public void From_Bytes_Array(Byte[] data)
        {
            int index = 0;
            // The header is skipped without being checked, and Number_Of_Bytes is read from bytes
            // 3 to 10; a shorter buffer makes BitConverter throw.
            index += 3;
            Number_Of_Bytes = BitConverter.ToUInt64(data, index);
        }

        public Byte[] To_Bytes_Array()
        {
            byte[] temp;

            byte[] data = new byte[MESSAGE_LENGTH];
            int index = 0;
            data[index++] = Diag_Opcode;
            data[index++] = Etn_Test_Opcode;
            data[index++] = Etn_Test_SubOpcode;
            temp = BitConverter.GetBytes(Number_Of_Bytes);
            temp.CopyTo(data, index);
            return data;
        }
    }
}
