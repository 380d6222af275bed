// Stand-in for the game server: its rules and in-memory state. Every figure is computed from the
// player's state and the request: bets, a seeded random reel result, pay lines from
// LineSample_30.xml, energy from e_liandao_lhj into free ten and the wheel, levels, elements,
// free coins and fire points. IpaVerify is always refused: no store receipt can be checked here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SlotsProto;

namespace SlotsServer
{
    /// <summary>the 30 pay lines: for each line, the row it passes on each of the 5 reels</summary>
    public static class PayLines
    {
        public static List<int[]> Load(string path)
        {
            List<int[]> lines = new List<int[]>();
            foreach (XElement sample in XDocument.Load(path).Root.Elements("LineSample"))
            {
                int[] rows = new int[5];
                for (int reel = 0; reel < 5; reel++)
                {
                    for (int row = 0; row < 3; row++)
                    {
                        if ((int)sample.Element("m_" + reel + "_" + row) == 1) rows[reel] = row;
                    }
                }
                lines.Add(rows);
            }
            return lines;
        }
    }

    public class SlotsRules
    {
        public class Player
        {
            public PlayerInfoSt m_info;
            public string m_password;
            public EUserType m_userType;
            public bool m_inGame;
            public EGameState m_gameState = EGameState.e_none_gs;
            public int m_freeSpinsLeft;
            public int m_energy;
            public long m_level = 1;
            public long m_lastBet;
            public DateTime m_nextDraw;
            public int m_firepoint = cm_maxFirepoint;
            public DateTime m_nextFire;
            public readonly Dictionary<ELaoHuJiElementType, int> m_elements = new Dictionary<ELaoHuJiElementType, int>();
        }

        private class ElementCfg
        {
            public ELaoHuJiElementType m_type;
            public string m_cn, m_en;
            public int m_unlockLevel, m_compExp, m_price, m_fire;
            public int[] m_needs = new int[0];   // pairs: element type, count (composed goods are types 1..4: the client indexes them by type - 1)
        }

        public const int cm_maxFirepoint = 10;
        public const int cm_drawCoin = 500;
        public const int cm_adRewardCoin = 300;
        public const int cm_freeSpins = 10;
        public static readonly long[] sm_pourValues = { 100, 200, 500, 1000, 2000 };
        public static readonly int[] sm_energySteps = { 5, 10, 15 };
        public static readonly long[] sm_wheelPrizes = { 500, 1000, 1500, 2000, 3000, 5000, 8000, 10000 };

        // reel symbols 1..8 with their weights (out of 100) and line pay (times the bet, per symbol past two)
        private static readonly int[] sm_symbolWeights = { 0, 25, 5, 5, 4, 12, 14, 13, 22 };
        private static readonly int[] sm_symbolPay = { 0, 1, 1, 2, 2, 3, 5, 10, 2 };

        private static readonly ElementCfg[] sm_elements =
        {
            new ElementCfg { m_type = ELaoHuJiElementType.e_flour_oet, m_cn = "面粉", m_en = "Flour", m_unlockLevel = 1, m_price = 20 },
            new ElementCfg { m_type = ELaoHuJiElementType.e_egg_oet, m_cn = "鸡蛋", m_en = "Egg", m_unlockLevel = 1, m_price = 20 },
            new ElementCfg { m_type = ELaoHuJiElementType.e_milk_oet, m_cn = "牛奶", m_en = "Milk", m_unlockLevel = 1, m_price = 30 },
            new ElementCfg { m_type = ELaoHuJiElementType.e_sugar_oet, m_cn = "糖", m_en = "Sugar", m_unlockLevel = 1, m_price = 30 },
            new ElementCfg { m_type = ELaoHuJiElementType.e_fruit_oet, m_cn = "水果", m_en = "Fruit", m_unlockLevel = 1, m_price = 40 },
            new ElementCfg { m_type = ELaoHuJiElementType.e_bread_oet, m_cn = "面包", m_en = "Bread", m_unlockLevel = 1, m_compExp = 20, m_price = 150, m_fire = 1, m_needs = new[] { 5, 2, 6, 1 } },
            new ElementCfg { m_type = ELaoHuJiElementType.e_cake_oet, m_cn = "蛋糕", m_en = "Cake", m_unlockLevel = 2, m_compExp = 40, m_price = 400, m_fire = 2, m_needs = new[] { 5, 1, 6, 2, 7, 1, 8, 1 } },
            new ElementCfg { m_type = ELaoHuJiElementType.e_pie_oet, m_cn = "派", m_en = "Pie", m_unlockLevel = 3, m_compExp = 50, m_price = 500, m_fire = 2, m_needs = new[] { 5, 2, 9, 2 } },
            new ElementCfg { m_type = ELaoHuJiElementType.e_icecream_oet, m_cn = "冰淇淋", m_en = "Ice cream", m_unlockLevel = 4, m_compExp = 60, m_price = 600, m_fire = 3, m_needs = new[] { 7, 2, 8, 1, 9, 1 } },
        };

