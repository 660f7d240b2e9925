using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using LambdaPowerSupply;
using Xunit;

public class PowerSupplyTests
{
    // Needs the pty shim preloaded into the test process (LD_PRELOAD) so Mono can open a pty as a serial port.
    static void OnSupplyStandIn(Action<PowerSupply> test)
    {
        string root = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        // LAMBDA_PTY overrides the link path. The default carries the process id, so two runs
        // don't share a link.
        string pty = Environment.GetEnvironmentVariable("LAMBDA_PTY") ?? "/tmp/lambda-psu-" + Process.GetCurrentProcess().Id;
        using (var socat = Process.Start(new ProcessStartInfo("socat", $"pty,link={pty},raw,echo=0 EXEC:\"python3 {root}/stubs/LambdaPSU/lambda_psu.py\"") { UseShellExecute = false }))
        {
            // Waits up to 5 s (50 × 100 ms) for socat's link. If it never appears, OpenCom fails.
            for (int i = 0; i < 50 && !File.Exists(pty); i++) Thread.Sleep(100);
            var psu = new PowerSupply();
            try
            {
                psu.OpenCom(pty, 9600);
                // A reply other than "OK\r" stops the test before its body runs.
                Assert.Equal("OK\r", psu.SetAddress(6));
                test(psu);
            }
            finally
            {
                psu.CloseCom();
                socat.Kill();
                // Without this, a stale link under a fixed LAMBDA_PTY would end the next run's
                // wait at once, before socat is ready.
                File.Delete(pty);
            }
        }
    }

    [Fact]
    public void SetsAndMeasuresTheOutputOfTheSupplyStandIn()
    {
        OnSupplyStandIn(psu =>
        {
            Assert.Equal("LAMBDA,GEN40-38\r", psu.GetModelIdentification());
            psu.SetOutputVoltage(12.5m);
            psu.SetOutputCurrent(2m);
            psu.SetOutStatus(1);
            psu.WaitForOutputVoltage(12.5m);
            Assert.Equal(1.25m, psu.GetActualOutputCurrent());    // 12.5 V over the stand-in's 10 ohm load
            psu.SetOutStatus(0);
            Assert.Equal(0m, psu.GetActualOutputVoltage());
            // harmless mistake: 45 V is past the supply's 40 V, the class refuses it without sending it
            Assert.Equal("voltage must be between 0 to 40!", Assert.Throws<Exception>(() => psu.SetOutputVoltage(45m)).Message);
            Assert.Equal("12.500\r", psu.GetOutputVoltage());
        });
    }

    [Fact]
    public void TakesTheSettingsItsCommentsDocument()
    {
        OnSupplyStandIn(psu =>
        {
            Assert.Equal("OK\r", psu.SetLowPassFilterFrequency(23));
            Assert.Equal("23\r", psu.GetLowPassFilterFrequency());
            // a PC set to a comma-decimal culture still speaks the supply's dot decimals
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE writes 20.5 as "20,5", so this checks that the class sends dot decimals
            // whatever the culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("OK\r", psu.SetOVP_Level(20.5f));
                Assert.Equal("OK\r", psu.SetOutputVoltage(12.5m));
                Assert.Equal("OK\r", psu.SetUVL_Level(2.5f));
                Assert.Equal("OK\r", psu.SetOutputCurrent(0.5m));
                Assert.Equal("OK\r", psu.SetOutStatus(1));
                Assert.Equal(5m, psu.GetActualOutputVoltage());    // held to 0.5 A over the 10 ohm load
                Assert.Equal(0.5m, psu.GetActualOutputCurrent());
            }
            finally
            {
                // Restored even on failure, since later tests on this thread would otherwise run
                // in de-DE.
                CultureInfo.CurrentCulture = culture;
            }
        });
    }
}
