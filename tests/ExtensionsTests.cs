/*
 * Checks that Extensions.GetNamesValues turns an enum type into display-name and value pairs, the
 * form the window's combo boxes bind to, and rejects a type that is not an enum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using MsFirmwareUpdater;
using MsFirmwareUpdater.Ports;
using Xunit;

public class ExtensionsTests
{
	[Fact]
	public void ListsDisplayNamesWithTheirValues()
	{
		// Assert.Equal compares the sequences item by item, so these lists fix both the order and
		// each name.
		Assert.Equal(new[]
		{
			new KeyValuePair<string, Enum>("115200", BaudRate._115200),
			new KeyValuePair<string, Enum>("9600", BaudRate._9600),
			new KeyValuePair<string, Enum>("19200", BaudRate._19200),
		}, Extensions.GetNamesValues(typeof(BaudRate)));
		Assert.Equal(new[]
		{
			new KeyValuePair<string, Enum>("RS-232", ComPortBaud.RS232),
			new KeyValuePair<string, Enum>("CAN", ComPortBaud.CAN),
		}, Extensions.GetNamesValues(typeof(ComPortBaud)));
		// Each key must equal its field's DisplayAttribute name, so the names come from that
		// attribute.
		foreach (KeyValuePair<string, Enum> item in Extensions.GetNamesValues(typeof(BaudRate)))
			Assert.Equal(item.Key, typeof(BaudRate).GetField(item.Value.ToString()).GetCustomAttribute<DisplayAttribute>().GetName());
	}

	[Fact]
	public void ATypeThatIsNotAnEnumThrows()
	{
		// string is not an enum, so the call must throw InvalidOperationException.
		Assert.Throws<InvalidOperationException>(() => Extensions.GetNamesValues(typeof(string)));
	}
}
