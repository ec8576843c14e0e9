// Stand-in for NLBSocialChain's native share sheet: keeps (and logs) each caption and picture it is asked to share.
using System.Collections.Generic;
using UnityEngine;

namespace NLBSocialChain
{
	public class NativeShare
	{
		public static NativeShare instance { get; } = new NativeShare();

		internal static readonly List<KeyValuePair<string, Texture2D>> shared = new List<KeyValuePair<string, Texture2D>>();

		public void ShareScreenshotWithText(string _text, Texture2D _screenshot)
		{
			shared.Add(new KeyValuePair<string, Texture2D>(_text, _screenshot));
			Debug.Log("Share " + _text);
		}
	}
}
