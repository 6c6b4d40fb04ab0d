// Stand-in for the maker's gift-code client (not the real SDK): asks the game server stand-in for
// the gift of a code and keeps the answer in AdsTransport's static fields.
using System;
using System.Collections;
using System.Diagnostics;
using System.Text.Json;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Lantevan.Transport
{
    public enum GiftType
    {
        CASH,
        GOLD,
        SILVER,
        ENERGY_S,
        ENERGY_B,
        BOX_COPPER,
        BOX_SILVER,
        BOX_GOLD,
        GRENADE,
        BLOOD_BAG,
        AMMO_BAG,
        INJECT,
        BULLET,
        SOCKS,
        YBZS,
        HB,
        ZZ,
    }

    public class Gift
    {
        public GiftType type;
        public int count;
    }

    /// <summary>
    /// One gift request: who asks for which code.
    /// </summary>
    public class GiftRemote
    {
        public string package;
        public string userID;
        public string code;

        public static GiftRemote Create(string package, string userID, string code)
        {
            GiftRemote remote = new GiftRemote();
            remote.package = package;
            remote.userID = userID;
            remote.code = code;
            return remote;
        }

        /// <summary>
        /// The request's address on AdsTransport.server.
        /// </summary>
        public string url
        {
            get
            {
                return AdsTransport.server + "gift?package=" + Escape(package) + "&user=" + Escape(userID) + "&code=" + Escape(code);
            }
        }

        private static string Escape(string s)
        {
            return Uri.EscapeDataString(s ?? "");
        }
    }

    public static class AdsTransport
    {
        public static string server = "http://127.0.0.1:8765/";

        /// <summary>
        /// Seconds after which a request still unanswered counts as timed out.
        /// </summary>
        public static float timeOutSeconds = 10f;

        /// <summary>
        /// The last request's gift; null for an unknown code, an error or a time-out.
        /// </summary>
        public static Gift gift;
        public static bool giftTimeOut;
        public static bool networkError;

        /// <summary>
        /// A coroutine body: GETs the gift for the remote's code, waiting frame by frame until the
        /// reply comes or timeOutSeconds of real time have passed, then sets gift, giftTimeOut and
        /// networkError.
        /// </summary>
        public static IEnumerator StartGetGift(GiftRemote remote)
        {
            gift = null;
            giftTimeOut = false;
            networkError = false;

            string url = remote.url;
            Debug.Log("[Transport] GET " + url);
            Stopwatch watch = Stopwatch.StartNew();
            WWW www = new WWW(url);
            while (!www.isDone)
            {
                if (watch.Elapsed.TotalSeconds > timeOutSeconds)
                {
                    giftTimeOut = true;
                    Debug.Log("[Transport] gift request timed out");
                    yield break;
                }
                yield return null;
            }

            if (www.error != null)
            {
                networkError = true;
                Debug.Log("[Transport] gift request failed: " + www.error);
                yield break;
            }
            ReadGift(www.text);
        }

        /// <summary>
        /// {"type":"GOLD","count":50} gives a gift; no known "type" gives none; a reply that is not
        /// JSON counts as a network error.
        /// </summary>
        private static void ReadGift(string json)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    JsonElement root = doc.RootElement;
                    JsonElement typeValue;
                    GiftType type;
                    if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty("type", out typeValue)
                        || typeValue.ValueKind != JsonValueKind.String
                        || !Enum.TryParse(typeValue.GetString(), out type) || !Enum.IsDefined(type))
                    {
                        Debug.Log("[Transport] no gift for this code");
                        return;
                    }
                    JsonElement countValue;
                    int count = 0;
                    if (root.TryGetProperty("count", out countValue) && countValue.ValueKind == JsonValueKind.Number)
                        countValue.TryGetInt32(out count);
                    gift = new Gift();
                    gift.type = type;
                    gift.count = count;
                    Debug.Log("[Transport] gift " + type + " x" + count);
                }
            }
            catch (JsonException e)
            {
                networkError = true;
                Debug.Log("[Transport] bad gift reply: " + e.Message);
            }
        }
    }
}
