/*
 * Describes one firmware image: three ID/Name parts (product, hardware version, variant), two
 * version strings and a list of HEX lines, all raising change notifications through ModelBase.
 * Load either parses web data it is given or asks the user for a file. For a .bin file, the text
 * goes through RijndaelHelper.Decrypt and is then deserialized from JSON. For a .txt file, each
 * line becomes a HEX line and a ParametersWindow dialog supplies the IDs. Loaded tells whether the
 * fields are filled in, and GetConfiguration and GetHwVersion format the IDs as hex.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json;
namespace MsFirmwareUpdater
{
	public class FirmwareImage : ModelBase
	{
		public bool Loaded
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// True only when all six ID/Name strings and both version strings are non-blank
				// and HEX holds at least one line; a freshly built instance gives false because
				// its Info strings start null.
				return !string.IsNullOrWhiteSpace(this.Product.ID)
					&& !string.IsNullOrWhiteSpace(this.Product.Name)
					&& !string.IsNullOrWhiteSpace(this.HwVersion.ID)
					&& !string.IsNullOrWhiteSpace(this.HwVersion.Name)
					&& !string.IsNullOrWhiteSpace(this.Variant.ID)
					&& !string.IsNullOrWhiteSpace(this.Variant.Name)
					&& !string.IsNullOrWhiteSpace(this.FWV1)
					&& !string.IsNullOrWhiteSpace(this.FWV2)
					&& this.HEX.Count > 0;
			}
		}

		public FirmwareImage.Info Product
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.product;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.OnPropertyChanged<FirmwareImage.Info>(ref this.product, value, "Product");
			}
		}

		public FirmwareImage.Info HwVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.hwVersion;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.OnPropertyChanged<FirmwareImage.Info>(ref this.hwVersion, value, "HwVersion");
			}
		}

		public FirmwareImage.Info Variant
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.variant;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.OnPropertyChanged<FirmwareImage.Info>(ref this.variant, value, "Variant");
			}
		}

		public string FWV1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.fwv1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.OnPropertyChanged<string>(ref this.fwv1, value, "FWV1");
			}
		}

		public string FWV2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.fwv2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.OnPropertyChanged<string>(ref this.fwv2, value, "FWV2");
			}
		}

		public string FirmwareVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Reads the fields directly, so "01" and "03" give "01.FDV.03"; if either part is
				// blank the result is null rather than a partial string.
				return (!string.IsNullOrWhiteSpace(this.fwv1) && !string.IsNullOrWhiteSpace(this.fwv2)) ? (this.fwv1 + ".FDV." + this.fwv2) : null;
			}
		}

		public List<string> HEX { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FirmwareImage()
		{
			// Creating empty Info objects here lets Loaded and the text-file branch of Load set or
			// read Product, HwVersion and Variant without null checks.
			this.Product = new FirmwareImage.Info();
			this.HwVersion = new FirmwareImage.Info();
			this.Variant = new FirmwareImage.Info();
			this.HEX = new List<string>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetConfiguration()
		{
			// Each ID is parsed as a decimal ushort and written with at least two hex digits,
			// variant first: Variant "10" and Product "3" give "0A03". A blank, non-numeric or
			// above-65535 ID throws, and Loaded does not check for numbers.
			return ushort.Parse(this.Variant.ID).ToString("X2") + ushort.Parse(this.Product.ID).ToString("X2");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetHwVersion()
		{
			// X2 is a minimum width, not a limit: "255" gives "0xFF" and "300" gives "0x12C".
			return "0x" + ushort.Parse(this.HwVersion.ID).ToString("X2");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FirmwareImage Parse(string data)
		{
			return JsonConvert.DeserializeObject<FirmwareImage>(RijndaelHelper.Decrypt(data));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static async Task<FirmwareImage> Load(string webData = null)
		{
			try
			{
				// Supplied web data skips the file dialog entirely; a parse failure still lands in
				// the catch below and yields null.
				if (webData != null)
				{
					return FirmwareImage.Parse(webData);
				}
				FirmwareImage image = new FirmwareImage();
				Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog
				{
					DefaultExt = ".bin",
					Filter = "Binary files (.bin)|*.bin|Text files (.txt)|*.txt",
					Multiselect = false,
					CheckFileExists = true,
					CheckPathExists = true
				};
				// ShowDialog returns a nullable bool; cancelling the dialog returns null before
				// any file is opened.
				if (!openFileDialog.ShowDialog().Value)
				{
					return null;
				}
				using (StreamReader reader = new StreamReader(openFileDialog.FileName))
				{
					// FilterIndex counts from 1 in the order of Filter, so either the chosen
					// filter or the file extension selects the encrypted JSON branch, and that
					// branch is tested first.
					if (openFileDialog.FilterIndex == 1 || Path.GetExtension(openFileDialog.FileName) == ".bin")
					{
						string content = await reader.ReadToEndAsync();
						image = FirmwareImage.Parse(content);
					}
					else if (openFileDialog.FilterIndex == 2 || Path.GetExtension(openFileDialog.FileName) == ".txt")
					{
						List<string> lines = new List<string>();
						string line;
						while ((line = await reader.ReadLineAsync()) != null)
						{
							lines.Add(line);
						}
						ParametersWindow parametersWindow = new ParametersWindow();
						// If this dialog is cancelled, the empty image from above is still
						// returned, so the caller gets a non-null image whose Loaded is false.
						if (parametersWindow.ShowDialog().GetValueOrDefault())
						{
							// The entered value serves as both ID and Name; the versions are fixed
							// at "00", so FirmwareVersion reads "00.FDV.00".
							image.Product.ID = image.Product.Name = parametersWindow.ProductID;
							image.HwVersion.ID = image.HwVersion.Name = parametersWindow.HwVersionID;
							image.Variant.ID = image.Variant.Name = parametersWindow.VariantID;
							image.FWV1 = "00";
							image.FWV2 = "00";
							image.HEX = lines;
						}
					}
				}
				return image;
			}
			catch (Exception ex)
			{
				// Covers file reading, decryption, JSON parsing and both dialogs; after the
				// message box, control falls through to return null.
				System.Windows.MessageBox.Show(ex.Message, "Unknown error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
			}
			return null;
		}

		private FirmwareImage.Info product;

		private FirmwareImage.Info hwVersion;

		private FirmwareImage.Info variant;

		private string fwv1;

		private string fwv2;

		/// <summary>
		/// One ID and display name pair, each raising its own change notification.
		/// </summary>
		public class Info : ModelBase
		{
			public string ID
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return this.id;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					base.OnPropertyChanged<string>(ref this.id, value, "ID");
				}
			}

			public string Name
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return this.name;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					base.OnPropertyChanged<string>(ref this.name, value, "Name");
				}
			}

			private string id;

			private string name;
		}
	}
}
