/*
 * Sends gameplay analytics hits through a shared GoogleUniversalAnalytics instance, using static
 * string arrays whose positions are category, action and label. startSession copies that instance
 * from Analytics.gua into a static field. Until that field is non-null, every sender here does
 * nothing. Event arrays go through GUAEventHit, and screen arrays supply their third entry as a
 * screen name. Social arrays have their "%target%" token filled in. CustomDimMet values carry the
 * slot index for a custom dimension or metric, which is sent on a screenview hit built step by
 * step.
 */
using UnityEngine;

namespace CydaNix {
    public class AnalyticsCommon {

        private static GoogleUniversalAnalytics gua;
        private Analytics gau;

        /// <summary>
        /// Event keys are read by position: element 0 is the category, 1 the action, 2 the label.
        /// Two-element arrays reach sendEventHit with a null label.
        /// </summary>
        public static string[] GUA_EV_GAME_START     = new string[]{
            "Game",
            "Start"
        };
        public static string[] GUA_EV_GAME_RESTART   = new string[]{
            "Game",
            "Restart"
        };
        public static string[] GUA_EV_GAME_QUIT      = new string[]{
            "Game",
            "Quit"
        };
        public static string[] GUA_EV_GAME_OVER_LOST = new string[]{
            "Game",
            "GameOver",
            "Lost"
        };
        public static string[] GUA_EV_GAME_OVER_WON  = new string[]{
            "Game",
            "GameOver",
            "Won"
        };
        public static string[] GUA_EV_GAME_OVER_TRUE_ENDING  = new string[]{
            "Game",
            "GameOver",
            "TrueEnding"
        };
        public static string[] GUA_EV_GAME_PAUSE     = new string[]{
            "Game",
            "Pause"
        };
        public static string[] GUA_EV_GAME_RESUME    = new string[]{
            "Game",
            "Resume"
        };

        /// <summary>
        /// GUAScreenHit sends only the third element, so this array reports the screen name
        /// "Title_1a".
        /// </summary>
        public static string[] GUA_SCREEN_TITLE    = new string[]{
            "Screen",
            "Show",
            "Title_1a"
        };
        public static string[] GUA_SCREEN_START    = new string[]{
            "Screen",
            "Show",
            "Start_1b"
        };
        public static string[] GUA_SCREEN_CREDITS    = new string[]{
            "Screen",
            "Show",
            "Credits_1c"
        };
        public static string[] GUA_SCREEN_SELECT    = new string[]{
            "Screen",
            "Show",
            "Select_1d"
        };
        public static string[] GUA_SCREEN_GAME = new string[]{
            "Screen",
            "Show",
            "Game_2a"
        };
        public static string[] GUA_SCREEN_PAUSE   = new string[]{
            "Screen",
            "Show",
            "Pause_2b"
        };
        public static string[] GUA_SCREEN_RESEARCH  = new string[]{
            "Screen",
            "Show",
            "Research_2c"
        };
        public static string[] GUA_SCREEN_RESULTS  = new string[]{
            "Screen",
            "Show",
            "Results_3a"
        };

        public static string[] GUA_SCREEN_TWITTER  = new string[]{
            "Screen",
            "Show",
            "Twitter"
        };
        public static string[] GUA_SCREEN_FB       = new string[]{
            "Screen",
            "Show",
            "Facebook"
        };

        public static string[] GUA_EV_SCREEN_TUTORIAL = new string[]{
            "Screen",
            "Show",
            "Tutorial"
        };

        public static string[] GUA_ANNOUNCMENT_WEBSITE = new string[]{
            "Announcement",
            "Website"
        };

        /// <summary>
        /// GUASocialHit replaces the "%target%" token with the target the caller passes.
        /// </summary>
        public static string[] GUA_SMI_TWITTER_STATUS = new string[]{
            "Twitter",
            "Tweet",
            "%target%"
        };

        public static string[] GUA_SMI_TWITTER_STATUS_OK = new string[]{
            "Twitter",
            "Tweet",
            "success"
        };

        public static string[] GUA_SMI_TWITTER_STATUS_FAIL = new string[]{
            "Twitter",
            "Tweet",
            "fail"
        };

        public static string[] GUA_SMI_FB_STATUS = new string[] {
            "Facebook",
            "Share",
            "%target%"
        };

        /// <summary>
        /// The index is the slot number given to addCustomDimension or addCustomMetric. Dimension
        /// and metric slots are numbered separately, so both of these can use 1.
        /// </summary>
        public static CustomDimMet GUA_CUST_DIM_PLAYER_ALLIANCE = new CustomDimMet("PlayerAlliance", 1);

        public static CustomDimMet GUA_CUST_MET_ENEMIES = new CustomDimMet("NumCPUEnemies", 1);

        public static void startSession(string apiKey) {
            // If Analytics.gua is still null at this point, all hit methods below stay no-ops.
            gua = Analytics.gua;
        }
        public static void GUAEventHit(string[] keyArray) {
            if (gua != null) {
            	if(keyArray.Length < 3)
            	{
            	   // Array.Resize allocates a new array and rebinds only this parameter, so the
            	   // shared static array keeps two elements. The added third slot holds null.
            	   System.Array.Resize<string>(ref keyArray, 3);
            	}
            	gua.sendEventHit(keyArray[0], keyArray[1], keyArray[2], -1);
            }
        }
		
		public static void GUAScreenHit(string[] keyArray) {
			if (gua != null) {
				// Only index 2 is read, so the array needs at least three elements or this throws
				// IndexOutOfRangeException.
				gua.sendAppScreenHit(keyArray[2]);
			}
        }

        public static void GUASocialHit(string[] keyArray, string target = "") {
            if (gua != null) {
                string socialTarget = keyArray[2];
                // With the default empty target, the label is sent with the literal "%target%"
                // token still in it.
                if (target != string.Empty) {
                    socialTarget = socialTarget.Replace("%target%", target);
                }
                gua.sendSocialHit(keyArray[0], keyArray[1], socialTarget);
            }
        }

        public static void GUACustomDimPlayerAlliance(CustomDimMet dimMet, string alliance) {
            if (gua != null) {
            	// The hit is assembled in order: beginHit, then its fields, then sendHit. A
            	// placeholder screen name completes the screenview that carries the dimension.
            	if (gua.analyticsDisabled) return;
            	gua.beginHit(GoogleUniversalAnalytics.HitType.Screenview);
				gua.addCustomDimension(dimMet.Index, alliance);
				gua.addScreenName("fakeScreenCustDim");
				gua.sendHit();
            }
        }

        public static void GUACustomMetCPUEnemies(CustomDimMet dimMet, int numCPUEnemies) {
             if (gua != null) {
            	if (gua.analyticsDisabled) return;
            	gua.beginHit(GoogleUniversalAnalytics.HitType.Screenview);
				// numCPUEnemies becomes the metric value in slot dimMet.Index, sent under a
				// separate placeholder screen name.
				gua.addCustomMetric(dimMet.Index, numCPUEnemies);
				gua.addScreenName("fakeScreenCustMet");
				gua.sendHit();
            }
        }
    }
}
