using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The class provides methods for regions which is compatible with ISO 3166 standard.
/// Since Unity doesn't provide country/region code for iOS, Android and Windows platforms, we
/// are relying on current language as source of region codes.
/// </summary>
public static class Regions
{
	/// <summary>
	/// The dictionary provides mapping between language and appropriate ISO 3166 three-letter region code.
	/// </summary>
	private static readonly Dictionary<SystemLanguage, string> regionCodeISO3 = new Dictionary<SystemLanguage, string>
	{
		{ SystemLanguage.Unknown, "000" },
		{ SystemLanguage.Afrikaans, "ZAF" },
		{ SystemLanguage.Arabic, "SAU" },
		{ SystemLanguage.Basque, "ESP" },
		{ SystemLanguage.Belarusian, "BLR" },
		{ SystemLanguage.Bulgarian, "BGR" },
		{ SystemLanguage.Catalan, "ESP" },
		{ SystemLanguage.Chinese, "CHN" },
		{ SystemLanguage.ChineseSimplified, "CHN" },
		{ SystemLanguage.ChineseTraditional, "CHN" },
		{ SystemLanguage.Czech, "CZE" },
		{ SystemLanguage.Danish, "DNK" },
		{ SystemLanguage.Dutch, "BEL" },
		{ SystemLanguage.English, "USA" },
		{ SystemLanguage.Estonian, "EST" },
		{ SystemLanguage.Faroese, "FRO" },
		{ SystemLanguage.Finnish, "FIN" },
		{ SystemLanguage.French, "FRA" },
		{ SystemLanguage.German, "DEU" },
		{ SystemLanguage.Greek, "GRC" },
		{ SystemLanguage.Hebrew, "ISR" },
		{ SystemLanguage.Hungarian, "HUN" },
		{ SystemLanguage.Icelandic, "ISL" },
		{ SystemLanguage.Indonesian, "IDN" },
		{ SystemLanguage.Italian, "ITA" },
		{ SystemLanguage.Japanese, "JPN" },
		{ SystemLanguage.Korean, "KOR" },
		{ SystemLanguage.Latvian, "LVA" },
		{ SystemLanguage.Lithuanian, "LTU" },
		{ SystemLanguage.Norwegian, "NOR" },
		{ SystemLanguage.Polish, "POL" },
		{ SystemLanguage.Portuguese, "PRT" },
		{ SystemLanguage.Romanian, "ROU" },
		{ SystemLanguage.Russian, "RUS" },
		{ SystemLanguage.SerboCroatian, "SRB" },
		{ SystemLanguage.Slovak, "SVK" },
		{ SystemLanguage.Slovenian, "SVN" },
		{ SystemLanguage.Spanish, "ESP" },
		{ SystemLanguage.Swedish, "SWE" },
		{ SystemLanguage.Thai, "THA" },
		{ SystemLanguage.Turkish, "TUR" },
		{ SystemLanguage.Ukrainian, "UKR" },
		{ SystemLanguage.Vietnamese, "VNM" }
	};

	/// <summary>
	/// Returns ISO 3166 three-letter region code, such as ZAF, SAU, USA, etc by given system language.
	/// </summary>
	/// <returns>The ISO 3166 code.</returns>
	/// <param name="language">System language</param>
	public static string ToRegionCodeISO3(this SystemLanguage language)
	{
		string code;
		// A language missing from the table maps to the Unknown entry instead of throwing, so the
		// result is never null.
		return regionCodeISO3.TryGetValue(language, out code) ? code : regionCodeISO3[SystemLanguage.Unknown];
	}
}