        private readonly ServerSettings m_settings;
        private readonly List<int[]> m_lines;
        private readonly Random m_random;
        private readonly Dictionary<string, Player> m_players = new Dictionary<string, Player>();
        private long m_nextPlayerID = 10001;

        public SlotsRules(ServerSettings settings, List<int[]> lines)
        {
            m_settings = settings;
            m_lines = lines;
            m_random = new Random(settings.m_seed);
        }

        /// <summary>exp needed to reach the next level from this one</summary>
        public static long expForLevel(long level) { return level * 100; }

        /// <summary>the answers to one request; setPlayer binds the connection to the player that logged in</summary>
        public List<object> handle(Player p, object req, Action<Player> setPlayer)
        {
            lock (this)
            {
                List<object> res = new List<object>();
                switch (req)
                {
                    case HeartbeatReq r: res.Add(new HeartbeatRes { m_returnInfo = "", m_code = r.m_code, m_time = r.m_time }); break;
                    case RegisterReq r: res.Add(register(r)); break;
                    case LoginReq r: res.Add(login(r, setPlayer)); break;
                    case FBValidateReq r: res.Add(fbValidate(r, setPlayer)); break;
                    default:
                        if (p == null)
                        {
                            res.Add(fail(req, 100, "not logged in"));
                            break;
                        }
                        handleInGame(p, req, res, setPlayer);
                        break;
                }
                return res;
            }
        }

        private void handleInGame(Player p, object req, List<object> res, Action<Player> setPlayer)
        {
            switch (req)
            {
                case LogoutReq r:
                    setPlayer(null);
                    res.Add(new LogoutRes { m_returnInfo = "" });
                    break;
                case PlayerInfoReq r: res.Add(new PlayerInfoRes { m_returnInfo = "", m_pi = p.m_info }); break;
                case EnterSlotsGameReq r:
                    p.m_inGame = true;
                    res.Add(new EnterSlotsGameRes
                    {
                        m_returnInfo = "", m_enterGameSyncInfo = sync(p), m_laohujiPourLimitInfo = pourLimit(), m_gameState = p.m_gameState,
                    });
                    break;
                case LeaveSlotsGameReq r:
                    p.m_inGame = false;
                    // leaving ends a mini game: the client starts every entry in e_none_gs
                    if (p.m_gameState == EGameState.e_wheel_gs) p.m_energy = 0;
                    p.m_gameState = EGameState.e_none_gs;
                    res.Add(new LeaveSlotsGameRes { m_returnInfo = "" });
                    break;
                case LaohujiPlayerPullRodReq r: pull(p, r, res); break;
                case DrawReq r: res.Add(draw(p)); break;
                case UpdateElementInfoReq r: res.Add(elementInfo(p)); break;
                case ComposeElementReq r: compose(p, r, res); break;
                case SaleElementReq r:
                    SaleElementRes sold = sale(p, r);
                    // the new counts first: the storage shows them from its element list
                    if (sold.m_returnValue == 0) res.Add(elementInfo(p));
                    res.Add(sold);
                    break;
                case AdsViewReq r:
                    p.m_info.m_coin += cm_adRewardCoin;
                    res.Add(new AdsViewRes { m_returnInfo = "", m_captureCoin = cm_adRewardCoin });
                    break;
                case IpaVerifyReq r: res.Add(new IpaVerifyRes { m_returnValue = 601, m_returnInfo = "the receipt cannot be verified" }); break;
            }
        }

