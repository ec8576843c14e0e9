// Stand-in for NLBSocialChain's native share sheet: logs each caption it is asked to share.
using UnityEngine;

namespace NLBSocialChain
{
	public class NativeShare
	{
		public static NativeShare instance { get; } = new NativeShare();

		public void ShareScreenshotWithText(string _text, Texture2D _screenshot)
		{
			Debug.Log("Share " + _text);
		}
	}
}
