/*
 * Pairs a string key with a string value; the parameterless constructor leaves both fields null.
 */
using BrideTo.Data;
using BrideTo.Files;
using System.Security.Cryptography;

namespace BrideTo.Core.Skd {
	public class SkdDictEntry {
		public string key;
		public string avalXmlValue;
		public SkdDictEntry() { }
		public SkdDictEntry(string _key, string _avalXmlValue) {
			key = _key;
			avalXmlValue = _avalXmlValue;
		}
	}
}
