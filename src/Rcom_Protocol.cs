/*
 * Uses the same checksum scheme as KCOM with a two-byte header; CheckRcomCS tests only the sum,
 * not the id or the length.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace RcomProtocol
{
    // RCOM frame: [device id][length, whole frame][data][CS: sum of all bytes = 0]
    static class Rcom
    {
        public static byte[] BuildRcomMessage(byte[] data, byte deviceID)
        {
            try
            {
                int header_size = 2;

                byte[] newData = new byte[data.Length + header_size + 1];
                newData[0] = deviceID;
                // The length is one byte, so it holds frame lengths up to 255. For example, data
                // {0x10} with id 0x01 gives 01 04 10 and then CS 0xEB, since 0x01 + 0x04 + 0x10 =
                // 0x15.
                newData[1] = (byte)newData.Length;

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

        public static bool CheckRcomCS(byte[] data)
        {
            try
            {
                int header_size = 2;

                // Frames shorter than three bytes fail.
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
