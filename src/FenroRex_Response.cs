/*
 * Holds one decoded 11-byte built-in-test reply. FromBytesArray unpacks each byte, least
 * significant bit first, into one public byte field per test result, and Get_BIT_Value then
 * returns a few of those fields, chosen by a BIT_NAME value. The first eight bytes carry one-bit
 * flags and the last three carry two four-bit values each. FromBytesArray must run before
 * Get_BIT_Value, because until then every field is zero. The BIT_NAME members are declared in the
 * same order as the fields, so the enum also reads as an index of the reply's layout.
 */
using System;
using System.Windows.Forms;

namespace FenroRex
{
    /// <summary>
    /// Every field is a plain public byte with no range checks; after decoding, the flag fields
    /// hold 0 or 1 and the last six fields hold 0 to 15.
    /// </summary>
    public class FenroRex_Response
    {
        /// <summary>
        /// This is the number of bytes FromBytesArray reads: eight flag bytes plus three nibble
        /// bytes. The buffer length is never compared to it, so a shorter buffer fails with
        /// IndexOutOfRangeException once the read passes its end, and any bytes past index 10 are
        /// ignored.
        /// </summary>
        public const byte SIZE_OF_MESSAGE = 11;

        /// <summary>
        /// There is one member per field, in the same order, so the underlying values run from 0
        /// for _cpu_Startup_Mode to 68 for S11_Spare. Only seven of these members are accepted by
        /// Get_BIT_Value.
        /// </summary>
        public enum BIT_NAME 
        {
        _cpu_Startup_Mode,
        _Touch_init_OK,
        _IO_EXP_i2c_OK,
        _Wd,
        _LP_FPGA_Loaded,
        _GX_FPGA_Loaded,
        _Cpu_C_SoftBank_SPI_SerFlash ,
        _Cpu_C_LifeTime_SPI_SerFlash ,
        _LedDrvOk1,
        _LedDrvOk2,
        _Phy_Exist ,
        _ADC_Main_U133_i2c_OK ,
        _ADC_Main_U86_i2c_OK ,
        _ADC_Conn_U3_i2c_OK ,
        _ADC_Conn_U6_i2c_OK ,
        _ADC_Conn_U10_i2c_OK ,
        _SDI_MATRIX_i2c_OK ,
        _Temprature_i2c_OK ,
        _Cpu_C_DSP400_E_SPI_OK ,
        _SDI_1_Equalizer_i2c_OK ,
        _SDI_2_Equalizer_i2c_OK ,
        _SDI_3_Equalizer_i2c_OK ,
        _SDI_4_Equalizer_i2c_OK ,
        _SDI_Cable_Driver_i2c_OK ,
        _Cpu_A_DSP400_A_SPI_OK ,
        _Cpu_A_DSP400_B_SPI_OK ,
        _Cpu_B_DSP400_D_SPI_OK ,
        _Cpu_A_EVIP_1_i2c_OK ,
        _Cpu_A_EVIP_2_i2c_OK ,
        _Cpu_A_BmpDB_SPI_SerFlash ,
        _Cpu_A_DB_Exist ,
        C_to_A_com_ok ,
        C_to_B_com_ok ,
        C_to_IMX_com_ok ,
        C_to_D_com_ok ,
        C_to_I7_com_ok ,
        DSP_A_Input_Signal_Exist ,
        DSP_B_Input_Signal_Exist,
        S5_spare_1,
        MAIN_EXT_ADC_U133_0v9,
        MAIN_EXT_ADC_U133_0v95,
        MAIN_EXT_ADC_U133_1v8_GX,
        MAIN_EXT_ADC_U133_1v8_VCC ,
        MAIN_EXT_ADC_U86_5v ,
        MAIN_EXT_ADC_U86_3v3_IMX8 ,
        S6_spare_1 ,
        S6_spare_2 ,
        CONN_EXT_ADC_U3_5v_ADC_R ,
        CONN_EXT_ADC_U6_3v3 ,
        CONN_EXT_ADC_U6_2v5 ,
        CONN_EXT_ADC_U10_28v ,
        CONN_EXT_ADC_U10_R_SENSE ,
        S7_spare_1 ,
        S7_spare_2 ,
        S7_spare_3 ,
        CPUC_ADC_2v5_VCCA_LP_meas ,
        CPUC_ADC_1v2_2_meas ,
        CPUC_ADC_1v8_meas ,
        CPUC_ADC_2v5_meas ,
        CPUC_ADC_1v2_1_meas ,
        CPUC_ADC_3v3_PS_CNTR_meas ,
        CPUB_ADC_1v0 ,
        S8_spare_1 ,
        EQ_SDI1_Exist_U13 ,
        EQ_SDI2_Exist_U23 ,
        EQ_SDI3_Exist_U19 ,
        EQ_SDI4_Exist_U11 ,
        CD_SDI_Exist_U15 ,
        S11_Spare
        }

