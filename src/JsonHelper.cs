/*
 * Turns a JSON response into a list of record objects. The value of the root's first property must
 * be an object holding column names, rows of string values and an optional count. Each row becomes
 * one instance of the record type, filled by matching column names to property names without
 * regard to case. The nested record types have only string properties, which this matching
 * requires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace MsFirmwareUpdater
{
	public static class JsonHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<T> ParseRecords<T>(string json) where T : new()
		{
			// Discards the count; callers who need it use the overload with the out parameter.
			int results;
			return ParseRecords<T>(json, out results);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<T> ParseRecords<T>(string json, out int results) where T : new()
		{
			var t = typeof(T);

			var jobject = JObject.Parse(json);
			// Steps down to the value of the root's first property; if that value is not an
			// object, the loop below fails on null.
			jobject = jobject.First.First as JObject;

			string[] records = null;
			List<string[]> items = null;

			results = 0;

			foreach (var prop in jobject)
			{
				if (prop.Key == TextResources.StringTable.FQUbhCOZoZ(592))
				{
					records = prop.Value.ToObject<string[]>();
				}
				else if (prop.Key == TextResources.StringTable.FQUbhCOZoZ(610))
				{
					items = prop.Value.ToObject<List<string[]>>();
				}
				else if (prop.Key == TextResources.StringTable.FQUbhCOZoZ(628))
				{
					results = prop.Value.ToObject<int>();
				}
			}

			// Column names and rows are required, while the count stays 0 when absent.
			if (records == null || items == null) throw new Exception();

			// The list has one element per row, sized from the rows and not from the count.
			var outp = new T[items.Count];
			for (int i = 0; i < records.Length; i++)
			{
				foreach (var prop in t.GetProperties())
				{
					if (string.Equals(records[i], prop.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						for (int j = 0; j < outp.Length; j++)
						{
							// Instances are created only when a column matches a property, so if
							// none match, every element stays null.
							if (outp[j] == null) outp[j] = new T();
							// Row j's value at column position i is set as a string, so each row
							// needs at least as many values as there are columns.
							prop.SetValue(outp[j], items[j][i]);
						}
					}
				}
			}

			return outp.ToList();
		}

		public class Device
		{
			public string ID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		}

		public class Product
		{
			public string ID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

			public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

			public string Display
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return Name + TextResources.StringTable.FQUbhCOZoZ(2636) + ID + TextResources.StringTable.FQUbhCOZoZ(2642);
				}
			}
		}

		public class Variant
		{
			public string ID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

			public string HwVersion_ID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

			public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		}

		public class HwVersion
		{
			public string ID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

			public string Product_ID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		}
	}
}
