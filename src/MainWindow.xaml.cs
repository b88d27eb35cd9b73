using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MsFirmwareUpdater.Ports;

namespace MsFirmwareUpdater
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        readonly RS232 rs232 = new RS232 { BaudRate = BaudRate._115200 };
        FirmwareImage image;

        public MainWindow()
        {
            InitializeComponent();
            baudRate_ComboBox.ItemsSource = Extensions.GetNamesValues(typeof(BaudRate));
            bootloader_ComboBox.ItemsSource = Extensions.GetNamesValues(typeof(ComPortBaud));
            bootloader_ComboBox.SelectedIndex = 0;
            DataContext = rs232;
        }

        void ConnectBtn_Click(object sender, RoutedEventArgs e)
        {
            if (!rs232.Connected)
            {
                rs232.Connect();
                return;
            }
            // Disconnect disposes the port, so the list is read again and the same entry chosen,
            // which gives RS232 a fresh port for the next Connect.
            int index = port_ComboBox.SelectedIndex;
            rs232.Disconnect();
            port_ComboBox.GetBindingExpression(ItemsControl.ItemsSourceProperty).UpdateTarget();
            port_ComboBox.SelectedIndex = index;
        }

        async void OpenBtn_Click(object sender, RoutedEventArgs e)
        {
            ShowImage(await FirmwareImage.Load());
        }

        async void DownloadBtn_Click(object sender, RoutedEventArgs e)
        {
            UpdateWindow updateWindow = new UpdateWindow { Owner = this };
            updateWindow.ShowDialog();
            if (updateWindow.MSFData != null)
            {
                ShowImage(await FirmwareImage.Load(updateWindow.MSFData));
            }
        }

        /// <summary>
        /// A null image, from a cancelled or failed load, keeps the one already shown.
        /// </summary>
        void ShowImage(FirmwareImage loaded)
        {
            if (loaded == null)
                return;
            image = loaded;
            image_Grid.DataContext = image;
            configuration_TextBlock.Text = image.Loaded ? image.GetConfiguration() : null;
            hwVersion_TextBlock.Text = image.Loaded ? image.GetHwVersion() : null;
            uploadBtn.IsEnabled = image.Loaded;
        }

        async void UploadBtn_Click(object sender, RoutedEventArgs e)
        {
            // Off the UI thread, so the progress bar moves while the lines are written.
            await Task.Run(() => rs232.UploadFirmware(image));
        }

        void ResetBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                rs232.ResetToBootloader((int)(ComPortBaud)bootloader_ComboBox.SelectedValue);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        void ExitBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                rs232.ExitBootloader();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
