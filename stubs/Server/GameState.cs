// Stand-in for the game's servers: the members, sessions and records they keep (in memory).
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace Server
{
    /// <summary>
    /// A member of the game.
    /// </summary>
    public class Member
    {
        /// <summary>The member's id (also the transfer ID), e.g. "100001".</summary>
        public string SnsId { get; set; }

        /// <summary>The phone identifier key the app sent (gameStartRequest, terminalRegistRequest).</summary>
        public string PhoneIdentifierKey { get; set; }

        /// <summary>The transfer password transferTop showed; null until then.</summary>
        public string TransferPassword { get; set; }
    }

    /// <summary>A purchase reported by chargeResponse.</summary>
    public record Purchase(string SnsId, string ChargeId, string ProductId, string OrderId);

    /// <summary>An advertising id registered by regist_ad_id.</summary>
    public record AdIdRegistration(string SnsId, string Accd, string TerminalKey, string InstallDate);

    /// <summary>
    /// Everything the server remembers. Read freely; change it through the methods.
    /// </summary>
    public class GameState
    {
        private const string PasswordLetters = "abcdefghjkmnpqrstuvwxyz23456789";

        private readonly object gate = new object();

        private int lastSnsId = 100000;

        public List<Member> Members { get; } = new List<Member>();

        /// <summary>JSG_LOGIN_SESSION value -> sns_id.</summary>
        public Dictionary<string, string> Sessions { get; } = new Dictionary<string, string>();

        public List<Purchase> Purchases { get; } = new List<Purchase>();

        public List<AdIdRegistration> AdIds { get; } = new List<AdIdRegistration>();

        /// <summary>sns_id -> the device token last registered.</summary>
        public Dictionary<string, string> DeviceTokens { get; } = new Dictionary<string, string>();

        public Member CreateMember(string phoneIdentifierKey)
        {
            lock (gate)
            {
                var member = new Member { SnsId = (++lastSnsId).ToString(), PhoneIdentifierKey = phoneIdentifierKey };
                Members.Add(member);
                return member;
            }
        }

        /// <summary>Starts a session for the member and returns its JSG_LOGIN_SESSION value.</summary>
        public string CreateSession(Member member)
        {
            lock (gate)
            {
                var session = RandomNumberGenerator.GetHexString(32, true);
                Sessions[session] = member.SnsId;
                return session;
            }
        }

        public Member FindBySession(string session)
        {
            lock (gate)
            {
                return session != null && Sessions.TryGetValue(session, out var snsId) ? FindBySnsIdLocked(snsId) : null;
            }
        }

        public Member FindBySnsId(string snsId)
        {
            lock (gate)
            {
                return FindBySnsIdLocked(snsId);
            }
        }

        /// <summary>The newest member holding the key; null for an empty key.</summary>
        public Member FindByPhoneIdentifierKey(string key)
        {
            lock (gate)
            {
                return string.IsNullOrEmpty(key) ? null : Members.LastOrDefault(m => m.PhoneIdentifierKey == key);
            }
        }

        public void SetPhoneIdentifierKey(Member member, string key)
        {
            lock (gate)
            {
                member.PhoneIdentifierKey = key;
            }
        }

        /// <summary>The member's transfer password, made on first use.</summary>
        public string TransferPasswordOf(Member member)
        {
            lock (gate)
            {
                return member.TransferPassword ??= RandomNumberGenerator.GetString(PasswordLetters, 8);
            }
        }

        /// <summary>Records the purchase; false when its order id was recorded before.</summary>
        public bool RecordPurchase(Purchase purchase)
        {
            lock (gate)
            {
                if (Purchases.Any(p => p.OrderId == purchase.OrderId))
                {
                    return false;
                }
                Purchases.Add(purchase);
                return true;
            }
        }

        public List<Purchase> PurchasesOf(string snsId)
        {
            lock (gate)
            {
                return Purchases.Where(p => p.SnsId == snsId).ToList();
            }
        }

        public void RegisterAdId(AdIdRegistration registration)
        {
            lock (gate)
            {
                AdIds.Add(registration);
            }
        }

        public void SetDeviceToken(string snsId, string token)
        {
            lock (gate)
            {
                DeviceTokens[snsId] = token;
            }
        }

        private Member FindBySnsIdLocked(string snsId)
        {
            return Members.FirstOrDefault(m => m.SnsId == snsId);
        }
    }
}