        /// <summary>a refusal of the request's own answer type</summary>
        private static object fail(object req, int value, string info)
        {
            string name = req.GetType().Name;
            Type resType = req.GetType().Assembly.GetType(req.GetType().Namespace + "." + name.Substring(0, name.Length - 3) + "Res");
            object res = Activator.CreateInstance(resType);
            resType.GetProperty("m_returnValue").SetValue(res, value);
            resType.GetProperty("m_returnInfo").SetValue(res, info);
            return res;
        }

        private Player create(string name, string password, string nickname, EUserType type)
        {
            Player p = new Player { m_password = password, m_userType = type, m_nextDraw = DateTime.UtcNow.AddSeconds(m_settings.m_drawIntervalSec) };
            p.m_info = new PlayerInfoSt
            {
                m_playerID = m_nextPlayerID++, m_name = name, m_nickname = nickname ?? "", m_phonenumber = "", m_mail = "", m_coin = m_settings.m_startCoins,
            };
            m_players[name] = p;
            // a new player has the flour and egg of one bread
            addElement(p, ELaoHuJiElementType.e_flour_oet, 2);
            addElement(p, ELaoHuJiElementType.e_egg_oet, 1);
            return p;
        }

        private RegisterRes register(RegisterReq r)
        {
            if (string.IsNullOrEmpty(r.m_name)) return new RegisterRes { m_returnValue = 103, m_returnInfo = "empty name", m_userType = r.m_userType };
            if (m_players.ContainsKey(r.m_name)) return new RegisterRes { m_returnValue = 101, m_returnInfo = "name taken", m_userType = r.m_userType };
            if (r.m_password != r.m_repassword) return new RegisterRes { m_returnValue = 104, m_returnInfo = "passwords differ", m_userType = r.m_userType };
            create(r.m_name, r.m_password, r.m_nickname, r.m_userType);
            return new RegisterRes { m_returnInfo = "", m_userType = r.m_userType };
        }

        private LoginRes login(LoginReq r, Action<Player> setPlayer)
        {
            Player p;
            if (!m_players.TryGetValue(r.m_name ?? "", out p))
            {
                if (r.m_userType != EUserType.e_FBUser) return new LoginRes { m_returnValue = 102, m_returnInfo = "no such player", m_userType = r.m_userType };
                p = create(r.m_name, r.m_password, r.m_gusetName, EUserType.e_FBUser);
            }
            else if (p.m_password != r.m_password && r.m_userType != EUserType.e_FBUser)
            {
                return new LoginRes { m_returnValue = 105, m_returnInfo = "wrong password", m_userType = r.m_userType };
            }
            setPlayer(p);
            return new LoginRes
            {
                m_returnInfo = "", m_playerID = p.m_info.m_playerID, m_playerInfoSt = p.m_info, m_userType = p.m_userType,
                m_playerInGamePlacement = p.m_inGame ? EPlayerInGamePlacement.e_EnterGame : EPlayerInGamePlacement.e_EnterNone,
                m_speicalPointInfo = specialPoint(p),
            };
        }

        private FBValidateRes fbValidate(FBValidateReq r, Action<Player> setPlayer)
        {
            if (string.IsNullOrEmpty(r.m_token) || string.IsNullOrEmpty(r.m_userID)) return new FBValidateRes { m_returnValue = 106, m_returnInfo = "no token" };
            Player p;
            if (!m_players.TryGetValue(r.m_userID, out p)) p = create(r.m_userID, r.m_token, "", EUserType.e_FBUser);
            setPlayer(p);
            return new FBValidateRes { m_returnInfo = "", m_playerID = p.m_info.m_playerID, m_playerInfoSt = p.m_info };
        }

        // a copy: the answer shows the coins as they are now, not as later changes leave them
        private static LaoHuJiGameSyncInfoSt sync(Player p) { return new LaoHuJiGameSyncInfoSt { m_playerDataOwner = ProtoBuf.Serializer.DeepClone(p.m_info) }; }

        private static LaoHuJiPourLimitInfoSt pourLimit()
        {
            LaoHuJiPourLimitInfoSt l = new LaoHuJiPourLimitInfoSt();
            l.m_pourValueList.AddRange(sm_pourValues);
            return l;
        }

