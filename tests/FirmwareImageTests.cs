/*
 * Round-trips a JSON firmware description through RijndaelHelper.Encrypt and FirmwareImage.Parse.
 * It checks the parsed fields and derived strings, and that one blank field leaves the image
 * unusable.
 */
using MsFirmwareUpdater;
using Xunit;

public class FirmwareImageTests
{
	/// <summary>
	/// The IDs are decimal strings, and the expected hex strings below follow from them: 26 is 1A
	/// and 16 is 10 in hexadecimal.
	/// </summary>
	const string Json = "{\"Product\":{\"ID\":\"26\",\"Name\":\"Pump\"},\"HwVersion\":{\"ID\":\"16\",\"Name\":\"Rev B\"},"
		+ "\"Variant\":{\"ID\":\"1\",\"Name\":\"Basic\"},\"FWV1\":\"12\",\"FWV2\":\"03\","
		+ "\"HEX\":[\":020000040800F2\",\":00000001FF\"]}";

	[Fact]
	public void ParsesAnEncryptedBinFile()
	{
		FirmwareImage image = FirmwareImage.Parse(RijndaelHelper.Encrypt(Json));

		Assert.True(image.Loaded);
		Assert.Equal("Pump", image.Product.Name);
		Assert.Equal("Rev B", image.HwVersion.Name);
		Assert.Equal("Basic", image.Variant.Name);
		// The version joins FWV1 and FWV2 around ".FDV.".
		Assert.Equal("12.FDV.03", image.FirmwareVersion);
		Assert.Equal("011A", image.GetConfiguration());
		Assert.Equal("0x10", image.GetHwVersion());
		Assert.Equal(new[] { ":020000040800F2", ":00000001FF" }, image.HEX);
	}

	[Fact]
	public void ABlankFieldLeavesTheImageNotLoaded()
	{
		// Replacing "03" blanks FWV2 to one space, which is enough to make Loaded false and
		// FirmwareVersion null.
		FirmwareImage image = FirmwareImage.Parse(RijndaelHelper.Encrypt(Json.Replace("\"03\"", "\" \"")));

		Assert.False(image.Loaded);
		Assert.Null(image.FirmwareVersion);
	}
}
