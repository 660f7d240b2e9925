/*
 * Holds a unit's network settings as separate bytes, filled from a received message of
 * MESSAGE_LENGTH bytes laid out as IP address, subnet mask, default gateway, then MAC address.
 */
namespace Comb_24
{
    public class Unit_Ethernet_Configuration
    {
        public byte IP_address_Byte_0   ;
        public byte IP_address_Byte_1   ;
        public byte IP_address_Byte_2   ;
        public byte IP_address_Byte_3   ;
        public byte Subnet_mask_Byte_0  ;
        public byte Subnet_mask_Byte_1  ;
        public byte Subnet_mask_Byte_2  ;
        public byte Subnet_mask_Byte_3  ;
        public byte Default_getaway_Byte_0;
        public byte Default_getaway_Byte_1;
        public byte Default_getaway_Byte_2;
        public byte Default_getaway_Byte_3;
        public byte MAC_address_Byte_0;
        public byte MAC_address_Byte_1;
        public byte MAC_address_Byte_2;
        public byte MAC_address_Byte_3;
        public byte MAC_address_Byte_4;
        public byte MAC_address_Byte_5;

        /// <summary>
        /// Reads data[0] to data[17] in field order: IP 0 to 3, subnet 4 to 7, gateway 8 to 11, MAC
        /// 12 to 17. Bytes after index 17 are ignored, and a shorter array throws
        /// IndexOutOfRangeException after the fields before the missing byte are already set.
        /// </summary>
        public void BytesToData(byte[] data)
        {
            int i = 0;
            IP_address_Byte_0       = data[i++];
            IP_address_Byte_1       = data[i++];
            IP_address_Byte_2       = data[i++];
            IP_address_Byte_3       = data[i++];
            Subnet_mask_Byte_0      = data[i++];
            Subnet_mask_Byte_1      = data[i++];
            Subnet_mask_Byte_2      = data[i++];
            Subnet_mask_Byte_3      = data[i++];
            Default_getaway_Byte_0  = data[i++];
            Default_getaway_Byte_1  = data[i++];
            Default_getaway_Byte_2  = data[i++];
            Default_getaway_Byte_3  = data[i++];
            MAC_address_Byte_0      = data[i++];
            MAC_address_Byte_1      = data[i++];
            MAC_address_Byte_2      = data[i++];
            MAC_address_Byte_3      = data[i++];
            MAC_address_Byte_4      = data[i++];
            MAC_address_Byte_5      = data[i++];
        }
        /// <summary>
        /// Equals the 18 bytes BytesToData consumes.
        /// </summary>
        public const int MESSAGE_LENGTH = 18;

    }
}