        private static LaoHuJiSpeicalPointSt specialPoint(Player p)
        {
            LaoHuJiSpeicalPointSt s = new LaoHuJiSpeicalPointSt { m_accmuSpeicalPoint = p.m_energy };
            s.m_spPointStepList.AddRange(sm_energySteps);
            return s;
        }

        private ELaoHuJiWheelStyle rollSymbol()
        {
            int n = m_random.Next(100);
            for (int s = 1; s < sm_symbolWeights.Length; s++)
            {
                n -= sm_symbolWeights[s];
                if (n < 0) return (ELaoHuJiWheelStyle)s;
            }
            return ELaoHuJiWheelStyle.e_cherry_lhj;
        }

        private void pull(Player p, LaohujiPlayerPullRodReq r, List<object> res)
        {
            LaohujiPlayerPullRodRes pr = new LaohujiPlayerPullRodRes
            {
                m_returnInfo = "", m_pourCoin = r.m_pourCoin, m_pourLimitInfo = pourLimit(),
            };
            long bet = r.m_pourCoin;
            if (p.m_gameState == EGameState.e_wheel_gs)
            {
                // the wheel game: no reels, a prize
                long prize = sm_wheelPrizes[m_random.Next(sm_wheelPrizes.Length)];
                p.m_info.m_coin += prize;
                p.m_energy = 0;
                p.m_gameState = EGameState.e_none_gs;
                pr.m_wheelGameCoin = prize;
                pr.m_coinChange = prize - r.m_pourCoin;
                finishPull(p, pr, res, 0);
                return;
            }

            bool free = p.m_gameState == EGameState.e_freeTen_gs;
            if (free)
            {
                bet = p.m_lastBet;
            }
            else
            {
                if (Array.IndexOf(sm_pourValues, bet) < 0)
                {
                    res.Add(new LaohujiPlayerPullRodRes { m_returnValue = 202, m_returnInfo = "not a bet step" });
                    return;
                }
                if (p.m_info.m_coin < bet)
                {
                    res.Add(new LaohujiPlayerPullRodRes { m_returnValue = 201, m_returnInfo = "not enough coins" });
                    return;
                }
                p.m_info.m_coin -= bet;
                p.m_lastBet = bet;
            }

            LaoHuJiRoundResultSt round = new LaoHuJiRoundResultSt { m_resId = m_random.Next(1000000) };
            ELaoHuJiWheelStyle[,] cells = new ELaoHuJiWheelStyle[5, 3];
            int liandao = 0;
            for (int reel = 0; reel < 5; reel++)
            {
                LaoHuJiWheelResSt wheel = new LaoHuJiWheelResSt();
                for (int row = 0; row < 3; row++)
                {
                    cells[reel, row] = rollSymbol();
                    wheel.m_wheelStyleThree.Add(cells[reel, row]);
                    if (cells[reel, row] == ELaoHuJiWheelStyle.e_liandao_lhj) liandao++;
                }
                round.m_wheelResList.Add(wheel);
            }

            for (int li = 0; li < m_lines.Count; li++)
            {
                int[] rows = m_lines[li];
                ELaoHuJiWheelStyle first = cells[0, rows[0]];
                int count = 1;
                while (count < 5 && cells[count, rows[count]] == first) count++;
                if (count < 3) continue;
                LaoHuJiSingleLineGoalInfoSt goal = new LaoHuJiSingleLineGoalInfoSt { m_lineIndex = li };
                for (int reel = 0; reel < count; reel++) goal.m_goalPosList.Add(rows[reel] * 5 + reel);
                round.m_goalInfoList.Add(goal);
                round.m_mul += sm_symbolPay[(int)first] * (count - 2);
            }
            pr.m_roundResult = round;
            // the client shows m_coinChange + m_pourCoin as the win; a free spin takes no bet, its change is the win alone
            pr.m_coinChange = bet * round.m_mul - (free ? 0 : r.m_pourCoin);
            p.m_info.m_coin += bet * round.m_mul;

            if (free)
            {
                p.m_freeSpinsLeft--;
                if (p.m_freeSpinsLeft <= 0) p.m_gameState = EGameState.e_none_gs;
            }
            else
            {
                int before = p.m_energy;
                p.m_energy = Math.Min(p.m_energy + liandao, sm_energySteps[2]);
                if (p.m_energy >= sm_energySteps[2]) p.m_gameState = EGameState.e_wheel_gs;
                else if ((before < sm_energySteps[0] && p.m_energy >= sm_energySteps[0]) || (before < sm_energySteps[1] && p.m_energy >= sm_energySteps[1]))
                {
                    p.m_gameState = EGameState.e_freeTen_gs;
                    p.m_freeSpinsLeft = cm_freeSpins;
                }
            }

            // one basic element may be collected a spin
            if (m_random.Next(100) < 40)
            {
                ElementCfg[] basics = sm_elements.Where(e => e.m_needs.Length == 0).ToArray();
                ElementCfg basic = basics[m_random.Next(basics.Length)];
                int n = 1 + m_random.Next(2);
                addElement(p, basic.m_type, n);
                pr.m_collectElementList.Add(new ElementAndCountSt { m_elementType = basic.m_type, m_count = n });
            }
            finishPull(p, pr, res, free ? 0 : bet / 5);
        }

