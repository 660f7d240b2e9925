/*
 * Decodes a seven-byte built-in-test reply into one public byte field per result, reading each
 * byte from its lowest bits upward. Bytes 0, 2 and 3 hold one-bit flags, while byte 1 and bytes 4
 * to 6 hold four two-bit fields each, so those fields range from 0 to 3. FromBytesArray must run
 * before the fields mean anything, and a repeat call overwrites them all.
 */
using System;
using System.Windows.Forms;

namespace PSU_BIT
{
    public class PSU_BIT_Response
    {
        /// <summary>
        /// Seven bytes, indexes 0 to 6, as read by FromBytesArray; the buffer length is never
        /// compared to it.
        /// </summary>
        public const byte SIZE_OF_MESSAGE = 7;
        public const int RESET_LINE_STATUS_TIMEOUT = 4000;

        /// <summary>
        /// Names the values 0 to 2 of a two-bit reset-line field; a raw value of 3 has no name.
        /// </summary>
        public enum Reset_Line_Status : byte
        {
            BUSY,
            PASS,
            FAIL
        }
        
        
        /// <summary>
        /// Byte 0, bits 0 to 7, through _SBST__cpu_WD_event.
        /// </summary>
        public byte _CONN_cpu_Startup_Mode;
        public byte _CONN_SPI_Serial_Flash;
        public byte _MBST_Logger_Store_ok;
        public byte __PM___CPLD_Loaded;

        public byte _CONN__cpu_WD_event;
        public byte __PM___cpu_WD_event;
        public byte _MBST__cpu_WD_event;
        public byte _SBST__cpu_WD_event;

        /// <summary>
        /// Byte 1, two bits each; _TBD2_ takes bits 6 and 7.
        /// </summary>
        public byte _CONN_to__PM__reset_line;
        public byte _CONN_to_MBST_reset_line;
        public byte _MBST_to_SBST_reset_line;
        public byte _TBD2_;

        /// <summary>
        /// Byte 2, one bit each.
        /// </summary>
        public byte pm__ADC_SPI_SG_CUR_ok;
        public byte pm__ADC_SPI_SC_CUR_ok;
        public byte pm__ADC_SPI_WB_CUR_ok;
        public byte pm__ADC_SPI_M_CUR_ok;
        public byte pm__ADC_SPI_WGA_CUR_ok;
        public byte pm__ADC_SPI_BRK_ok;
        public byte pm__ADC_SPI_TMP_ok;
        public byte pm__ADC_SPI_SG_VLT_ok;

        /// <summary>
        /// Byte 3, one bit each: these four are bits 0 to 3, and the comm flags below are bits 4 to
        /// 7.
        /// </summary>
        public byte pm__ADC_SPI_SC_VLT_ok;
        public byte pm__ADC_SPI_TCURR_ok;
        public byte pm__ADC_SPI_TVLT_ok;
        public byte _TBD3_;

        public byte CONN_to_SBST_comm_ok;
        public byte CONN_to_BST_comm_ok;
        public byte CONN_to_PM_comm_ok;
        public byte _TBD4_;

        /// <summary>
        /// Bytes 4 to 6, two bits each, from the low pair upward.
        /// </summary>
        public byte pm_SG_fuse_status;
        public byte pm_SC_fuse_status;
        public byte pm_WB_fuse_status;
        public byte pm_M_fuse_status;

        public byte pm_WGA_fuse_status;
        public byte pm_BRK_fuse_status;
        public byte pm_EBU_AUX_fuse_status;
        public byte _TBD5_;

        public byte conn_EL_fuse_status;
        public byte conn_EBU_fuse_status;
        public byte BST_Over_Voltage_Protection_Status;
        public byte Spare;
       

       
        public PSU_BIT_Response() { }

