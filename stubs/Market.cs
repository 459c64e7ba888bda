// Stand-in for the app store's billing (the market behind the Soomla store), which isn't to be
// had here: it charges nobody and answers every purchase unpaid, so nothing is given. Only a
// test's own call may set Pays; each launch sets it back to false.
using System;

namespace Soomla.Store {
	public static class Market {
		public static bool Pays;

		internal static bool Purchase(string productId) {
			Console.WriteLine("market: " + productId + (Pays ? " paid" : " unpaid, nothing given"));
			return Pays;
		}
	}
}
