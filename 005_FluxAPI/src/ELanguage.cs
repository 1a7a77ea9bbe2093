namespace Flux.API
{
	/// <summary>
	/// The numbers are explicit so that stored values stay stable. Unk=0 is the default. The
	/// comments mark which languages lack report or program code output.
	/// </summary>
	public enum ELanguage {
		Unk = 0,
		EN = 1,
		DE = 2, // Not supported for report, progam code
		CHS = 3, // Chinese Simplified
		CHT = 4, // Chinese Traditional
		CS = 5, // "Czech"
		DA = 6, // Not supported for report, progam code
		ES = 7, // Not supported for report, progam code
		TE = 8, // Telugu
		FR = 9, // Not supported for report, progam code
		GR = 10, // Not Greek (el) but (gr) !! Not supported for report, progam code
		ID = 11, // Not supported for report, progam code
		IT = 12, // not supported for report
		JP = 13,
		KO = 14,
		HU = 15,
		NL = 16, // not supported for report, progam code
		PL = 17,
		BR = 18,
		RU = 19,
		SK = 20, // slovak, not supported for report, progam code
		FI = 21, // not supported for report, progam code
		SV = 22, // not supported for report, progam code
		TH = 23, // not supported for report, progam code
		TR = 24 // not supported for report, progam code
	};
}
