using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class Localizer {

	private static Dictionary<string, string> strings;

	// Strings.txt beside the build holds one key=value line per text; a key with no line reads as
	// itself.
	public static string GetString(string key) {

		if (strings == null)
			strings = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Strings.txt"))
				.Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2)
				.ToDictionary(pair => pair[0], pair => pair[1]);

		string text;
		return strings.TryGetValue(key, out text) ? text : key;
	}
}