        /// <summary>
        /// Walks rowData using the cursor pir, masking the low bits of v and shifting right by the
        /// field width after each field. A null or short array throws during the read, after fields
        /// from earlier bytes have already been set, and bytes past index 6 are ignored.
        /// </summary>
        public void FromBytesArray(byte[] rowData)
        {
            try
            {
                int pir = 0;
                // Byte 0 is all one-bit flags, so eight mask-and-shift steps use it up. For
                // example, 0x81 sets _CONN_cpu_Startup_Mode and _SBST__cpu_WD_event to 1 and the
                // rest to 0.
                int v = rowData[pir++];
                _CONN_cpu_Startup_Mode = (byte)(v & 0x1);
                v >>= 1;
                _CONN_SPI_Serial_Flash = (byte)(v & 0x1);
                v >>= 1;
                _MBST_Logger_Store_ok = (byte)(v & 0x1);
                v >>= 1;
                __PM___CPLD_Loaded = (byte)(v & 0x1);
                v >>= 1;

                _CONN__cpu_WD_event = (byte)(v & 0x1);
                v >>= 1;
                __PM___cpu_WD_event = (byte)(v & 0x1);
                v >>= 1;
                _MBST__cpu_WD_event = (byte)(v & 0x1);
                v >>= 1;
                _SBST__cpu_WD_event = (byte)(v & 0x1);

                // Two-bit fields are masked with 0x3 and shifted by 2. For example, 0x1B (binary
                // 00 01 10 11) gives _CONN_to__PM__reset_line 3, _CONN_to_MBST_reset_line 2,
                // _MBST_to_SBST_reset_line 1 and _TBD2_ 0.
                v = rowData[pir++];
                _CONN_to__PM__reset_line = (byte)(v & 0x3);
                v >>= 2;
                _CONN_to_MBST_reset_line = (byte)(v & 0x3);
                v >>= 2;
                _MBST_to_SBST_reset_line = (byte)(v & 0x3);
                v >>= 2;
                _TBD2_ = (byte)(v & 0x3);

                v = rowData[pir++];
                pm__ADC_SPI_SG_CUR_ok = (byte)(v & 0x1);
                v >>= 1;
                pm__ADC_SPI_SC_CUR_ok = (byte)(v & 0x1);
                v >>= 1;
                pm__ADC_SPI_WB_CUR_ok = (byte)(v & 0x1);
                v >>= 1;
                pm__ADC_SPI_M_CUR_ok = (byte)(v & 0x1);
                v >>= 1;
                pm__ADC_SPI_WGA_CUR_ok = (byte)(v & 0x1);
                v >>= 1;
                pm__ADC_SPI_BRK_ok = (byte)(v & 0x1);
                v >>= 1;
                pm__ADC_SPI_TMP_ok = (byte)(v & 0x1);
                v >>= 1;
                pm__ADC_SPI_SG_VLT_ok = (byte)(v & 0x1);

                // Byte 3 is read once; the four comm flags after _TBD3_ continue from the same v
                // at bits 4 to 7, with no reload.
                v = rowData[pir++];
                pm__ADC_SPI_SC_VLT_ok = (byte)(v & 0x1);
                v >>= 1;
                pm__ADC_SPI_TCURR_ok = (byte)(v & 0x1);
                v >>= 1;
                pm__ADC_SPI_TVLT_ok = (byte)(v & 0x1);
                v >>= 1;
                _TBD3_ = (byte)(v & 0x1);
                v >>= 1;

                CONN_to_SBST_comm_ok = (byte)(v & 0x1);
                v >>= 1;
                CONN_to_BST_comm_ok = (byte)(v & 0x1);
                v >>= 1;
                CONN_to_PM_comm_ok = (byte)(v & 0x1);
                v >>= 1;
                _TBD4_ = (byte)(v & 0x1);

                // Bytes 4 to 6 repeat the two-bit scheme, four fields per byte.
                v = rowData[pir++];
                pm_SG_fuse_status = (byte)(v & 0x3);
                v >>= 2;
                pm_SC_fuse_status = (byte)(v & 0x3);
                v >>= 2;
                pm_WB_fuse_status = (byte)(v & 0x3);
                v >>= 2;
                pm_M_fuse_status = (byte)(v & 0x3);

                v = rowData[pir++];
                pm_WGA_fuse_status = (byte)(v & 0x3);
                v >>= 2;
                pm_BRK_fuse_status = (byte)(v & 0x3);
                v >>= 2;
                pm_EBU_AUX_fuse_status = (byte)(v & 0x3);
                v >>= 2;
                _TBD5_ = (byte)(v & 0x3);

                // This is index 6, the last byte, so a full read consumes exactly SIZE_OF_MESSAGE
                // bytes.
                v = rowData[pir++];
                conn_EL_fuse_status = (byte)(v & 0x3);
                v >>= 2;
                conn_EBU_fuse_status = (byte)(v & 0x3);
                v >>= 2;
                BST_Over_Voltage_Protection_Status = (byte)(v & 0x3);
                v >>= 2;
                Spare = (byte)(v & 0x3);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
    }
}