        private void finishPull(Player p, LaohujiPlayerPullRodRes pr, List<object> res, long exp)
        {
            pr.m_gameState = p.m_gameState;
            pr.m_gameSyncInfo = sync(p);
            pr.m_speicalPointInfo = specialPoint(p);
            res.Add(pr);
            res.Add(gainExp(p, exp));
        }

        /// <summary>exp and levels: each level up unlocks its elements and gives level x 1000 coins</summary>
        private ExpUpdateRes gainExp(Player p, long exp)
        {
            ExpUpdateRes e = new ExpUpdateRes { m_returnInfo = "" };
            p.m_info.m_exp += exp;
            while (p.m_info.m_exp >= expForLevel(p.m_level))
            {
                p.m_info.m_exp -= expForLevel(p.m_level);
                p.m_level++;
                e.m_isUpgrade = true;
                e.m_rewardCoin += p.m_level * 1000;
                foreach (ElementCfg c in sm_elements)
                {
                    if (c.m_unlockLevel == p.m_level) e.m_unlockElementTypeList.Add(c.m_type);
                }
            }
            p.m_info.m_coin += e.m_rewardCoin;
            e.m_exp = p.m_info.m_exp;
            e.m_level = p.m_level;
            e.m_toNextLevelPercent = (float)p.m_info.m_exp / expForLevel(p.m_level);
            return e;
        }

        private void addElement(Player p, ELaoHuJiElementType type, int n)
        {
            p.m_elements.TryGetValue(type, out int have);
            p.m_elements[type] = have + n;
        }

        private int countOf(Player p, ELaoHuJiElementType type)
        {
            p.m_elements.TryGetValue(type, out int have);
            return have;
        }

        private DrawRes draw(Player p)
        {
            DateTime now = DateTime.UtcNow;
            if (now < p.m_nextDraw) return new DrawRes { m_returnValue = 301, m_returnInfo = "free coins not ready" };
            p.m_info.m_coin += cm_drawCoin;
            p.m_nextDraw = now.AddSeconds(m_settings.m_drawIntervalSec);
            return new DrawRes { m_returnInfo = "", m_drawCoin = cm_drawCoin };
        }

        private UpdateElementInfoRes elementInfo(Player p)
        {
            UpdateElementInfoRes res = new UpdateElementInfoRes
            {
                m_returnInfo = "", m_playerName = p.m_info.m_name, m_firepoint = p.m_firepoint, m_maxFirepoint = cm_maxFirepoint,
            };
            // in type order: the client indexes the list by type - 1
            foreach (ElementCfg c in sm_elements.OrderBy(e => e.m_type))
            {
                OneElementInfoSt info = new OneElementInfoSt
                {
                    m_elementType = c.m_type, m_count = countOf(p, c.m_type), m_isUnlock = p.m_level >= c.m_unlockLevel,
                    m_unlockLevel = c.m_unlockLevel, m_compExp = c.m_compExp, m_priceCoin = c.m_price, m_needFirepoint = c.m_fire,
                    m_name_cn = c.m_cn, m_name_en = c.m_en,
                };
                for (int i = 0; i < c.m_needs.Length; i += 2)
                {
                    info.m_compNeedList.Add(new ElementAndCountSt { m_elementType = (ELaoHuJiElementType)c.m_needs[i], m_count = c.m_needs[i + 1] });
                }
                res.m_elementInfoList.Add(info);
            }
            return res;
        }