        /// <summary>
        /// Values start at 1, so the default value 0 is neither input nor output.
        /// </summary>
        public enum Video_Input_Output
        {
            Video_Input = 1,        // 1-bit signal exist flags and SDI equalizer nibbles: video at the input
            Video_Output = 2        // SDI cable driver nibble: video at the output
        }

        /// <summary>
        /// Byte 0, bits 0 to 7, in declaration order down to _Cpu_C_LifeTime_SPI_SerFlash.
        /// </summary>
        public byte _cpu_Startup_Mode;
        public byte _Touch_init_OK;
        public byte _IO_EXP_i2c_OK;
        public byte _Wd;
        public byte _LP_FPGA_Loaded;
        public byte _GX_FPGA_Loaded;
        public byte _Cpu_C_SoftBank_SPI_SerFlash;
        public byte _Cpu_C_LifeTime_SPI_SerFlash;
        /// <summary>
        /// Byte 1, bits 0 to 7.
        /// </summary>
        public byte _LedDrvOk1;
        public byte _LedDrvOk2;
        public byte _Phy_Exist;
        public byte _ADC_Main_U133_i2c_OK;
        public byte _ADC_Main_U86_i2c_OK;
        public byte _ADC_Conn_U3_i2c_OK;
        public byte _ADC_Conn_U6_i2c_OK;
        public byte _ADC_Conn_U10_i2c_OK;
        /// <summary>
        /// Byte 2, bits 0 to 7.
        /// </summary>
        public byte _SDI_MATRIX_i2c_OK;
        public byte _Temprature_i2c_OK;
        public byte _Cpu_C_DSP400_E_SPI_OK;
        public byte _SDI_1_Equalizer_i2c_OK;
        public byte _SDI_2_Equalizer_i2c_OK;
        public byte _SDI_3_Equalizer_i2c_OK;
        public byte _SDI_4_Equalizer_i2c_OK;
        public byte _SDI_Cable_Driver_i2c_OK;
        /// <summary>
        /// Byte 3 fields, taken from the low bit upward.
        /// </summary>
        public byte _Cpu_A_DSP400_A_SPI_OK;
        public byte _Cpu_A_DSP400_B_SPI_OK;
        public byte _Cpu_B_DSP400_D_SPI_OK;
        public byte _Cpu_A_EVIP_1_i2c_OK;
        public byte _Cpu_A_EVIP_2_i2c_OK;
        public byte _Cpu_A_BmpDB_SPI_SerFlash;
        public byte _Cpu_A_DB_Exist;
        /// <summary>
        /// Byte 4, bits 0 to 7, ending with a spare bit.
        /// </summary>
        public byte C_to_A_com_ok;
        public byte C_to_B_com_ok;
        public byte C_to_IMX_com_ok;
        public byte C_to_D_com_ok;
        public byte C_to_I7_com_ok;
        public byte DSP_A_Input_Signal_Exist;
        public byte DSP_B_Input_Signal_Exist;
        public byte S5_spare_1;
        /// <summary>
        /// Byte 5, bits 0 to 7, including two spare bits.
        /// </summary>
        public byte MAIN_EXT_ADC_U133_0v9;
        public byte MAIN_EXT_ADC_U133_0v95;
        public byte MAIN_EXT_ADC_U133_1v8_GX;
        public byte MAIN_EXT_ADC_U133_1v8_VCC;
        public byte MAIN_EXT_ADC_U86_5v;
        public byte MAIN_EXT_ADC_U86_3v3_IMX8;
        public byte S6_spare_1;
        public byte S6_spare_2;
        /// <summary>
        /// Byte 6, bits 0 to 7; the last three are spare.
        /// </summary>
        public byte CONN_EXT_ADC_U3_5v_ADC_R;
        public byte CONN_EXT_ADC_U6_3v3;
        public byte CONN_EXT_ADC_U6_2v5;
        public byte CONN_EXT_ADC_U10_28v;
        public byte CONN_EXT_ADC_U10_R_SENSE;
        public byte S7_spare_1;
        public byte S7_spare_2;
        public byte S7_spare_3;
        /// <summary>
        /// Byte 7, bits 0 to 7.
        /// </summary>
        public byte CPUC_ADC_2v5_VCCA_LP_meas;
        public byte CPUC_ADC_1v2_2_meas;
        public byte CPUC_ADC_1v8_meas;
        public byte CPUC_ADC_2v5_meas;
        public byte CPUC_ADC_1v2_1_meas;
        public byte CPUC_ADC_3v3_PS_CNTR_meas;
        public byte CPUB_ADC_1v0;
        public byte S8_spare_1;
        /// <summary>
        /// Bytes 8 to 10 hold two four-bit values each, low nibble first, so these six fields range
        /// from 0 to 15 rather than 0 or 1.
        /// </summary>
        public byte EQ_SDI1_Exist_U13;
        public byte EQ_SDI2_Exist_U23;
        public byte EQ_SDI3_Exist_U19;
        public byte EQ_SDI4_Exist_U11;
        public byte CD_SDI_Exist_U15;
        public byte S11_Spare;

