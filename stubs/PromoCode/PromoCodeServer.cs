// Stand-in for the promo-code server: fails every code unless a test's own call registered it with its
// answer (RegisterCode).
using System;
using System.Collections.Generic;

public class PromoCodeServer
{
	public static PromoCodeServer instance { get; } = new PromoCodeServer();

	static readonly Dictionary<string, string> codes = new Dictionary<string, string>();

	public Action<string> OnCodeRedeemSuccess;
	public Action<string> OnCodeRedeemFailure;

	internal static void RegisterCode(string _code, string _answer)
	{
		codes[_code] = _answer;
	}

	public void RedeemPromoCode(string _code)
	{
		string answer;
		if (codes.TryGetValue(_code, out answer))
		{
			if (OnCodeRedeemSuccess != null)
				OnCodeRedeemSuccess(answer);
			return;
		}
		if (OnCodeRedeemFailure != null)
			OnCodeRedeemFailure("Invalid code");
	}
}
