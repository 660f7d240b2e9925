/*
 * Decodes a four-byte status reply into Bytes_Received, reading an unsigned 32-bit count from the
 * start of the buffer in BitConverter's host byte order.
 */
using Ehernet_Burst_Classes;
using System;

namespace G3_Ehernet_Burst_Classes
{
    public class G3_ETN_Receive_Status_Response_STRUCT
    {
        public const int MESSAGE_LENGTH = 4;

        public UInt32 Bytes_Received;

        public G3_ETN_Receive_Status_Response_STRUCT(){}

        public void From_Bytes_Array(byte[] data)
        {
            int index = 0;

            Bytes_Received = BitConverter.ToUInt32(data, index);
        }
    }
}
