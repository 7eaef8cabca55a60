using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Texts by key from the text asset Resources/Localization.txt: lines KEY=text, lines starting
/// with # are comments. An unknown key comes back as itself.
/// </summary>
public class LocalizationController {
	private const string resourceName = "Localization";

	private static LocalizationController instance;

	private Dictionary<string, string> texts = new Dictionary<string, string>();

	public static LocalizationController Instance {
		get {
			if(instance == null) {
				instance = new LocalizationController();
			}
			return instance;
		}
	}

	private LocalizationController() {
		TextAsset asset = Resources.Load<TextAsset>(resourceName);
		using(StringReader reader = new StringReader(asset.text)) {
			string line;
			while((line = reader.ReadLine()) != null) {
				if(line.StartsWith("#")) {
					continue;
				}
				int separator = line.IndexOf('=');
				if(separator <= 0) {
					continue;
				}
				texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1);
			}
		}
	}

	public string GetLocalizedValue(string _key) {
		string value;
		if(_key != null && texts.TryGetValue(_key, out value)) {
			return value;
		}
		return _key;
	}
}
