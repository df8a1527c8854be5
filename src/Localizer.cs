using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class Localizer {

	// Strings.txt beside the build: one key=value line a text.
	private static Dictionary<string, string> strings = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Strings.txt"))
		.Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);

	// A key with no text reads as itself.
	public static string GetString(string key) {

		return strings.GetValueOrDefault(key, key);
	}
}
