/*
 * Wraps one serial port for a firmware-upload view. The UI lists ports from Ports and assigns one
 * to Port. Connect then opens it with the chosen BaudRate, no parity, one stop bit, no handshake,
 * 1100 ms timeouts and carriage-return line endings. UploadFirmware sends an image line by line
 * and waits for a checked reply to each, driving Progress, ProgressMax and Uploading through
 * change notifications. ResetToBootloader and ExitBootloader open the port themselves if needed
 * and write a fixed command. Disconnect disposes and clears the port, so Port must be set again
 * before the next Connect.
 */
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO.Ports;
using System.Windows;

namespace MsFirmwareUpdater.Ports
{
    public class RS232 : ModelBase
    {
        private SerialPort port;

        /// <summary>
        /// Each read enumerates the system's port names and builds a fresh collection. Each name is
        /// paired with a new, unopened SerialPort preset to the BaudRate._115200 value, so two
        /// reads return different port objects.
        /// </summary>
        public ObservableCollection<Tuple<string, object>> Ports
        {
            get
            {
                ObservableCollection<Tuple<string, object>> ports = new ObservableCollection<Tuple<string, object>>();
                foreach(var name in SerialPort.GetPortNames())
                {
                    ports.Add(new Tuple<string, object>(name, new SerialPort(name, (int)BaudRate._115200)));
                }

                return ports;
            }
        }

        /// <summary>
        /// Accepts the object half of a Ports entry. The setter casts, so a non-SerialPort value
        /// throws InvalidCastException and null clears the port. It raises no change notification.
        /// </summary>
        public object Port
        {
            get
            {
                return port;
            }
            set
            {
                port = (SerialPort)value;
            }
        }

        public SerialPort SPort => port;

        public String PortName
        {
            get
            {
                return port?.PortName;
            }
        }

        private BaudRate baudRate;
        public BaudRate BaudRate 
        {
            get
            {
                return baudRate;
            }
            set
            {
                baudRate = value;
                OnPropertyChanged("BaudRate");
            }
        }

        /// <summary>
        /// False when no port is set. Its notifications come from Connect, Disconnect and the
        /// finalizer, never from the port itself.
        /// </summary>
        public bool Connected
        {
            get
            {
                return port != null ? port.IsOpen : false;
            }
        }

        private double progress;
        public double Progress
        {
            get
            {
                return progress;
            }
            private set
            {
                progress = value;
                OnPropertyChanged("Progress");
            }
        }

        private double progressMax;
        public double ProgressMax
        {
            get
            {
                return progressMax;
            }
            set
            {
                progressMax = value;
                OnPropertyChanged("ProgressMax");
            }
        }

        private bool uploading;
        public bool Uploading
        {
            get
            {
                return uploading;
            }
            private set
            {
                uploading = value;
                OnPropertyChanged("Uploading");
            }
        }

        public RS232() : base()
        {
            progress = 0;
            // Starting ProgressMax at double.MaxValue keeps the Progress to ProgressMax ratio at
            // zero until an upload sets the real line count.
            progressMax = double.MaxValue;
            uploading = false;
        }

        ~RS232()
        {
            port?.Close();
            port = null;

            OnPropertyChanged("Connected");
        }

        public void Connect()
        {
            try
            {
                // A null port makes this line throw. The catch turns that, and any open failure
                // such as a port already in use, into a message box, and Connected stays false.
                if(!port.IsOpen)
                {
                    port.BaudRate = (int)baudRate;
                    port.Parity = Parity.None;
                    port.StopBits = StopBits.One;
                    port.Handshake = Handshake.None;
                    port.WriteTimeout = 1100;
                    port.ReadTimeout = 1100;
                    port.NewLine = "\r";
                    port.Open();
                    OnPropertyChanged("Connected");
                    // Buffers are cleared only after Open, so bytes queued before this connection
                    // are not taken as replies.
                    port.DiscardInBuffer();
                    port.DiscardOutBuffer();
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void Disconnect()
        {
            try
            {
                // Each step has its own empty catch, so a failed Close still lets Dispose run and
                // port be cleared. Connected is raised either way, even when port was already
                // null.
                if (port.IsOpen)
                    port.Close();
            }
            catch { }

            try
            {
                port.Dispose();
                port = null;
            }
            catch { }

            OnPropertyChanged("Connected");
        }

        public bool UploadFirmware(FirmwareImage msf)
        {
            // Needs an open port. On a closed or null port the first call throws and is reported
            // like a rejected line.
            try
            {
                Progress = 0;
                // Example: a 120-line image sets ProgressMax to 120, and each accepted reply adds
                // 1 until Progress reaches 120.
                ProgressMax = msf.HEX.Count;
                Uploading = true;
                foreach (var data in msf.HEX)
                {
                    // Input is cleared before each write so that only this line's reply is read.
                    // ReadLine waits up to 1100 ms, and a timeout throws into the catch.
                    port.DiscardInBuffer();
                    port.WriteLine(data);
                    var response = port.ReadLine();

                    Debug.WriteLine(response);
                    // A reply that fails the check throws. The catch below then sets Uploading
                    // back to false, reports it and returns false, leaving Progress at the count of
                    // lines already accepted.
                    ResponseException.Check(response);
                    Progress++;
                }
                Uploading = false;

                return true;
            }
            catch(Exception e)
            {
                Uploading = false;
                MessageBox.Show(string.Format("There was an error uploading the data: \n{0}", e.Message), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }

        public void ResetToBootloader(Int32 version)
        {
            // Repeats Connect's settings but without its try/catch or Connected notification. An
            // open failure therefore reaches the caller, and bound Connected state is not
            // refreshed.
            if (!port.IsOpen)
            {
                port.BaudRate = (int)baudRate;
                port.Parity = Parity.None;
                port.StopBits = StopBits.One;
                port.Handshake = Handshake.None;
                port.WriteTimeout = 1100;
                port.ReadTimeout = 1100;
                port.NewLine = "\r";
                port.Open();
                port.DiscardInBuffer();
                port.DiscardOutBuffer();
            }

            // Any version other than 1 selects the second five-byte frame. The bytes are written
            // raw, without NewLine.
            byte[] data = version == 1 ? new byte[] { 0x02, 0xFE, 0x00, 0xFE, 0x03 } : new byte[] { 0x02, 0x01, 0x63, 0x64, 0x03 };
            port.Write(data, 0, data.Length);
        }

        public void ExitBootloader()
        {
            if (!port.IsOpen)
            {
                port.BaudRate = (int)baudRate;
                port.Parity = Parity.None;
                port.StopBits = StopBits.One;
                port.Handshake = Handshake.None;
                port.WriteTimeout = 1100;
                port.ReadTimeout = 1100;
                port.NewLine = "\r";
                port.Open();
                port.DiscardInBuffer();
                port.DiscardOutBuffer();
            }
            // WriteLine appends the carriage return from NewLine. No reply is awaited.
            port.WriteLine(":00000001FF");
        }
    }
}
