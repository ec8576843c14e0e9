// Stand-in for the promo-code server: accepts the codes of the file named by the setting GAME_PROMO_CODES
// (one "CODE<TAB>answer" a line) and fails every other code.
using System;
using System.IO;

public class PromoCodeServer
{
	public static PromoCodeServer instance { get; } = new PromoCodeServer();

	public Action<string> OnCodeRedeemSuccess;
	public Action<string> OnCodeRedeemFailure;

	public void RedeemPromoCode(string _code)
	{
		string file = Environment.GetEnvironmentVariable("GAME_PROMO_CODES");
		if (!string.IsNullOrEmpty(file) && File.Exists(file))
			foreach (string line in File.ReadAllLines(file))
			{
				string[] parts = line.Split('\t');
				if (parts.Length > 1 && parts[0] == _code)
				{
					if (OnCodeRedeemSuccess != null)
						OnCodeRedeemSuccess(parts[1]);
					return;
				}
			}
		if (OnCodeRedeemFailure != null)
			OnCodeRedeemFailure("Invalid code");
	}
}