        private void compose(Player p, ComposeElementReq r, List<object> res)
        {
            ElementCfg c = sm_elements.FirstOrDefault(e => e.m_type == r.m_wantToComposeElement);
            if (c == null || c.m_needs.Length == 0)
            {
                res.Add(new ComposeElementRes { m_returnValue = 404, m_returnInfo = "cannot be composed" });
                return;
            }
            if (p.m_level < c.m_unlockLevel)
            {
                res.Add(new ComposeElementRes { m_returnValue = 403, m_returnInfo = "locked" });
                return;
            }
            for (int i = 0; i < c.m_needs.Length; i += 2)
            {
                if (countOf(p, (ELaoHuJiElementType)c.m_needs[i]) < c.m_needs[i + 1])
                {
                    res.Add(new ComposeElementRes { m_returnValue = 401, m_returnInfo = "not enough material" });
                    return;
                }
            }
            if (p.m_firepoint < c.m_fire)
            {
                res.Add(new ComposeElementRes { m_returnValue = 402, m_returnInfo = "not enough fire points" });
                return;
            }
            for (int i = 0; i < c.m_needs.Length; i += 2) addElement(p, (ELaoHuJiElementType)c.m_needs[i], -c.m_needs[i + 1]);
            if (p.m_firepoint == cm_maxFirepoint) p.m_nextFire = DateTime.UtcNow.AddSeconds(m_settings.m_fireCdSec);
            p.m_firepoint -= c.m_fire;
            addElement(p, c.m_type, 1);
            // the new counts first: the kitchen shows them from its element list
            res.Add(elementInfo(p));
            res.Add(new ComposeElementRes
            {
                m_returnInfo = "", m_captureElementAndCount = new ElementAndCountSt { m_elementType = c.m_type, m_count = countOf(p, c.m_type) },
            });
            res.Add(gainExp(p, c.m_compExp));
            res.Add(firePoint(p));
        }

        private SaleElementRes sale(Player p, SaleElementReq r)
        {
            long coins = 0;
            foreach (ElementAndCountSt e in r.m_saleElementList)
            {
                ElementCfg c = sm_elements.FirstOrDefault(x => x.m_type == e.m_elementType);
                if (c == null || e.m_count <= 0 || countOf(p, e.m_elementType) < e.m_count)
                {
                    return new SaleElementRes { m_returnValue = 501, m_returnInfo = "not enough to sell" };
                }
            }
            foreach (ElementAndCountSt e in r.m_saleElementList)
            {
                addElement(p, e.m_elementType, -e.m_count);
                coins += sm_elements.First(x => x.m_type == e.m_elementType).m_price * (long)e.m_count;
            }
            p.m_info.m_coin += coins;
            return new SaleElementRes { m_returnInfo = "", m_captureCoin = coins };
        }

        private UpdateFirePointRes firePoint(Player p)
        {
            int cd = p.m_firepoint >= cm_maxFirepoint ? 0 : Math.Max(0, (int)Math.Ceiling((p.m_nextFire - DateTime.UtcNow).TotalSeconds));
            return new UpdateFirePointRes { m_returnInfo = "", m_cdTime = cd, m_firepoint = p.m_firepoint, m_maxFirepoint = cm_maxFirepoint };
        }

        /// <summary>what the timer pushes each second: the free-coins countdown and the fire points, refilled one a cool-down</summary>
        public List<object> timerPush(Player p)
        {
            lock (this)
            {
                DateTime now = DateTime.UtcNow;
                if (p.m_firepoint < cm_maxFirepoint && now >= p.m_nextFire)
                {
                    p.m_firepoint++;
                    p.m_nextFire = now.AddSeconds(m_settings.m_fireCdSec);
                }
                long remain = Math.Max(0, (long)Math.Ceiling((p.m_nextDraw - now).TotalSeconds));
                DrawUpdateRes d = new DrawUpdateRes
                {
                    m_returnInfo = "", m_remainSec = remain, m_drawCoin = cm_drawCoin, m_isCanDraw = remain == 0, m_intervalSec = m_settings.m_drawIntervalSec,
                };
                return new List<object> { d, firePoint(p) };
            }
        }
    }
}
