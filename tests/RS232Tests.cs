/*
 * Runs RS232 against a socat pseudo-terminal pair. A SerialPort writes to one end while the test
 * reads the other. Each test gets its own temporary folder for both links, and Dispose removes
 * them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using MsFirmwareUpdater.Ports;
using Xunit;

public class RS232Tests : IDisposable
{
	readonly string folder = Directory.CreateTempSubdirectory().FullName;
	readonly Process socat;
	readonly FileStream device;

	public RS232Tests()
	{
		string program = Path.Combine(folder, "program"), other = Path.Combine(folder, "device");
		socat = Process.Start("socat", $"pty,raw,echo=0,link={program} pty,raw,echo=0,link={other}");
		// socat creates the links asynchronously, so this polls up to 100 times at 50 ms, about 5
		// seconds.
		for (int i = 0; i < 100 && !(File.Exists(program) && File.Exists(other)); i++) Thread.Sleep(50);
		device = new FileStream(other, FileMode.Open, FileAccess.Read);
	}

	public void Dispose()
	{
		// Closing the reader and awaiting socat's exit before deleting the folder removes the
		// links first.
		device.Dispose();
		socat.Kill();
		socat.WaitForExit();
		Directory.Delete(folder, true);
	}

	byte[] Read(int count)
	{
		byte[] buffer = new byte[count];
		// The 5 second wait turns a missing write into a failed assertion instead of a hang.
		Task<int> read = device.ReadAtLeastAsync(buffer, count).AsTask();
		Assert.True(read.Wait(5000), "the device got too few bytes");
		return buffer;
	}

	[Fact]
	public void WritesTheBootloaderCommands()
	{
		// No Connect is called, yet Connected is asserted true after the writes.
		RS232 rs232 = new RS232 { Port = new SerialPort(Path.Combine(folder, "program")), BaudRate = BaudRate._9600 };

		rs232.ResetToBootloader(1);
		Assert.Equal(new byte[] { 0x02, 0xFE, 0x00, 0xFE, 0x03 }, Read(5));
		rs232.ResetToBootloader(0);
		Assert.Equal(new byte[] { 0x02, 0x01, 0x63, 0x64, 0x03 }, Read(5));
		rs232.ExitBootloader();
		// Twelve bytes: eleven characters plus a carriage return.
		Assert.Equal(":00000001FF\r"u8.ToArray(), Read(12));
		Assert.True(rs232.Connected);

		rs232.Disconnect();
		Assert.False(rs232.Connected);
	}
}
