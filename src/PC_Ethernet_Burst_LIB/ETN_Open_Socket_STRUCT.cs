/*
 * Builds and parses the 36-byte socket-open command. It is laid out as a three-byte opcode header,
 * the Multi_Clients_Test byte, then two fixed 16-byte ASCII fields for the two IP addresses.
 * Strings are written by String_To_Byte_Array, which always leaves a zero byte in each field, and
 * read back by Bytes_Array_To_String, which stops at the first zero.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ehernet_Burst_Classes
{
    public class ETN_Open_Socket_STRUCT
    {
        public const int IP_FIELD_LENGTH = 16;
        /// <summary>
        /// 4 header-and-flag bytes plus two 16-byte IP fields make 36.
        /// </summary>
        public const int MESSAGE_LENGTH = (4 * 1) + (2 * IP_FIELD_LENGTH);
        public const byte Diag_Opcode = 0x11;
        public const byte Etn_Test_Opcode = 0x16;
        public const byte Etn_Test_SubOpcode = 1;
        public byte Multi_Clients_Test;
        public String UUT_IP_Address;
        public String TE_PC_IP_Address;
        

        public ETN_Open_Socket_STRUCT() { }

        public ETN_Open_Socket_STRUCT(byte multi_Clients_Test, String uut_IP_Address,
                                        String te_PC_IP_Address)
        {
            Multi_Clients_Test = multi_Clients_Test;
            UUT_IP_Address = uut_IP_Address;
            TE_PC_IP_Address = te_PC_IP_Address;
        }

        public void From_Bytes_Array(byte[] data)
        {
            int index = 0;
            // Bytes 0 to 2 are the header and are skipped without being checked;
            // Multi_Clients_Test is byte 3, and the IP fields start at bytes 4 and 20.
            index += 3;
            Multi_Clients_Test = data[index++];
            // Decodes from index to the end of data, so the result is cut at the first zero, which
            // a field written by String_To_Byte_Array always contains.
            UUT_IP_Address = Bytes_Array_To_String(data, index);
            index += IP_FIELD_LENGTH;
            TE_PC_IP_Address = Bytes_Array_To_String(data, index);
        }

        public byte[] To_Bytes_Array()
        {
            byte[] data_in_bytes_array = new byte[MESSAGE_LENGTH];
            int index = 0;
            data_in_bytes_array[index++] = Diag_Opcode;
            data_in_bytes_array[index++] = Etn_Test_Opcode;
            data_in_bytes_array[index++] = Etn_Test_SubOpcode;
            data_in_bytes_array[index++] = Multi_Clients_Test;
            byte[] temp = String_To_Byte_Array(UUT_IP_Address, IP_FIELD_LENGTH);
            temp.CopyTo(data_in_bytes_array, index);
            index += IP_FIELD_LENGTH;
            temp = String_To_Byte_Array(TE_PC_IP_Address, IP_FIELD_LENGTH);
            temp.CopyTo(data_in_bytes_array, index);
            return data_in_bytes_array;
        }

        /// <summary>
        /// Returns exactly length bytes, zero padded. An encoding of length bytes or more is cut to
        /// length - 1 characters plus a zero, so a 20-character string keeps its first 15. A null
        /// str throws ArgumentNullException.
        /// </summary>
        private byte[] String_To_Byte_Array(String str, int length)
        {
            byte[] empty_str = new byte[length];
            byte[] temp = Encoding.ASCII.GetBytes(str);
            if (temp.Length >= length)
            {
                temp[length - 1] = 0;
                Array.Copy(temp, empty_str, length);
            }
            else
            {
                temp.CopyTo(empty_str, 0);
                empty_str[temp.Length] = 0;
            }
            return empty_str;
        }

        public String Bytes_Array_To_String(byte[] data)
        {
            return Bytes_Array_To_String(data, 0);
        }

        public String Bytes_Array_To_String(byte[] data, int startIndex)
        {
            String res = Encoding.ASCII.GetString(data, startIndex, data.Length - startIndex);
            if(res.IndexOf('\0') >= 0)
                res = res.Substring(0, res.IndexOf('\0'));
            return res;
        }
    }
}
