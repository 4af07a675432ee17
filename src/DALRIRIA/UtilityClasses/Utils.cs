using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using DalriRia.Hands;
using Xamarin.Forms;
using static DalriRia.Services.Enums.Enums;

namespace DalriRia.UtilityClasses
{
    public static class Utils
    {
        public static class PokerRecord
        {
            public static string Get_GameTypeText(Choice gameType)
            {
                return gameType == Choice.TexasHoldem ? "Texas Hold'em" : gameType == Choice.Omaha ? "Omaha" : gameType.ToString();
            }

            public static string Get_GameTypeName(Choice gameType)
            {
                return gameType == Choice.TexasHoldem ? "NLH" : gameType == Choice.Omaha ? "PLO" : gameType.ToString();
            }

            /// <summary>A date and time as the device shows it</summary>
            public static string Get_LocalHistoryTime(string time)
            {
                return DateTime.Parse(time).ToString("MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture);
            }
        }

        public static class PokerStyle
        {
            public static string Get_Deal2NmFactColor()
            {
                return "#1D1D1D";
            }
        }

        /// <summary>The key of a hand's history: the player and the time of the hand</summary>
        public static string SecretKey(string DT, int UserID)
        {
            return UserID + "|" + DT;
        }

        /// <summary>AES (CBC, PKCS7) of base64 text; the key and IV come from the SHA-256 of the secret key</summary>
        public static string Decrypt(string cipherText, string key)
        {
            using (Aes aes = Aes.Create())
            {
                byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(key));
                aes.Key = hash;
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipherText), hash.AsSpan(0, 16), PaddingMode.PKCS7));
            }
        }

        /// <summary>Keeps a hand's history for the replayer</summary>
        public static Task SaveHandVisualizer(long gameId, string history)
        {
            return App.DbSingletonStatic.InsertOrReplaceDataAsync(new HandHistoryAPIDetail { GameId = gameId, History = history }, false);
        }

        public static string GetCountryFlag(object country)
        {
            return "Flag_" + country;
        }

        public static Color ConvertString2Color(string color)
        {
            return Color.FromHex(color);
        }
    }
}
