/*
 * Gathers many optional sections into one container: the player, hero, prop, equip and formation
 * lists, changes, tasks, fight end, shop, arena, records, rankings, pass, sign-in, messages, mail,
 * VIP, reminders, instance and guilds. Every member is a reference or nullable type, so any
 * section left unset is null and each must be checked before use.
 */
using System;
using System.Collections.Generic;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.JsonEntity
{
    public class BaseData
    {

        /// <summary>
        /// The only public field here; every other member is an auto-property. Holds string ids and
        /// is null until assigned.
        /// </summary>
        public List<String> playerHeroIds;

        public Player player { get; set; }
        /// <summary>
        /// Same element types as the lists on Player, but these are separate members, so filling
        /// one leaves the other unchanged.
        /// </summary>
        public List<PlayerHero> heros { get; set; }
        public List<PlayerProp> props { get; set; }
        public List<PlayerEquip> equips { get; set; }
        public List<PlayerFormation> formations { get; set; }
        public ChangeInfo changeInfo { get; set; }
        public UpdateTasks updateTasks { get; set; }
        public FightEnd fightEnd { get; set; }
        //神秘商店信息
        public List<ItemPrice> shopList { get; set; }

        public PlayerPvp playerPvp { get; set; }

        public List<PlayerRecord> records { get; set; }
        public List<PlayerRanking> rankings { get; set; }

        public PlayerBuy playerPermit { get; set; }
        public PlayerPass playerPass { get; set; }
        public List<PassOppo> passOppos { get; set; }
        public List<PassOppoheros> passOppoheros { get; set; }

        /// <summary>
        /// Keyed by string with Reward values; the indexer throws on a missing key, so use
        /// TryGetValue where a key may be absent.
        /// </summary>
        public Dictionary<string, Reward> signinTable { get; set; }
        public List<Msg> msgList { get; set; }
        /// <summary>
        /// Kept as raw strings, not parsed dates or booleans; callers parse them.
        /// </summary>
        public String lastTime { get; set; }
        public String success { get; set; }

        public List<PlayerMail> mailList { get; set; }

        public PlayerMail playerMail { get; set; }

        public VipInfo vipInfo { get; set; }

        public List<VipWare> waresList { get; set; }

        public List<TaskProcess> taskProcessList { get; set; }

        public List<VipPermit> vipPermits { get; set; }
        public List<String> notice { get; set; }

        public Remind remind { get; set; }

        public InstanceData instance { get; set; }
        
        public List<GuildData> guildList { get; set; }
        // Arena rank after this update.
        public int? rank { get; set; }
    }
}
