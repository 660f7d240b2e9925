using System;
using PSU_BIT;
using Xunit;

public class PsuBitResponseTests
{
    [Fact]
    public void ParsesTheBitFieldsOfAPayload()
    {
        var bit = new PSU_BIT_Response();
        // byte 0 bit 3: PM CPLD loaded; byte 1: CONN->PM reset line PASS (01), CONN->MBST FAIL (10);
        // byte 3 bit 6: CONN to PM comm ok; byte 6 bits 4-5: BST over voltage protection 1
        bit.FromBytesArray(new byte[] { 0x08, 0x09, 0x00, 0x40, 0x00, 0x00, 0x10 });
        Assert.Equal(1, bit.__PM___CPLD_Loaded);
        Assert.Equal(0, bit._CONN_SPI_Serial_Flash);
        Assert.Equal(PSU_BIT_Response.Reset_Line_Status.PASS, (PSU_BIT_Response.Reset_Line_Status)bit._CONN_to__PM__reset_line);
        Assert.Equal(PSU_BIT_Response.Reset_Line_Status.FAIL, (PSU_BIT_Response.Reset_Line_Status)bit._CONN_to_MBST_reset_line);
        Assert.Equal(1, bit.CONN_to_PM_comm_ok);
        Assert.Equal(1, bit.BST_Over_Voltage_Protection_Status);

        // harmless mistake: a payload one byte short of SIZE_OF_MESSAGE
        Assert.Throws<IndexOutOfRangeException>(() => bit.FromBytesArray(new byte[PSU_BIT_Response.SIZE_OF_MESSAGE - 1]));
    }
}
