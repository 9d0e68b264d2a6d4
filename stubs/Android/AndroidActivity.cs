// Stand-in for the game's Android player activity: billing, the daily-bonus server, ads, notices and notifications.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public class AndroidActivity {

		// Every call made through the bridge, as "name(args)".
		public static List<string> calls = new List<string>();

		private static bool nextPurchasePaid;
		private static DateTime fixedClock;
		private static int claims;
		private static DateTime lastClaim;

		// The device and server clock; the wall clock unless a test sets it (default(DateTime) goes back to it).
		public static DateTime clock {
			get { return fixedClock == default(DateTime) ? DateTime.Now : fixedClock; }
			set { fixedClock = value; }
		}

		// Only a test calls this: the next purchase is paid for.
		public static void markNextPurchasePaid () {
			nextPurchasePaid = true;
		}

		// Billing: ids 0..5 are money_0..5, 6..11 gem_0..5; the store credits the game only when paid.
		public void internalBuy (int id) {
			string sku = id < 6 ? "money_" + id : "gem_" + (id - 6);
			if (!nextPurchasePaid) {
				Player.log("Android: purchase " + sku + " not paid");
				return;
			}
			nextPurchasePaid = false;
			GameObject platform = GameObject.Find("Platform");
			if (platform != null) {
				platform.SendMessage("OnPurchaseSuccess", sku);
			}
		}

		// Daily bonus: one claim a day; the day offered is the number of claims so far modulo 7, -1 once today's is claimed.
		public int internalGetBonusDayCount () {
			LoadBonus();
			return ClaimedToday() ? -1 : claims % 7;
		}

		public void internalSetBonusDay () {
			LoadBonus();
			if (!ClaimedToday()) {
				claims++;
				lastClaim = clock.Date;
				SaveBonus();
			}
		}

		// The claims made before today.
		public int internalGetBonusAlreadyGet () {
			LoadBonus();
			return ClaimedToday() ? claims - 1 : claims;
		}

		// Milliseconds since 1970-01-01 UTC.
		public long internalGetServerTime () {
			return (long)(clock.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
		}

		// Milliseconds left until the next day's bonus.
		public long internalGetTimeLeft () {
			return (long)(clock.Date.AddDays(1) - clock).TotalMilliseconds;
		}

		public string getModel () {
			return "Android";
		}

		// No ad is ever loaded.
		public bool internalIsFulScreenSmallReady () {
			return false;
		}

		public bool internalIsFullScreenSmallShowing () {
			return false;
		}

		public void showAdInterstitial () {}
		public void internalShowFullScreenSmall () {}
		public void internalShowFullScreenExitSmall () {}
		public void internalHideFullScreenSmall () {}
		public void internalShowFeatureView () {}
		public void internalHideFeatureView () {}
		public void internalHideFakeLoading () {}
		public void internalMoreGames () {}
		public void internalRating () {}
		public void flurryLogEvent (int type) {}
		public void internalSetNotification (int id, int hasGetReward, long delay, string title, string message) {}
		public void internalCancelNotification (int id) {}
		public void internalShowNotSupport () {}
		public void internalShowNotDaily () {}
		public void internalShowNotNetwork () {}
		public void internalShowReload () {}
		public void internalShowSpecial () {}

		private static bool ClaimedToday () {
			return claims > 0 && lastClaim == clock.Date;
		}

		// Kept beside the PlayerPrefs file; without one, in memory.
		private static string BonusFile () {
			return string.IsNullOrEmpty(Player.prefsFile) ? null : Player.prefsFile + ".bonus";
		}

		private static void LoadBonus () {
			string path = BonusFile();
			if (path == null) {
				return;
			}
			claims = 0;
			lastClaim = default(DateTime);
			if (File.Exists(path)) {
				string[] parts = File.ReadAllText(path).Split(' ');
				claims = int.Parse(parts[0]);
				lastClaim = new DateTime(long.Parse(parts[1]));
			}
		}

		private static void SaveBonus () {
			string path = BonusFile();
			if (path != null) {
				File.WriteAllText(path, claims + " " + lastClaim.Ticks);
			}
		}
	}
}
