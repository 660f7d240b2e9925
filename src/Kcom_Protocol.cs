/*
 * Provides two helpers: one wraps data in a frame, and the other tests only the zero sum, not the
 * id or the length.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace KcomProtocol
{
    // KCOM frame: [ACK/device id][length, 4 bytes, little endian, whole frame][data][CS: sum of all bytes = 0]
    static class Kcom
    {
        public static byte[] BuildKcomMessage(byte[] data, byte deviceID)
        {
            try
            {
                int header_size = 5;

                byte[] newData = new byte[data.Length + header_size + 1];
                newData[0] = deviceID;
                // The length counts the whole frame and is written in the machine's byte order.
                // For example, data {0x10} with id 0x01 gives 01 07 00 00 00 10 and then CS 0xE8,
                // since the first six bytes sum to 0x18.
                BitConverter.GetBytes((UInt32)newData.Length).CopyTo(newData, 1);

                data.CopyTo(newData, header_size);

                byte sum = 0x00;
                for (int i = 0; i < newData.Length - 1; i++)
                    sum += newData[i];

                newData[newData.Length - 1] = (byte)(0 - sum);     //CS

                return newData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static bool CheckKcomCS(byte[] data)
        {
            try
            {
                int header_size = 5;

                // Anything shorter than the header plus the checksum byte, six bytes in all,
                // fails.
                if (data.Length < header_size + 1)
                    return false;

                byte sum = 0x00;
                for (int i = 0; i < data.Length; i++)
                    sum += data[i];

                if (sum == 0x00)
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
