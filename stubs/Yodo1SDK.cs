// Stand-in for the Yodo1 SMS billing SDK (not rebuilt): it answers unpaid. IsPaid is false, and Pay answers the
// callback set by SetPayCallback with a failed result, which PayCallbackParams parses.
using UnityEngine;

namespace Yodo1SDK
{
	public class Yodo1Callback
	{
		public delegate void Callback(string result);
	}

	public static class Yodo14GameSmsPay
	{
		static Yodo1Callback.Callback s_callback;

		public static bool IsPaid(string productId)
		{
			return false;
		}

		public static void SetPayCallback(MonoBehaviour listener, Yodo1Callback.Callback callback)
		{
			s_callback = callback;
		}

		public static void Pay(string productId)
		{
			Debug.Log("Yodo1 Pay " + productId + ": not paid");
			s_callback("result=FAILED;productId=" + productId);
		}

		// The answer is "result=NAME;..." with NAME one of Result
		public class PayCallbackParams
		{
			public enum Result { SUCCEED, FAILED, CANCELLED }

			public Result result = Result.FAILED;

			public PayCallbackParams(string s)
			{
				foreach (string pair in s.Split(';'))
				{
					string[] keyValue = pair.Split('=');
					if (keyValue.Length == 2 && keyValue[0] == "result")
						System.Enum.TryParse(keyValue[1], out result);
				}
			}
		}
	}
}
