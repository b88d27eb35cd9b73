/*
 * Pins down ResponseException.Check: which device replies pass, and which status code and message
 * a failing reply carries.
 */
using MsFirmwareUpdater.Ports;
using Xunit;

public class ResponseExceptionTests
{
	[Fact]
	public void AcceptsOkAndTestReplies()
	{
		ResponseException.Check("OK");
		// This reply ends in E1 yet must not throw, so a trailing code alone does not decide
		// failure.
		ResponseException.Check("SELF TEST E1");
	}

	[Fact]
	public void AnErrorCodeAtTheEndThrowsWithThatCode()
	{
		ResponseException ex = Assert.Throws<ResponseException>(() => ResponseException.Check("xxE3"));

		Assert.Equal(StatusCode.E3, ex.StatusCode);
		Assert.Equal("MD410 FLI - Operating system error", ex.Message);
	}

	[Fact]
	public void AReplyMatchingNoCodeThrowsUnknown()
	{
		ResponseException ex = Assert.Throws<ResponseException>(() => ResponseException.Check("garbage"));

		Assert.Equal(StatusCode.Unknown, ex.StatusCode);
		Assert.Equal("Unknown memory error", ex.Message);
		// Error-like replies that match no code also map to Unknown.
		Assert.Equal(StatusCode.Unknown, Assert.Throws<ResponseException>(() => ResponseException.Check("ERR 12")).StatusCode);
		Assert.Equal(StatusCode.Unknown, Assert.Throws<ResponseException>(() => ResponseException.Check("ERR 00")).StatusCode);
	}
}
