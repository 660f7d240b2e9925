/*
 * A plain holder for one pin's number, description, units, state and raw 16-bit value.
 */
using System;

namespace PSU_Monitor
{
    public class Pin_Details
    {
        public int Pin_Number;
        public string Pin_Description = "";
        public string Pin_Units = "";
        public bool Pin_State = false;
        public UInt16 Pin_Value = 0;
    }
}
