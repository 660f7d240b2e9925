/*
 * Enumerations naming each board's analog and discrete input and output pins. Where explicit
 * values are given, the declaration order and the numeric order differ. Converting by name is
 * therefore needed, not by position.
 */
using QBridge_I2C_USB;

namespace PSU_Monitor
{
    //Board specificatuion
    public enum Board_Name { Booster_Master, Booster_Slave, Power_Management, Connector };
    public enum Booster_Master_Analog_In_Pins { CURR_ADC_VAL, EXT_ADC_IN1_VAL, Wipper, CPU_Temp };
    public enum Booster_Master_Analog_Out_Pins { WIPER };
    public enum Booster_Master_Discrete_In_Pins { ESTOP_F, MOVE_EN_F, CPU_GPI2, CPU_GPI1 };
    public enum Booster_Master_Discrete_Out_Pins { DISCHARGE_EN, RUN_F1, RUN_F2, RUN_F3, RUN_F4, CPU_GPO2, CPU_GPO1, RUN_ALL };


    /// <summary>
    /// Same member names as the master board's enums, but these are separate types, so one does not
    /// convert implicitly to the other.
    /// </summary>
    public enum Booster_Slave_Analog_In_Pins { CURR_ADC_VAL, EXT_ADC_IN1_VAL, Wipper, CPU_Temp };
    public enum Booster_Slave_Analog_Out_Pins { WIPER };
    public enum Booster_Slave_Discrete_In_Pins { ESTOP_F, MOVE_EN_F, CPU_GPI2, CPU_GPI1 };
    public enum Booster_Slave_Discrete_Out_Pins { DISCHARGE_EN, RUN_F1, RUN_F2, RUN_F3, RUN_F4, CPU_GPO2, CPU_GPO1, RUN_ALL };

    public enum Connector_Analog_In_Pins { Current_Measure_EBU, Current_Measure_WG_Main, Current_Measure_EL, Voltage_Measure_EBU, Voltage_Measure_EL, Voltage_Measure_WG_Main, Current_Measure_Total_Booster, Temp_Measure_2_Housing, PCB_Temp_Measure, CPU_Temp_Measure };

    public enum Connector_Discrete_IN_Pins
    {
        Discrete_In_Internal_From_PM_1, Discrete_In_Internal_From_PM_2, Discrete_In_Internal_From_PM_3, Discrete_In_Internal_From_PM_4, Discrete_In_Internal_From_Booster_1, Discrete_In,
        DRV_EN_Discrete, ESTOP_Discrete, WG_EN_Discrete, BR_TR_Discrete, BR_EL_Discrete, EL_OUT_1_Programmable_discrete, TR_OUT_1_Programmable_discrete}

    public enum Connector_Discrete_Out_Pins { 
        
        Discrete_Out_1, Discrete_Out_2, Discrete_Out_3, Discrete_Out_4, 
        Discrete_Out_Internal_To_PM_1, Discrete_Out_Internal_To_PM_2,Discrete_Out_Internal_To_PM_3,Discrete_Out_Internal_To_PM_4, 
        Discrete_Out_Internal_To_Booster_1, 
        /// <summary>
        /// After EL_POWER_ON = 11 the values jump to 17 and 18, then System_G_On__Off restarts at
        /// 12. The members still cover 0 through 18 once each.
        /// </summary>
        EBU_ON, WG_Main_ON,EL_POWER_ON, EL_DIGITAL_ON = 17, TR_DIGITAL_ON, System_G_On__Off = 12, System_H_On__Off, System_MM_ML_On__Off, EL_IN_1_Programmable_discrete, TR_IN_1_Programmable_discrete
      }

    /// <summary>
    /// The values run 0, 1 and 3 through 13; nothing takes 2.
    /// </summary>
    public enum Power_Management_Analog_In_Pins { Total_Current = 12, Total_Voltage, SG_Current = 3, SC_Current, WB_Current, M_Current, WGA_Current, BRK_Current, SG_Voltage = 10, SC_Voltage, BOX_Temp = 9, PCB_Temp = 0, CPU_Temp };
    /// <summary>
    /// RPI is 7, leaving 6 unused.
    /// </summary>
    public enum Power_Management_Discrete_In_Pins { DISC_IN1, DISC_IN2, DISC_IN3, DISC_IN4, SC_COOL_IND1, SC_COOL_IND2, RPI = 7 };
    /// <summary>
    /// DISC_OUT1 to DISC_OUT4 are 0 to 3 though declared last. The others run 4 to 10 and then 12,
    /// and POWER_OFF stands alone at 0x37.
    /// </summary>
    public enum Power_Management_Discrete_Out_Pins {EBU_AUX_ON=4, SG__ON , SC__ON, WB__ON, M___ON, WGA_ON, BRK_ON, EBU_AUX_2_ON = 12, DISC_OUT1=0, DISC_OUT2, DISC_OUT3, DISC_OUT4, POWER_OFF=0x37};

}
