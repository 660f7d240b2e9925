/*
 * Builds and parses frames for a serial protocol. Each frame has an address byte, a total-length
 * byte and a checksum byte, plus a status byte when running in the slave role. Every method reads
 * the static WorkAsBCOM_Master flag at call time, so the header a role builds differs from the
 * header it expects to receive. The checksum byte makes all bytes of a frame add to zero modulo
 * 256, which is what CheckBcomCS tests.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BcomProtocol
{
    static class Bcom
    {
        /// <summary>
        /// Addressed to the static DeviceID. Master example with DeviceID 0xFF and data {0x10}: FF
        /// 04 00 10 adds to 0x113, the low byte 0x13 negated is 0xED, so the frame is FF 04 ED 10,
        /// summing to 0x200, which is zero modulo 256.
        /// </summary>
        public static byte[] BuildBcomMessage(byte[] data)
        {
            try
            {
                int header_size = 3;
                if ( ! WorkAsBCOM_Master)
                    header_size = 4;


                byte[] newData = new byte[data.Length + header_size];
                newData[0] = DeviceID;
                // Counts the whole frame including the header; the cast keeps only the low 8 bits,
                // so a 300-byte frame stores 44.
                newData[1] = (byte)newData.Length;
                // Must be zero while summing so the checksum slot adds nothing to the total.
                newData[2] = 0;         //CS
                if ( ! WorkAsBCOM_Master)
                    newData[3] = 0b_0000_0010;  //Act bit

                data.CopyTo(newData, header_size);

                byte sum = 0x00;
                for (int i = 0; i < newData.Length; i++)
                    sum += newData[i];

                newData[2] = (byte)(0-sum);

                return newData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same layout and checksum as the overload above, but uses the deviceID argument instead
        /// of the static DeviceID.
        /// </summary>
        public static byte[] BuildBcomMessage(byte[] data, byte deviceID)
        {
            try
            {
                int header_size = 3;
                if ( ! WorkAsBCOM_Master)
                    header_size = 4;


                byte[] newData = new byte[data.Length + header_size];
                newData[0] = deviceID;
                newData[1] = (byte)newData.Length;
                newData[2] = 0;         //CS
                if ( ! WorkAsBCOM_Master)
                    newData[3] = 0b_0000_0010;  //Act bit

                data.CopyTo(newData, header_size);

                byte sum = 0x00;
                for (int i = 0; i < newData.Length; i++)
                    sum += newData[i];

                newData[2] = (byte)(0 - sum);

                return newData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static byte[] BuildBcom_Ack_Nack_Message(bool ack)
        {
            try
            {
                // Only the slave role answers with this frame, so a master caller gets null and
                // must check for it.
                if (WorkAsBCOM_Master)
                {
                    return null;
                }
                // With DeviceID 0xFF and ack true, FF 04 00 02 adds to 0x105, and -0x05 cast to
                // byte gives the checksum 0xFB.
                byte _size = 4;
                byte[] bcomMessage = new byte[_size];
                bcomMessage[0] = DeviceID;
                bcomMessage[1] = _size;
                bcomMessage[2] = 0x00;
                if (ack)
                    bcomMessage[3] = 0b_0000_0010;  //Act bit
                else
                    bcomMessage[3] = 0;

                byte sum = 0x00;
                for (int i = 0; i < bcomMessage.Length; i++)
                    sum += bcomMessage[i];

                bcomMessage[2] = (byte)(-sum);
                return bcomMessage;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// True when all bytes add to zero modulo 256, as they do for every frame built above. The
        /// minimum length is the header of the other role, because the frame being checked comes
        /// from that side.
        /// </summary>
        public static bool CheckBcomCS(byte[] data)
        {
            try
            {
                int header_size = 4;
                if (!WorkAsBCOM_Master)
                    header_size = 3;

                if (data.Length < header_size)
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
        /// <summary>
        /// The master reads bit 1 of the fourth byte, the bit a slave sets for an acknowledgement.
        /// In the slave role any frame at least 3 bytes long passes.
        /// </summary>
        public static bool CheckBcomACK(byte[] data)
        {
            try
            {

                int header_size = 4;
                if (!WorkAsBCOM_Master)
                    header_size = 3;

                if (data.Length < header_size)
                    return false;

                if (!WorkAsBCOM_Master)
                    return true; // always return ack

                byte ACT = data[3];

                if ((ACT & 0b_0000_0010) != 0x00)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// A frame shorter than the header gives a negative array size and throws.
        /// </summary>
        public static byte[] GetMessage_Byte(byte[] data)
        {
            try
            {
                int header_size = 4;
                if (!WorkAsBCOM_Master)
                    header_size = 3;
                byte[] ret = new byte[data.Length - header_size];
                Array.Copy(data, header_size, ret, 0, ret.Length);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Bytes above 0x7F decode as '?', and the text stops at the first NUL, so payload 4F 4B 00
        /// 00 yields "OK".
        /// </summary>
        public static string GetMessage_String(byte[] data)
        {
            try
            {
                int header_size = 4;
                if (!WorkAsBCOM_Master)
                    header_size = 3;
                byte[] ret = new byte[data.Length - header_size];
                Array.Copy(data, header_size, ret, 0, ret.Length);
                string strRet = System.Text.Encoding.ASCII.GetString(ret);
                if (strRet.IndexOf('\0') >= 0)
                    strRet = strRet.Substring(0, strRet.IndexOf('\0'));
                return strRet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Read on every call, so changing either one switches the address or header layout of all
        /// later frames.
        /// </summary>
        public static byte DeviceID = 0xff;
        public static bool WorkAsBCOM_Master = true;
        public static int BCOM_SLAVE_ACK_MESSAGE_SIZE = 4;
        public static int BCOM_MASTER_MESSAGE_SIZE = 3;

    }
}
