// Stand-in for the Helpshift support SDK: showing the FAQ or a conversation only prints a line.
using System;
using System.Collections.Generic;

namespace Helpshift
{
	public class HelpshiftSdk
	{
		static HelpshiftSdk _instance;

		public static HelpshiftSdk getInstance()
		{
			if (_instance == null)
			{
				_instance = new HelpshiftSdk();
			}
			return _instance;
		}

		public void showFAQsWithMeta(Dictionary<string, object> metaData)
		{
			Console.WriteLine("Helpshift: show FAQs");
		}

		public void showConversationWithMeta(Dictionary<string, object> metaData)
		{
			Console.WriteLine("Helpshift: show conversation");
		}
	}
}
