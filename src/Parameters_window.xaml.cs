/*
 * Dialog that collects a product id, hardware version id and variant id as text and accepts them
 * only when each parses as an unsigned 16-bit number. The OK handler checks the three fields in
 * order and reports the first failure in a message box, leaving the dialog open for correction. On
 * success it sets DialogResult to true, and callers then read the raw text through the three
 * properties.
 */
using System;
using System.Windows;

namespace MsFirmwareUpdater
{
    /// <summary>
    /// Interaction logic for ParametersWindow.xaml
    /// </summary>
    public partial class ParametersWindow : Window
    {
        public ParametersWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These return the text exactly as typed, not the parsed numbers, so callers must parse
        /// again.
        /// </summary>
        public string ProductID => productID_TextBox.Text;
        public string HwVersionID => hwVersionID_TextBox.Text;
        public string VariantID => variantID_TextBox.Text;

        void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(String.IsNullOrWhiteSpace(productID_TextBox.Text))
                {
                    throw new Exception("Wrong product id");
                }
                // UInt16.TryParse accepts only 0 to 65535, so "70000" or "-1" fails and reports
                // the product id as wrong; the parsed value in d is discarded.
                if (!UInt16.TryParse(productID_TextBox.Text, out UInt16 d))
                {
                    throw new Exception("Wrong product id");
                }

                if (String.IsNullOrWhiteSpace(hwVersionID_TextBox.Text))
                {
                    throw new Exception("Wrong hw version id");
                }
                if (!UInt16.TryParse(hwVersionID_TextBox.Text, out d))
                {
                    throw new Exception("Wrong hw version id");
                }

                if (String.IsNullOrWhiteSpace(variantID_TextBox.Text))
                {
                    throw new Exception("Wrong variant id");
                }
                if (!UInt16.TryParse(variantID_TextBox.Text, out d))
                {
                    throw new Exception("Wrong variant id");
                }

                // Reached only after all three checks pass; setting DialogResult gives a
                // ShowDialog caller a true result.
                DialogResult = true;
                Close();
            }
            catch(Exception f)
            {
                // Any failed check lands here, and the window stays open with its fields
                // unchanged.
                MessageBox.Show(f.Message, "Wrong values", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
