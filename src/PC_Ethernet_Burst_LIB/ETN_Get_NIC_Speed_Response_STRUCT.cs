/*
 * Carries a NIC speed as a signed 32-bit value in a four-byte message with no opcode header.
 * From_Bytes_Array and To_Bytes_Array are inverses, and both use BitConverter's host byte order.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ehernet_Burst_Classes
{
    public class ETN_Get_NIC_Speed_Response_STRUCT
    {
        public const int MESSAGE_LENGTH = 4;
        public Int32 NIC_Speed;
        

        public ETN_Get_NIC_Speed_Response_STRUCT() { }

        public ETN_Get_NIC_Speed_Response_STRUCT(Int32 nic_Speed)
        {
            NIC_Speed = nic_Speed;
        }

        public void From_Bytes_Array(Byte[] data)
        {
            int index = 0;
            // Reads bytes 0 to 3; a buffer shorter than four bytes makes BitConverter throw an
            // ArgumentException.
            NIC_Speed = BitConverter.ToInt32(data, index);
        }

        public Byte[] To_Bytes_Array()
        {
            byte[] temp;

            byte[] data = new byte[MESSAGE_LENGTH];
            int index = 0;
            temp = BitConverter.GetBytes(NIC_Speed);
            temp.CopyTo(data, index);
            return data;
        }
    }
}