        public FenroRex_Response() { }
        
        
        /// <summary>
        /// Reads rowData in order using the cursor pir and peels fields off the low end of v,
        /// shifting right after each one, so each field takes the next higher bit or nibble. It
        /// assigns fields in place and returns nothing, and a repeated call overwrites every field.
        /// A null rowData, or one shorter than SIZE_OF_MESSAGE, throws partway through and leaves
        /// the fields from earlier bytes already updated.
        /// </summary>
        public void FromBytesArray(byte[] rowData)
        {
            try
            {
                int pir = 0;
                // v is an int, and masking with 0x1 keeps just its lowest bit. For example, 0x05
                // gives _cpu_Startup_Mode 1, _Touch_init_OK 0, _IO_EXP_i2c_OK 1, and 0 for the
                // rest of this byte.
                int v = rowData[pir++];
                _cpu_Startup_Mode = (byte)(v & 0x1);
                v >>= 1;
                _Touch_init_OK = (byte)(v & 0x1);
                v >>= 1;
                _IO_EXP_i2c_OK = (byte)(v & 0x1);
                v >>= 1;
                _Wd = (byte)(v & 0x1);
                v >>= 1;
                _LP_FPGA_Loaded = (byte)(v & 0x1);
                v >>= 1;
                _GX_FPGA_Loaded = (byte)(v & 0x1);
                v >>= 1;
                _Cpu_C_SoftBank_SPI_SerFlash = (byte)(v & 0x1);
                v >>= 1;
                _Cpu_C_LifeTime_SPI_SerFlash = (byte)(v & 0x1);

                // Reloading v from the next byte discards whatever bits are left over from the
                // previous one.
                v = rowData[pir++];
                _LedDrvOk1 = (byte)(v & 0x1);
                v >>= 1;
                _LedDrvOk2 = (byte)(v & 0x1);
                v >>= 1;
                _Phy_Exist = (byte)(v & 0x1);
                v >>= 1;
                _ADC_Main_U133_i2c_OK = (byte)(v & 0x1);
                v >>= 1;
                _ADC_Main_U86_i2c_OK = (byte)(v & 0x1);
                v >>= 1;
                _ADC_Conn_U3_i2c_OK = (byte)(v & 0x1);
                v >>= 1;
                _ADC_Conn_U6_i2c_OK = (byte)(v & 0x1);
                v >>= 1;
                _ADC_Conn_U10_i2c_OK = (byte)(v & 0x1);

                v = rowData[pir++];
                _SDI_MATRIX_i2c_OK = (byte)(v & 0x1);
                v >>= 1;
                _Temprature_i2c_OK = (byte)(v & 0x1);
                v >>= 1;
                _Cpu_C_DSP400_E_SPI_OK = (byte)(v & 0x1);
                v >>= 1;
                _SDI_1_Equalizer_i2c_OK = (byte)(v & 0x1);
                v >>= 1;
                _SDI_2_Equalizer_i2c_OK = (byte)(v & 0x1);
                v >>= 1;
                _SDI_3_Equalizer_i2c_OK = (byte)(v & 0x1);
                v >>= 1;
                _SDI_4_Equalizer_i2c_OK = (byte)(v & 0x1);
                v >>= 1;
                _SDI_Cable_Driver_i2c_OK = (byte)(v & 0x1);

                v = rowData[pir++];
                _Cpu_A_DSP400_A_SPI_OK = (byte)(v & 0x1);
                v >>= 1;
                _Cpu_A_DSP400_B_SPI_OK = (byte)(v & 0x1);
                v >>= 2;
                _Cpu_B_DSP400_D_SPI_OK = (byte)(v & 0x1);
                v >>= 1;
                _Cpu_A_EVIP_1_i2c_OK = (byte)(v & 0x1);
                v >>= 1;
                _Cpu_A_EVIP_2_i2c_OK = (byte)(v & 0x1);
                v >>= 1;
                _Cpu_A_BmpDB_SPI_SerFlash = (byte)(v & 0x1);
                v >>= 1;
                _Cpu_A_DB_Exist = (byte)(v & 0x1);

                // Byte 4 holds the two DSP input-signal flags that Get_BIT_Value can return.
                v = rowData[pir++];
                C_to_A_com_ok = (byte)(v & 0x1);
                v >>= 1;
                C_to_B_com_ok = (byte)(v & 0x1);
                v >>= 1;
                C_to_IMX_com_ok = (byte)(v & 0x1);
                v >>= 1;
                C_to_D_com_ok = (byte)(v & 0x1);
                v >>= 1;
                C_to_I7_com_ok = (byte)(v & 0x1);
                v >>= 1;
                DSP_A_Input_Signal_Exist = (byte)(v & 0x1);
                v >>= 1;
                DSP_B_Input_Signal_Exist = (byte)(v & 0x1);
                v >>= 1;
                S5_spare_1 = (byte)(v & 0x1);

                v = rowData[pir++];
                MAIN_EXT_ADC_U133_0v9 = (byte)(v & 0x1);
                v >>= 1;
                MAIN_EXT_ADC_U133_0v95 = (byte)(v & 0x1);
                v >>= 1;
                MAIN_EXT_ADC_U133_1v8_GX = (byte)(v & 0x1);
                v >>= 1;
                MAIN_EXT_ADC_U133_1v8_VCC = (byte)(v & 0x1);
                v >>= 1;
                MAIN_EXT_ADC_U86_5v = (byte)(v & 0x1);
                v >>= 1;
                MAIN_EXT_ADC_U86_3v3_IMX8 = (byte)(v & 0x1);
                v >>= 1;
                S6_spare_1 = (byte)(v & 0x1);
                v >>= 1;
                S6_spare_2 = (byte)(v & 0x1);
                v >>= 1;

                v = rowData[pir++];
                CONN_EXT_ADC_U3_5v_ADC_R = (byte)(v & 0x1);
                v >>= 1;
                CONN_EXT_ADC_U6_3v3 = (byte)(v & 0x1);
                v >>= 1;
                CONN_EXT_ADC_U6_2v5 = (byte)(v & 0x1);
                v >>= 1;
                CONN_EXT_ADC_U10_28v = (byte)(v & 0x1);
                v >>= 1;
                CONN_EXT_ADC_U10_R_SENSE = (byte)(v & 0x1);
                v >>= 1;
                S7_spare_1 = (byte)(v & 0x1);
                v >>= 1;
                S7_spare_2 = (byte)(v & 0x1);
                v >>= 1;
                S7_spare_3 = (byte)(v & 0x1);
                v >>= 1;

                v = rowData[pir++];
                CPUC_ADC_2v5_VCCA_LP_meas = (byte)(v & 0x1);
                v >>= 1;
                CPUC_ADC_1v2_2_meas = (byte)(v & 0x1);
                v >>= 1;
                CPUC_ADC_1v8_meas = (byte)(v & 0x1);
                v >>= 1;
                CPUC_ADC_2v5_meas = (byte)(v & 0x1);
                v >>= 1;
                CPUC_ADC_1v2_1_meas = (byte)(v & 0x1);
                v >>= 1;
                CPUC_ADC_3v3_PS_CNTR_meas = (byte)(v & 0x1);
                v >>= 1;
                CPUB_ADC_1v0 = (byte)(v & 0x1);
                v >>= 1;
                S8_spare_1 = (byte)(v & 0x1);
                v >>= 1;

                // From here each byte splits into two nibbles: mask 0x0f takes bits 0 to 3, then a
                // shift by 4 brings bits 4 to 7 down. For example, 0x21 gives EQ_SDI1_Exist_U13 =
                // 1 and EQ_SDI2_Exist_U23 = 2.
                v = rowData[pir++];
                EQ_SDI1_Exist_U13 = (byte)(v & 0x0f);
                v >>= 4;
                EQ_SDI2_Exist_U23 = (byte)(v & 0x0f);

                v = rowData[pir++];
                EQ_SDI3_Exist_U19 = (byte)(v & 0x0f);
                v >>= 4;
                EQ_SDI4_Exist_U11 = (byte)(v & 0x0f);

                // This is the last byte, index 10, so a full read consumes exactly SIZE_OF_MESSAGE
                // bytes.
                v = rowData[pir++];
                CD_SDI_Exist_U15 = (byte)(v & 0x0f);
                v >>= 4;
                S11_Spare = (byte)(v & 0x0f);

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Maps a BIT_NAME to its field through a chain of comparisons. Only the two DSP
        /// input-signal flags (0 or 1) and the five SDI nibbles (0 to 15) are handled. Any other
        /// name, including a valid member such as _Wd, throws a plain Exception, so callers must
        /// pass one of these seven. The value returned is whatever the last FromBytesArray call
        /// stored.
        /// </summary>
        public byte Get_BIT_Value(BIT_NAME bit_Name)
        {
            if(bit_Name == BIT_NAME.DSP_A_Input_Signal_Exist)
                return DSP_A_Input_Signal_Exist;
            else if(bit_Name == BIT_NAME.DSP_B_Input_Signal_Exist)
                return DSP_B_Input_Signal_Exist;
            else if(bit_Name == BIT_NAME.EQ_SDI1_Exist_U13)
                return EQ_SDI1_Exist_U13;
            else if(bit_Name == BIT_NAME.EQ_SDI2_Exist_U23)
                return EQ_SDI2_Exist_U23;
            else if(bit_Name == BIT_NAME.EQ_SDI3_Exist_U19)
                return EQ_SDI3_Exist_U19;
            else if(bit_Name == BIT_NAME.EQ_SDI4_Exist_U11)
                return EQ_SDI4_Exist_U11;
            else if (bit_Name == BIT_NAME.CD_SDI_Exist_U15)
                return CD_SDI_Exist_U15;
            else
                throw new Exception("Error at 'Get_BIT_Value': Unrecognized BIT Name!");
        }
    }
}
