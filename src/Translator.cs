/*
 * Turns one telemetry frame, given as hex text, into read-only properties. The constructor removes
 * spaces and then identifies the frame by four things: its exact character count, the "A55A" sync
 * pair, the length byte at characters 4–5 and the type byte at characters 10–11. It then decodes
 * that frame's fields at fixed character offsets. Single bits are read through
 * HexString2BinString, which turns hex text into '0'/'1' characters, and numbers are read with
 * Convert.ToInt32 in base 16, with multi-byte values stored low byte first. Each frame type fills
 * only its own group of properties, and GetGliderStatusFromSf later combines flags and SF values
 * the constructor has already stored.
 */
using System;
using System.Windows;
namespace GarvaNia {
    /// <summary>
    /// Every property is get-only and is assigned only inside the constructor, so an instance is a
    /// fixed snapshot of one frame. Which properties carry data depends on the branch the
    /// constructor took; a property that branch does not write keeps false, 0 or null. The
    /// character count and header together pick the branch. FrameFlag alone does not show that a
    /// branch matched, because the final fallback also sets it for any string of 12 or more
    /// characters.
    /// </summary>
    public class Translator {
        /// <summary>
        /// PS flags are set only from F2/F3 frames and are true when their bit is 1. They come from
        /// the bytes at characters 30, 32, 34 and 36, and the declaration order does not follow the
        /// bit order.
        /// </summary>
        public bool PSpaozai { get; }
        public bool PSyixingtongxun { get; }
        public bool PSctddo { get; }	
        public bool PSfuyangdianji { get; }
        public bool PStianxianqiehuan { get; }
        public bool PS_FLBBCD { get; }
        public bool PSgunzhuandianji { get; }
        public bool PSwuxiandiantongxun { get; }
        public bool PS_BB3 { get; }
        public bool PStuijindianji { get; }
        public bool PSshenduchuanganqi { get; }
        public bool PS_SUNA { get; }
        public bool PSgaojizengyabeng { get; }
        public bool PSgaoduji { get; }
        public bool PSmrgongdian { get; }
        public bool PSchujizengyabeng { get; }
        public bool PSneibu5V { get; }
        public bool PSmrsampling { get; }
        public bool PSdiancifa { get; }
        public bool PSwaibu5V { get; }
        public bool PS_24V_7 { get; }
        public bool PS_24V_8 { get; }
        public bool PS_24V_18 { get; }
        public bool PS_24V_19 { get; }
        public bool PS_24V_20 { get; }
        public bool PS_24V_21 { get; }
        /// <summary>
        /// WS flags have the opposite sense to PS flags: each is true when its bit is 0 and false
        /// when it is 1. F2/F3 frames read them from the bytes at characters 38 and 40, and F4
        /// frames from characters 28 and 30, using the same bit positions in both.
        /// </summary>
        public bool WSzhukongjisuanji { get; }
        public bool WSzhenkongduchuanganqi { get; }
        public bool WSzhutuidianji { get; }
        public bool WSdianziluopan { get; }
        public bool WS_CTD_DO { get; }
        public bool WSgaoyabeng { get; }
        public bool WSgaoduji { get; }
        public bool WSyounangxitong { get; }
        public bool WSyounangdianweiji { get; }
        public bool WSyixingtongxun { get; }
        public bool WSgps { get; }
        public bool WSfuyangdianji { get; }
        public bool WSfuyangdianweiji { get; }
        public bool WSgunzhuandianji { get; }
        public bool WSgunzhuandianweiji { get; }
        /// <summary>
        /// ES flags use the same inverted sense as WS: true when the bit is 0. F2/F3 frames read
        /// them from characters 42 and 44, and F4 frames from 32 and 34. In each byte, the
        /// first-declared flag comes from the least significant bit and the rest follow upward.
        /// </summary>
        public bool ES24Vdianya { get; }
        public bool ES24Vdianliu { get; }
        public bool EScangneiyali { get; }
        public bool ESzitaichaoxian { get; }
        public bool ESshenduyichang { get; }
        public bool ESgaoduyichang { get; }
        public bool ESshengjiangsuduman { get; }
        public bool ESdianjichaoxian { get; }
        public bool ESzuidabanjing { get; }
        public bool ESpaomianchaoshi { get; }
        public bool ESxuhangchaoshi { get; }
        public bool ESloushuizhuangtai { get; }
        public bool EShangxingjieshu { get; }
        public bool ESgaoyabengchaoshi { get; }
        public bool ESfuyangchaoshi { get; }
        public bool ESgunzhuanchaoshi { get; }
        /// <summary>
        /// Header text copied from the cleaned string. Gnumber is the single hex digit at character
        /// 9, FrameFlag is the two type characters at 10–11 in the case they arrived, and LenthHex
        /// is the length byte in upper case.
        /// </summary>
        public string Gnumber { get; }
        public string FrameFlag { get; }
        public string LenthHex { get; }
        /// <summary>
        /// The clock fields are single unsigned bytes at characters 12, 14, 16 and 18, filled only
        /// by F2/F3 and F4 frames. Each can be 0–255, and no clock range check is made.
        /// </summary>
        public int Day { get; }
        public int Hour { get; }
        public int Minutes { get; }
        public int Sencond { get; }
        public bool PrimerPumpPower { get; }
        /// <summary>
        /// Both pump control flags come from the byte at characters 62–63 of an F2/F3 frame, at
        /// indexes 2 and 3 counted from the most significant bit. Each is true when its bit is 1.
        /// </summary>
        public bool ProPumpControlStatus { get; }
        public bool PrimerPumpControlStatus { get; }
        /// <summary>
        /// LF fields are decoded only from F2/F3 frames. The text-valued ones hold one of a fixed
        /// set of labels and stay null when the frame carries a code that has no label.
        /// </summary>
        public string LFgongzuomoshi { get; }
        public string LFqianhangjieduan { get; }
        public string LFkongzhimoshi { get; }
        public int LFyounangyouliang { get; }
        public string LFdangqianshijian { get; }
        public double LFhangxiang { get; }
        public double LFzongyao { get; }
        public double LFhengyao { get; }
        public double LFmubiaoshendu { get; }
        public double LFmubiaohangxiang { get; }
        public double LFmubiaohangdian { get; }
        public double LFmubiaojuli { get; }
        public double LFzhuanxiangduojiao { get; }
        public double LFfuyangduoliang { get; }
        public double LFzhutuidianjizhuansu { get; }
        public double LFzhukongwendu { get; }
        public double LFcangneiyali { get; }
        public double LFctdyandu { get; }
        public double LFctdwendu { get; }
        public double LFctdshendu { get; }
        public double LFjilujindu { get; }
        public int LFgaojibengzhuansu { get; }
        public double LFdianya { get; }
        public double LFdianliu { get; }
        public double LFjingdu { get; }
        public double LFweidu { get; }
        public int LFyunxingshijian { get; }
        public int LFgongzuopoumian { get; }
        public int LFxiaohaodianliang { get; }
        public double LFshendu { get; }
        public double LFgaodu { get; }
        public int LFyuandianjuli { get; }
        /// <summary>
        /// The FLBBCD_ and BB3_ values are raw unsigned 16-bit counts (0–65535) from F2/F3 frames,
        /// stored as double without scaling. CTD_DO is scaled by 0.01.
        /// </summary>
        public double FLBBCD_695 { get; }
        public double FLBBCD_700 { get; }
        public double FLBBCD_460 { get; }
        public double BB3_470 { get; }
        public double BB3_530 { get; }
        public double BB3_650 { get; }
        public double SUNA { get; }
        public double CTD_DO { get; }
        /// <summary>
        /// LT flags come from F2/F3 frames. The first nine are true when their bit is 1. LTctddo
        /// through LTmr are inverted (true when the bit is 0) and are also set again by F4 frames.
        /// </summary>
        public bool LTyouxianxiazai { get; }
        public bool LTchujibengzhuansu { get; }
        public bool LTpashengbaohu { get; }
        public bool LThuishoubaohu { get; }
        public bool LTpaozaibaohu { get; }
        public bool LTpaozaizhuangtai { get; }
        public bool LTyingjianbaohu { get; }
        public bool LTzhuanxiangduojiao { get; }
        public bool LTfuyangduoliang { get; }
        public bool LTctddo { get; }
        public bool LTflbbcd { get; }
        public bool LTbb3 { get; }
        public bool LTsuna { get; }
        public bool LTmr { get; }
        /// <summary>
        /// SF fields are decoded only from F4 frames; they feed SFnowarning_withoutGunFuZi and
        /// GetGliderStatusFromSf.
        /// </summary>
        public string SFdangqianshijian { get; }
        public int SFqianpoumianyunxingshijian { get; }
        public int SFgongzuopoumian { get; }
        public double SFdianya { get; }
        public double SFxiaohaodianliang { get; }
        public double SFmubiaohangxiang { get; }
        public double SFmubiaoshendu { get; }
        public double SFcangneiyali { get; }
        public double SFjingdu { get; }
        public double SFweidu { get; }
        public double SFqianpoumianxiahuafuyang { get; }
        public double SFqianpoumianshanghuafuyang { get; }
        public string SFgongzuomoshi { get; }
        public string SFkongzhimoshi { get; }
        public int SFqianpoumianzuidashendu { get; }
        public int SFqianpoumianzuidigaodu { get; }
        public bool SFnowarning_withoutGunFuZi { get; }
        /// <summary>
        /// BH fields are decoded only from D8 frames. Unlike WS and ES, their flag bits are true
        /// when set to 1. The numeric fields are limits, scaled as shown where they are decoded.
        /// </summary>
        public double BHdianyaxiaxian { get; }
        public double BHdianliushangxian { get; }
        public double BHshendushangxian { get; }
        public int BHgaoduxiaxian { get; }
        public int BHshengjiangsudumen { get; }
        public double BHzuidakongzhibanjing { get; }
        public int BHpoumianyunxingshijianshangxian { get; }
        public int BHzongyunxingshijianshangxian { get; }
        public bool BHbb3 { get; }
        public bool BHsuna { get; }
        public bool BHmr { get; }
        public bool BHctddo { get; }
        public bool BHflbbcd { get; }
        public bool BHchaochuzuidahangxingbanjing { get; }
        public bool BHpoumianyunxingshijianchaoshi { get; }
        public bool BHzongyunxingshijianchaoshi { get; }
        public bool BHgaoduguodi { get; }
        public bool BHshengjiangsuduman { get; }
        public bool BHdianyadi { get; }
        public string BHdianyadipasheng { get; }
        public bool BHshenduguoda { get; }
        public string BHshenduguodapasheng { get; }
        public bool BHdianliuguoda { get; }
        /// <summary>
        /// Oil amounts are single unsigned bytes (0–255) decoded only from D2 frames.
        /// </summary>
        public int OilXiaQianHuiYouLiang { get; }
        public int OilYiCiPaiYouLiang { get; }
        public int OilErCiPaiYouLiang { get; }
        public int OilGPSChongDingWeiHuiYouLiang { get; }
        /// <summary>
        /// Decodes everything in one pass; there is no separate parse call. The offsets are
        /// character positions in the cleaned string, so character 2k starts byte k. A null
        /// argument throws NullReferenceException at the first call on it. Exceptions in the F2/F3
        /// and F4 branches reach the caller, while the D8 and D2 branches catch them and show a
        /// message box. Unrecognised text falls to the last branch, which throws only if it is
        /// shorter than 12 characters.
        /// </summary>
        public Translator(string str) {
            // All spaces are removed, not just outer ones, so "A5 5A 59 …" and "A55A59…" give the
            // same text. Trim then removes other outer whitespace, such as a trailing newline,
            // which would otherwise change the length the branches test.
            string s = str.Replace(" ", "").Trim();
            // 178 hex characters is 89 bytes, which is 0x59, the length byte in the header. The
            // header test upper-cases, so lower-case input is accepted here, but text taken
            // from s (such as FrameFlag) keeps the original case.
            if (s.Length == 178 &&
                (s.Substring(0, 6).ToUpper().Equals("A55A59")) &&
                (s.Substring(10, 2).ToUpper().Equals("F2") || (s.Substring(10, 2).ToUpper().Equals("F3")))
            ) {
                // HexString2BinString turns two hex digits into eight '0'/'1' characters, most
                // significant first, so Substring(7, 1) is bit 0 and Substring(0, 1) is bit 7. For
                // example, "A5" gives "10100101": index 0 is '1', index 1 is '0' and index 7 is
                // '1'. The byte at characters 30–31 supplies eight PS flags. The blocks are
                // ordered by flag, not by byte, and each reads s directly, so their order does not
                // matter.
                string PS_B11 = this.HexString2BinString(s.Substring(30, 2)).Substring(7, 1);
                if (PS_B11.Equals("1")) {
                    this.PSpaozai = true;
                } else if (PS_B11.Equals("0")) {
                    this.PSpaozai = false;
                }
                // The byte at characters 32–33 supplies eight more PS flags, one for each index
                // from 0 to 7 of its binary string.
                string PS_B12 = this.HexString2BinString(s.Substring(32, 2)).Substring(6, 1);
                if (PS_B12.Equals("1")) {
                    this.PSyixingtongxun = true;
                } else if (PS_B12.Equals("0")) {
                    this.PSyixingtongxun = false;
                }
                string PS_B13 = this.HexString2BinString(s.Substring(36, 2)).Substring(5, 1);
                if (PS_B13.Equals("1")) {
                    this.PSctddo = true;
                } else if (PS_B13.Equals("0")) {
                    this.PSctddo = false;
                }
                string PS_B14 = this.HexString2BinString(s.Substring(30, 2)).Substring(6, 1);
                if (PS_B14.Equals("1")) {
                    this.PSfuyangdianji = true;
                } else if (PS_B14.Equals("0")) {
                    this.PSfuyangdianji = false;
                }
                string PS_B15 = this.HexString2BinString(s.Substring(32, 2)).Substring(5, 1);
                if (PS_B15.Equals("1")) {
                    this.PStianxianqiehuan = true;
                } else if (PS_B15.Equals("0")) {
                    this.PStianxianqiehuan = false;
                }
                string PS_B16 = this.HexString2BinString(s.Substring(32, 2)).Substring(1, 1);
                if (PS_B16.Equals("1")) {
                    this.PS_FLBBCD = true;
                } else if (PS_B16.Equals("0")) {
                    this.PS_FLBBCD = false;
                }
                string PS_B17 = this.HexString2BinString(s.Substring(30, 2)).Substring(5, 1);
                if (PS_B17.Equals("1")) {
                    this.PSgunzhuandianji = true;
                } else if (PS_B17.Equals("0")) {
                    this.PSgunzhuandianji = false;
                }
                string PS_B18 = this.HexString2BinString(s.Substring(32, 2)).Substring(4, 1);
                if (PS_B18.Equals("1")) {
                    this.PSwuxiandiantongxun = true;
                } else if (PS_B18.Equals("0")) {
                    this.PSwuxiandiantongxun = false;
                }
                string PS_B19 = this.HexString2BinString(s.Substring(32, 2)).Substring(0, 1);
                if (PS_B19.Equals("1")) {
                    this.PS_BB3 = true;
                } else if (PS_B19.Equals("0")) {
                    this.PS_BB3 = false;
                }
                string PS_B20 = this.HexString2BinString(s.Substring(30, 2)).Substring(4, 1);
                if (PS_B20.Equals("1")) {
                    this.PStuijindianji = true;
                } else if (PS_B20.Equals("0")) {
                    this.PStuijindianji = false;
                }
                string PS_B21 = this.HexString2BinString(s.Substring(32, 2)).Substring(3, 1);
                if (PS_B21.Equals("1")) {
                    this.PSshenduchuanganqi = true;
                } else if (PS_B21.Equals("0")) {
                    this.PSshenduchuanganqi = false;
                }
                // The byte at characters 34–35 supplies six PS flags from indexes 2 to 7; indexes
                // 0 and 1 of that byte are not read.
                string PS_B22 = this.HexString2BinString(s.Substring(34, 2)).Substring(7, 1);
                if (PS_B22.Equals("1")) {
                    this.PS_SUNA = true;
                } else if (PS_B22.Equals("0")) {
                    this.PS_SUNA = false;
                }
                string PS_B23 = this.HexString2BinString(s.Substring(30, 2)).Substring(3, 1);
                // This switch behaves like the if/else chains around it: '1' sets true and '0'
                // sets false. The default case is never reached, because HexString2BinString
                // outputs only '0' and '1', so Substring either returns one of them or throws.
                switch (PS_B23) {
                    case "1":
                        this.PSgaojizengyabeng = true;
                        break;
                    case "0":
                        this.PSgaojizengyabeng = false;
                        break;
                    default:
                        break;
                }
                string PS_B24 = this.HexString2BinString(s.Substring(32, 2)).Substring(2, 1);
                if (PS_B24.Equals("1")) {
                    this.PSgaoduji = true;
                } else if (PS_B24.Equals("0")) {
                    this.PSgaoduji = false;
                }
                string PS_B25 = this.HexString2BinString(s.Substring(34, 2)).Substring(6, 1);
                if (PS_B25.Equals("1")) {
                    this.PSmrgongdian = true;
                } else if (PS_B25.Equals("0")) {
                    this.PSmrgongdian = false;
                }
                string PS_B26 = this.HexString2BinString(s.Substring(30, 2)).Substring(2, 1);
                if (PS_B26.Equals("1")) {
                    this.PSchujizengyabeng = true;
                } else if (PS_B26.Equals("0")) {
                    this.PSchujizengyabeng = false;
                }
                // The byte at characters 36–37 supplies four PS flags from indexes 4 to 7; its
                // indexes 0 to 3 are not read.
                string PS_B27 = this.HexString2BinString(s.Substring(36, 2)).Substring(7, 1);
                switch (PS_B27) {
                    case "1":
                        this.PSneibu5V = true;
                        break;
                    case "0":
                        this.PSneibu5V = false;
                        break;
                    default:
                        break;
                }
                string PS_B28 = this.HexString2BinString(s.Substring(36, 2)).Substring(4, 1);
                if (PS_B28.Equals("1")) {
                    this.PSmrsampling = true;
                } else if (PS_B28.Equals("0")) {
                    this.PSmrsampling = false;
                }
                string PS_B29 = this.HexString2BinString(s.Substring(30, 2)).Substring(1, 1);
                switch (PS_B29) {
                    case "1":
                        this.PSdiancifa = true;
                        break;
                    case "0":
                        this.PSdiancifa = false;
                        break;
                    default:
                        break;
                }
                string PS_B30 = this.HexString2BinString(s.Substring(36, 2)).Substring(6, 1);
                switch (PS_B30) {
                    case "1":
                        this.PSwaibu5V = true;
                        break;
                    case "0":
                        this.PSwaibu5V = false;
                        break;
                    default:
                        break;
                }
                string PS_B31 = this.HexString2BinString(s.Substring(30, 2)).Substring(0, 1);
                if (PS_B31.Equals("1")) {
                    this.PS_24V_7 = true;
                } else if (PS_B31.Equals("0")) {
                    this.PS_24V_7 = false;
                }
                string PS_B32 = this.HexString2BinString(s.Substring(32, 2)).Substring(7, 1);
                if (PS_B32.Equals("1")) {
                    this.PS_24V_8 = true;
                } else if (PS_B32.Equals("0")) {
                    this.PS_24V_8 = false;
                }
                string PS_B33 = this.HexString2BinString(s.Substring(34, 2)).Substring(5, 1);
                if (PS_B33.Equals("1")) {
                    this.PS_24V_18 = true;
                } else if (PS_B33.Equals("0")) {
                    this.PS_24V_18 = false;
                }
                string PS_B34 = this.HexString2BinString(s.Substring(34, 2)).Substring(4, 1);
                if (PS_B34.Equals("1")) {
                    this.PS_24V_19 = true;
                } else if (PS_B34.Equals("0")) {
                    this.PS_24V_19 = false;
                }
                string PS_B35 = this.HexString2BinString(s.Substring(34, 2)).Substring(3, 1);
                if (PS_B35.Equals("1")) {
                    this.PS_24V_20 = true;
                } else if (PS_B35.Equals("0")) {
                    this.PS_24V_20 = false;
                }
                string PS_B36 = this.HexString2BinString(s.Substring(34, 2)).Substring(2, 1);
                if (PS_B36.Equals("1")) {
                    this.PS_24V_21 = true;
                } else if (PS_B36.Equals("0")) {
                    this.PS_24V_21 = false;
                }
                // From here the sense is inverted: a 0 bit makes the WS property true. The byte at
                // characters 38–39 holds eight WS flags. The byte at 40–41 holds seven more, and
                // its index 0 is not read.
                string WS_B11 = this.HexString2BinString(s.Substring(38, 2)).Substring(7, 1);
                if (WS_B11.Equals("0")) {
                    this.WSzhukongjisuanji = true;
                } else if (WS_B11.Equals("1")) {
                    this.WSzhukongjisuanji = false;
                }
                string WS_B12 = this.HexString2BinString(s.Substring(38, 2)).Substring(2, 1);
                if (WS_B12.Equals("0")) {
                    this.WSzhenkongduchuanganqi = true;
                } else if (WS_B12.Equals("1")) {
                    this.WSzhenkongduchuanganqi = false;
                }
                string WS_B13 = this.HexString2BinString(s.Substring(40, 2)).Substring(5, 1);
                if (WS_B13.Equals("0")) {
                    this.WSzhutuidianji = true;
                } else if (WS_B13.Equals("1")) {
                    this.WSzhutuidianji = false;
                }
                string WS_B14 = this.HexString2BinString(s.Substring(38, 2)).Substring(6, 1);
                if (WS_B14.Equals("0")) {
                    this.WSdianziluopan = true;
                } else if (WS_B14.Equals("1")) {
                    this.WSdianziluopan = false;
                }
                string WS_B15 = this.HexString2BinString(s.Substring(38, 2)).Substring(1, 1);
                if (WS_B15.Equals("0")) {
                    this.WS_CTD_DO = true;
                } else if (WS_B15.Equals("1")) {
                    this.WS_CTD_DO = false;
                }
                string WS_B16 = this.HexString2BinString(s.Substring(40, 2)).Substring(4, 1);
                if (WS_B16.Equals("0")) {
                    this.WSgaoyabeng = true;
                } else if (WS_B16.Equals("1")) {
                    this.WSgaoyabeng = false;
                }
                string WS_B17 = this.HexString2BinString(s.Substring(38, 2)).Substring(5, 1);
                if (WS_B17.Equals("0")) {
                    this.WSgaoduji = true;
                } else if (WS_B17.Equals("1")) {
                    this.WSgaoduji = false;
                }
                string WS_B18 = this.HexString2BinString(s.Substring(38, 2)).Substring(0, 1);
                if (WS_B18.Equals("0")) {
                    this.WSyounangxitong = true;
                } else if (WS_B18.Equals("1")) {
                    this.WSyounangxitong = false;
                }
                string WS_B19 = this.HexString2BinString(s.Substring(40, 2)).Substring(3, 1);
                if (WS_B19.Equals("0")) {
                    this.WSyounangdianweiji = true;
                } else if (WS_B19.Equals("1")) {
                    this.WSyounangdianweiji = false;
                }
                string WS_B20 = this.HexString2BinString(s.Substring(38, 2)).Substring(4, 1);
                if (WS_B20.Equals("0")) {
                    this.WSyixingtongxun = true;
                } else if (WS_B20.Equals("1")) {
                    this.WSyixingtongxun = false;
                }
                string WS_B21 = this.HexString2BinString(s.Substring(40, 2)).Substring(7, 1);
                if (WS_B21.Equals("0")) {
                    this.WSfuyangdianji = true;
                } else if (WS_B21.Equals("1")) {
                    this.WSfuyangdianji = false;
                }
                string WS_B22 = this.HexString2BinString(s.Substring(40, 2)).Substring(2, 1);
                if (WS_B22.Equals("0")) {
                    this.WSfuyangdianweiji = true;
                } else if (WS_B22.Equals("1")) {
                    this.WSfuyangdianweiji = false;
                }
                string WS_B23 = this.HexString2BinString(s.Substring(38, 2)).Substring(3, 1);
                if (WS_B23.Equals("0")) {
                    this.WSgps = true;
                } else if (WS_B23.Equals("1")) {
                    this.WSgps = false;
                }
                string WS_B24 = this.HexString2BinString(s.Substring(40, 2)).Substring(6, 1);
                if (WS_B24.Equals("0")) {
                    this.WSgunzhuandianji = true;
                } else if (WS_B24.Equals("1")) {
                    this.WSgunzhuandianji = false;
                }
                string WS_B25 = this.HexString2BinString(s.Substring(40, 2)).Substring(1, 1);
                if (WS_B25.Equals("0")) {
                    this.WSgunzhuandianweiji = true;
                } else if (WS_B25.Equals("1")) {
                    this.WSgunzhuandianweiji = false;
                }
                // ES flags use the same inverted sense. The byte at characters 42–43 is read from
                // index 7 down to index 0, so its eight flags run from the least significant bit
                // upward.
                string ES_B11 = this.HexString2BinString(s.Substring(42, 2)).Substring(7, 1);
                if (ES_B11.Equals("0")) {
                    this.ES24Vdianya = true;
                } else if (ES_B11.Equals("1")) {
                    this.ES24Vdianya = false;
                }
                string ES_B12 = this.HexString2BinString(s.Substring(42, 2)).Substring(6, 1);
                if (ES_B12.Equals("0")) {
                    this.ES24Vdianliu = true;
                } else if (ES_B12.Equals("1")) {
                    this.ES24Vdianliu = false;
                }
                string ES_B13 = this.HexString2BinString(s.Substring(42, 2)).Substring(5, 1);
                if (ES_B13.Equals("0")) {
                    this.EScangneiyali = true;
                } else if (ES_B13.Equals("1")) {
                    this.EScangneiyali = false;
                }
                string ES_B14 = this.HexString2BinString(s.Substring(42, 2)).Substring(4, 1);
                if (ES_B14.Equals("0")) {
                    this.ESzitaichaoxian = true;
                } else if (ES_B14.Equals("1")) {
                    this.ESzitaichaoxian = false;
                }
                string ES_B15 = this.HexString2BinString(s.Substring(42, 2)).Substring(3, 1);
                if (ES_B15.Equals("0")) {
                    this.ESshenduyichang = true;
                } else if (ES_B15.Equals("1")) {
                    this.ESshenduyichang = false;
                }
                string ES_B16 = this.HexString2BinString(s.Substring(42, 2)).Substring(2, 1);
                if (ES_B16.Equals("0")) {
                    this.ESgaoduyichang = true;
                } else if (ES_B16.Equals("1")) {
                    this.ESgaoduyichang = false;
                }
                string ES_B17 = this.HexString2BinString(s.Substring(42, 2)).Substring(1, 1);
                if (ES_B17.Equals("0")) {
                    this.ESshengjiangsuduman = true;
                } else if (ES_B17.Equals("1")) {
                    this.ESshengjiangsuduman = false;
                }
                string ES_B18 = this.HexString2BinString(s.Substring(42, 2)).Substring(0, 1);
                if (ES_B18.Equals("0")) {
                    this.ESdianjichaoxian = true;
                } else if (ES_B18.Equals("1")) {
                    this.ESdianjichaoxian = false;
                }
                // The byte at characters 44–45 carries the second eight ES flags in the same order
                // as the first byte.
                string ES_B21 = this.HexString2BinString(s.Substring(44, 2)).Substring(7, 1);
                if (ES_B21.Equals("0")) {
                    this.ESzuidabanjing = true;
                } else if (ES_B21.Equals("1")) {
                    this.ESzuidabanjing = false;
                }
                string ES_B22 = this.HexString2BinString(s.Substring(44, 2)).Substring(6, 1);
                if (ES_B22.Equals("0")) {
                    this.ESpaomianchaoshi = true;
                } else if (ES_B22.Equals("1")) {
                    this.ESpaomianchaoshi = false;
                }
                string ES_B23 = this.HexString2BinString(s.Substring(44, 2)).Substring(5, 1);
                if (ES_B23.Equals("0")) {
                    this.ESxuhangchaoshi = true;
                } else if (ES_B23.Equals("1")) {
                    this.ESxuhangchaoshi = false;
                }
                string ES_B24 = this.HexString2BinString(s.Substring(44, 2)).Substring(4, 1);
                if (ES_B24.Equals("0")) {
                    this.ESloushuizhuangtai = true;
                } else if (ES_B24.Equals("1")) {
                    this.ESloushuizhuangtai = false;
                }
                string ES_B25 = this.HexString2BinString(s.Substring(44, 2)).Substring(3, 1);
                if (ES_B25.Equals("0")) {
                    this.EShangxingjieshu = true;
                } else if (ES_B25.Equals("1")) {
                    this.EShangxingjieshu = false;
                }
                string ES_B26 = this.HexString2BinString(s.Substring(44, 2)).Substring(2, 1);
                if (ES_B26.Equals("0")) {
                    this.ESgaoyabengchaoshi = true;
                } else if (ES_B26.Equals("1")) {
                    this.ESgaoyabengchaoshi = false;
                }
                string ES_B27 = this.HexString2BinString(s.Substring(44, 2)).Substring(1, 1);
                if (ES_B27.Equals("0")) {
                    this.ESfuyangchaoshi = true;
                } else if (ES_B27.Equals("1")) {
                    this.ESfuyangchaoshi = false;
                }
                string ES_B28 = this.HexString2BinString(s.Substring(44, 2)).Substring(0, 1);
                if (ES_B28.Equals("0")) {
                    this.ESgunzhuanchaoshi = true;
                } else if (ES_B28.Equals("1")) {
                    this.ESgunzhuanchaoshi = false;
                }
                // Because the header test already matched "A55A59", this is always "59" in this
                // branch; it is stored here rather than checked again.
                this.LenthHex = s.Substring(4, 2).ToUpper();
                // Characters 46 and 47 are the two hex digits of one byte, read one digit at a
                // time. HexString2BinString of a single digit returns four binary characters, and
                // Substring(2, 2) keeps that digit's two low bits. For "12", digit '2' gives
                // "0010" and so the "10" case; digit '1' (read for the control mode next) gives
                // "0001" and the "01" case. The value "11" matches no case and leaves the text
                // null.
                string LF_power28B11 = this.HexString2BinString(s.Substring(47, 1)).Substring(2, 2);
                switch (LF_power28B11) {
                    case "00":
                        this.LFgongzuomoshi = "甲板模式";
                        break;
                    case "01":
                        this.LFgongzuomoshi = "水面模式";
                        break;
                    case "10":
                        this.LFgongzuomoshi = "潜航模式";
                        break;
                    default:
                        break;
                }
                // The high digit of the same byte gives the control mode by the same two-bit rule.
                // So the byte's bits 4–5 hold the control mode and bits 0–1 the work mode, while
                // bits 2–3 and 6–7 are ignored.
                string LF_power28B12 = this.HexString2BinString(s.Substring(46, 1)).Substring(2, 2);
                switch (LF_power28B12) {
                    case "00":
                        this.LFkongzhimoshi = "正常";
                        break;
                    case "01":
                        this.LFkongzhimoshi = "校准";
                        break;
                    case "10":
                        this.LFkongzhimoshi = "保护状态";
                        break;
                    default:
                        break;
                }
                // Voltage is one unsigned byte in tenths plus an offset of 10. For example, "8C"
                // is 140, giving 14.0 + 10.0 = 24.0, so the range is 10.0 to 35.5. Dividing by
                // 10.0 rather than 10 keeps the division in floating point.
                this.LFdianya = Convert.ToInt32(s.Substring(24, 2), 16) / 10.0 + 10.0;
                // Current is one byte in steps of 0.2, so "32" (50) gives 10.0 and the maximum is
                // 51.0.
                this.LFdianliu = Convert.ToInt32(s.Substring(26, 2), 16) * 0.2;
                // A raw unsigned byte, stored with no scaling.
                this.LFxiaohaodianliang = Convert.ToInt32(s.Substring(28, 2), 16);
                // Depth is a 16-bit little-endian value in tenths, written as low byte × 0.1 plus
                // high byte × 25.6 (256 × 0.1). With "E8" at 80 and "03" at 82: 232 × 0.1 + 3 ×
                // 25.6 = 23.2 + 76.8 = 100.0. This is the same as 0x03E8 = 1000 × 0.1.
                this.LFshendu = Convert.ToInt32(s.Substring(80, 2), 16) * 0.1 + Convert.ToInt32(s.Substring(82, 2), 16) * 25.6;
                // One unsigned byte with no scaling, stored as double.
                this.LFgaodu = Convert.ToInt32(s.Substring(84, 2), 16);
                // Heading is a signed 16-bit little-endian value in tenths. The high byte
                // (characters 88–89) is placed first so that Convert.ToInt32 reads the pair in the
                // right order. A high byte of 128 or more marks a negative number, corrected by
                // subtracting 65536. For example, "84","03" gives 0x0384 = 900, so 90.0; "7C","FC"
                // gives 0xFC7C = 64636 − 65536 = −900, so −90.0.
                if (Convert.ToInt32(s.Substring(88, 2), 16) < 128) {
                    this.LFhangxiang = Convert.ToInt32((s.Substring(88, 2) + s.Substring(86, 2)), 16) * 0.1;
                }
                else {
                    this.LFhangxiang = (Convert.ToInt32((s.Substring(88, 2) + s.Substring(86, 2)), 16) - 65536) * 0.1;
                }
                // A single-byte signed value: a byte of 128 or more is negative, and subtracting
                // 256 gives its two's complement value. "F0" (240) becomes −16, while "10" stays
                // 16. No scaling is applied.
                if (Convert.ToInt32(s.Substring(90, 2), 16) < 128) {
                    this.LFzongyao = Convert.ToDouble(Convert.ToInt32(s.Substring(90, 2), 16));
                }
                else {
                    this.LFzongyao = Convert.ToDouble(Convert.ToInt32(s.Substring(90, 2), 16) - 256);
                }
                // Same single-byte signed rule as the value before it.
                if (Convert.ToInt32(s.Substring(92, 2), 16) < 128) {
                    this.LFhengyao = Convert.ToDouble(Convert.ToInt32(s.Substring(92, 2), 16));
                }
                else {
                    this.LFhengyao = Convert.ToDouble(Convert.ToInt32(s.Substring(92, 2), 16) - 256);
                }
                // Unsigned 16-bit little-endian in tenths, so it cannot be negative; "E8","03"
                // gives 100.0.
                this.LFmubiaoshendu = Convert.ToInt32((s.Substring(106, 2) + s.Substring(104, 2)), 16) * 0.1;
                // A 16-bit little-endian count of hundreds: low byte × 100 plus high byte × 25600.
                // "0A" and "01" give 1000 + 25600 = 26600, which equals 0x010A = 266 × 100. The
                // largest value, 65535 × 100, still fits in an int.
                this.LFyuandianjuli = Convert.ToInt32(s.Substring(48, 2), 16) * 100 + 25600 * Convert.ToInt32(s.Substring(50, 2), 16);
                if (Convert.ToInt32(s.Substring(102, 2), 16) < 128) {
                    this.LFmubiaohangxiang = Convert.ToDouble(Convert.ToInt32((s.Substring(102, 2) + s.Substring(100, 2)), 16)) * 0.1;
                }
                else {
                    this.LFmubiaohangxiang = (Convert.ToDouble(Convert.ToInt32((s.Substring(102, 2) + s.Substring(100, 2)), 16)) - 65536) * 0.1;
                }
                // An unsigned byte stored as double, with no scaling.
                this.LFmubiaohangdian = Convert.ToInt32(s.Substring(98, 2), 16);
                // Signed 16-bit little-endian in hundreds. "FF","FF" gives 65535 − 65536 = −1, so
                // −100; "0A","00" gives 1000.
                if (Convert.ToInt32(s.Substring(110, 2), 16) < 128) {
                    this.LFmubiaojuli = Convert.ToDouble(Convert.ToInt32((s.Substring(110, 2) + s.Substring(108, 2)), 16)) * 100;
                }
                else {
                    this.LFmubiaojuli = (Convert.ToDouble(Convert.ToInt32((s.Substring(110, 2) + s.Substring(108, 2)), 16))
                        - 65536) * 100;
                }
                // A signed single byte with no scaling, so the range is −128 to 127.
                if (Convert.ToInt32(s.Substring(56, 2), 16) < 128) {
                    this.LFzhuanxiangduojiao = Convert.ToDouble(Convert.ToInt32(s.Substring(56, 2), 16));
                }
                else {
                    this.LFzhuanxiangduojiao = Convert.ToDouble(Convert.ToInt32(s.Substring(56, 2), 16) - 256);
                }
                // Same signed-byte rule; here 256 is subtracted after the conversion to double,
                // with the same result.
                if (Convert.ToInt32(s.Substring(58, 2), 16) < 128) {
                    this.LFfuyangduoliang = Convert.ToDouble(Convert.ToInt32(s.Substring(58, 2), 16));
                }
                else {
                    this.LFfuyangduoliang = Convert.ToDouble(Convert.ToInt32(s.Substring(58, 2), 16)) - 256;
                }
                // Unsigned 16-bit little-endian (0 to 65535), with no sign handling and no
                // scaling.
                this.LFzhutuidianjizhuansu = Convert.ToDouble(Convert.ToInt32((s.Substring(96, 2) + s.Substring(94, 2)), 16));
                // A signed single byte, so values run from −128 to 127.
                if (Convert.ToInt32(s.Substring(112, 2), 16) < 128) {
                    this.LFzhukongwendu = Convert.ToDouble(Convert.ToInt32(s.Substring(112, 2), 16));
                }
                else {
                    this.LFzhukongwendu = Convert.ToDouble(Convert.ToInt32(s.Substring(112, 2), 16) - 256);
                }
                // Half-unit steps: "C8" (200) gives 100.0.
                this.LFcangneiyali = Convert.ToInt32(s.Substring(114, 2), 16) * 0.5;
                // Longitude is four bytes stored least significant first at characters 64, 66, 68
                // and 70, and joined most significant first. Convert.ToInt32 in base 16 reads
                // eight digits as two's complement, so the value covers the full signed 32-bit
                // range. Dividing by 2^31 and multiplying by 180 maps it to −180 up to just under
                // 180. For example, "00","00","00","40" is 0x40000000, giving 0.5 × 180 = 90.0;
                // "C0" as the top byte gives −90.0.
                this.LFjingdu = ((Convert.ToDouble((Convert.ToInt32((s.Substring(70, 2) + s.Substring(68, 2)
                    + s.Substring(66, 2) + s.Substring(64, 2)), 16)))) / 2147483648) * 180;
                // Latitude uses the same four-byte encoding and the same factor of 180 as
                // longitude, taken from characters 72 to 79.
                this.LFweidu = ((Convert.ToDouble((Convert.ToInt32((s.Substring(78, 2) + s.Substring(76, 2)
                    + s.Substring(74, 2) + s.Substring(72, 2)), 16)))) / 2147483648) * 180;
                // Unsigned 16-bit little-endian: low byte plus 256 × high byte, so "05","01" gives
                // 261.
                this.LFgongzuopoumian = Convert.ToInt32(s.Substring(20, 2), 16) + 256 * Convert.ToInt32(s.Substring(22, 2), 16);
                // A 16-bit little-endian value in tens: low × 10 + high × 2560. "2C","01" gives
                // 440 + 2560 = 3000, which is 0x012C = 300 × 10.
                this.LFyunxingshijian = Convert.ToInt32(s.Substring(52, 2), 16) * 10 + 2560 * Convert.ToInt32(s.Substring(54, 2), 16);
                // Day, hour, minute and second are separate bytes; values outside a normal clock
                // range are stored as received.
                this.Day = Convert.ToInt32(s.Substring(12, 2), 16);
                this.Hour = Convert.ToInt32(s.Substring(14, 2), 16);
                this.Minutes = Convert.ToInt32(s.Substring(16, 2), 16);
                this.Sencond = Convert.ToInt32(s.Substring(18, 2), 16);
                // Builds a fixed-width string: the day padded to three digits, the literal day
                // marker, then two-digit hour, minute and second. For example, 5, 3, 7 and 9 give
                // "005", the marker, then "03:07:09". A day above 999, or any other part above 99,
                // only makes the string longer.
                this.LFdangqianshijian = Day.ToString("D3") + "天" + Hour.ToString("D2") + ":" + Minutes.ToString("D2") + ":" + Sencond.ToString("D2");
                this.LFcangneiyali = Convert.ToInt32(s.Substring(114, 2), 16) * 0.5;
                // A 16-bit little-endian value scaled by 0.0001, written as low × 0.0001 + high ×
                // 0.0256. "39","30" gives 57 × 0.0001 + 48 × 0.0256 = 1.2345, which is 0x3039 =
                // 12345 × 0.0001.
                this.LFctdyandu = Convert.ToInt32(s.Substring(116, 2), 16) * 0.0001 + Convert.ToInt32(s.Substring(118, 2), 16) * 0.0256;
                // A 16-bit little-endian value in thousandths with an offset of −10: low × 0.001 −
                // 10 + high × 0.256. "10","61" gives 0.016 − 10 + 24.832 = 14.848, which is 0x6110
                // = 24848 × 0.001 − 10. The lowest possible value is −10.0.
                this.LFctdwendu = Convert.ToInt32(s.Substring(120, 2), 16) * 0.001 - 10 + Convert.ToInt32(s.Substring(122, 2), 16) * 0.256;
                // A 16-bit little-endian value in steps of 0.05, where high byte × 12.8 equals 256
                // × 0.05; "C8","00" gives 10.0.
                this.LFctdshendu = Convert.ToInt32(s.Substring(124, 2), 16) * 0.05 + Convert.ToInt32(s.Substring(126, 2), 16) * 12.8;
                // A raw byte from characters 128–129, with no scaling.
                this.LFjilujindu = Convert.ToInt32(s.Substring(128, 2), 16);
                this.LFyounangyouliang = Convert.ToInt32(s.Substring(136, 2), 16);
                // Unsigned 16-bit little-endian from characters 132 and 134. The bytes next to it,
                // at 130 and 136, hold the phase code and LFyounangyouliang.
                this.LFgaojibengzhuansu = Convert.ToInt32(s.Substring(132, 2), 16) + 256 * Convert.ToInt32(s.Substring(134, 2), 16);
                if (Convert.ToInt32(s.Substring(112, 2), 16) < 128) {
                    this.LFzhukongwendu = Convert.ToDouble(Convert.ToInt32(s.Substring(112, 2), 16));
                }
                else {
                    this.LFzhukongwendu = Convert.ToDouble(Convert.ToInt32(s.Substring(112, 2), 16) - 256);
                }
                // The phase code is upper-cased and matched as text against upper-case hex, so
                // "0b" matches "0B". Any code not listed leaves LFqianhangjieduan null.
                string qianhangjieduanCode = s.Substring(130, 2).ToUpper();
                switch (qianhangjieduanCode) {
                    case "00":
                        this.LFqianhangjieduan = "未启动";
                        break;
                    case "01":
                        this.LFqianhangjieduan = "传感器上电";
                        break;
                    case "06":
                        this.LFqianhangjieduan = "传感器检测";
                        break;
                    case "0B":
                        this.LFqianhangjieduan = "电机上电";
                        break;
                    case "10":
                        this.LFqianhangjieduan = "电机状态检测";
                        break;
                    case "15":
                        this.LFqianhangjieduan = "GPS状态检测";
                        break;
                    case "1A":
                        this.LFqianhangjieduan = "告警状态检测";
                        break;
                    case "1C":
                        this.LFqianhangjieduan = "下潜判断";
                        break;
                    case "1E":
                        this.LFqianhangjieduan = "GPS重定位";
                        break;
                    case "20":
                        this.LFqianhangjieduan = "水面航行";
                        break;
                    case "22":
                        this.LFqianhangjieduan = "下潜俯仰调整";
                        break;
                    case "24":
                        this.LFqianhangjieduan = "开启油馕回油";
                        break;
                    case "29":
                        this.LFqianhangjieduan = "下潜滑翔阶段";
                        break;
                    case "2B":
                        this.LFqianhangjieduan = "水下定深航行";
                        break;
                    case "2E":
                        this.LFqianhangjieduan = "开启油馕排油";
                        break;
                    case "33":
                        this.LFqianhangjieduan = "上浮滑翔阶段";
                        break;
                    case "3D":
                        this.LFqianhangjieduan = "水面过渡阶段";
                        break;
                    case "42":
                        this.LFqianhangjieduan = "水面等待阶段";
                        break;
                    case "60":
                        this.LFqianhangjieduan = "抛载进行中";
                        break;
                    case "63":
                        this.LFqianhangjieduan = "启动失败";
                        break;
                }
                // Only the second digit of the byte at characters 8–9 is kept, so Gnumber is one
                // hex character; characters 6 to 8 are not read.
                this.Gnumber = s.Substring(9, 1);
                // FrameFlag keeps the input case, so it may be "f2" or "F2" even though the header
                // test ignored case.
                this.FrameFlag = s.Substring(10, 2);
                // Each optical value is an unsigned 16-bit little-endian pair, with the high byte
                // first in the joined text. The bytes from character 140 to 163 hold six such
                // pairs.
                this.FLBBCD_695 = Convert.ToInt32((s.Substring(142, 2) + s.Substring(140, 2)), 16);
                this.FLBBCD_700 = Convert.ToInt32((s.Substring(146, 2) + s.Substring(144, 2)), 16);
                this.FLBBCD_460 = Convert.ToInt32((s.Substring(150, 2) + s.Substring(148, 2)), 16);
                this.BB3_470 = Convert.ToInt32((s.Substring(154, 2) + s.Substring(152, 2)), 16);
                this.BB3_530 = Convert.ToInt32((s.Substring(158, 2) + s.Substring(156, 2)), 16);
                this.BB3_650 = Convert.ToInt32((s.Substring(162, 2) + s.Substring(160, 2)), 16);
                // Unsigned 16-bit in hundredths: "20","03" is 0x0320 = 800, giving 8.0. Characters
                // 164–171 and 176–177 are not read in this branch.
                this.CTD_DO = Convert.ToInt32((s.Substring(174, 2) + s.Substring(172, 2)), 16) * 0.01;
                // The byte at characters 60–61 carries four LT flags, each true when its bit is 1:
                // indexes 5 and 4 here, and 0 and 1 further on. Indexes 2, 3, 6 and 7 are not
                // read.
                string B11 = this.HexString2BinString(s.Substring(60, 2)).Substring(5, 1);
                if (B11.Equals("0")) {
                    this.LTyouxianxiazai = false;
                }
                else if (B11.Equals("1")) {
                    this.LTyouxianxiazai = true;
                }
                string b12 = this.HexString2BinString(s.Substring(60, 2)).Substring(4, 1);
                if (b12.Equals("0")) {
                    this.LTchujibengzhuansu = false;
                }
                else if (b12.Equals("1")) {
                    this.LTchujibengzhuansu = true;
                }
                // The byte at characters 62–63 carries seven flags at indexes 0 to 6, all true
                // when the bit is 1; index 7 is not read.
                string b16 = this.HexString2BinString(s.Substring(62, 2)).Substring(3, 1);
                switch (b16) {
                    case "1":
                        this.PrimerPumpControlStatus = true;
                        break;
                    case "0":
                        this.PrimerPumpControlStatus = false;
                        break;
                    default:
                        break;
                }
                string b17 = this.HexString2BinString(s.Substring(62, 2)).Substring(2, 1);
                switch (b17) {
                    case "1":
                        this.ProPumpControlStatus = true;
                        break;
                    case "0":
                        this.ProPumpControlStatus = false;
                        break;
                    default:
                        break;
                }
                string T1B15 = this.HexString2BinString(s.Substring(62, 2)).Substring(5, 1);
                switch (T1B15) {
                    case "1":
                        this.LTpashengbaohu = true;
                        break;
                    case "0":
                        this.LTpashengbaohu = false;
                        break;
                    default:
                        break;
                }
                string T1B14 = this.HexString2BinString(s.Substring(62, 2)).Substring(4, 1);
                switch (T1B14) {
                    case "1":
                        this.LThuishoubaohu = true;
                        break;
                    case "0":
                        this.LThuishoubaohu = false;
                        break;
                    default:
                        break;
                }
                string T1B11 = this.HexString2BinString(s.Substring(62, 2)).Substring(0, 1);
                switch (T1B11) {
                    case "1":
                        this.LTpaozaibaohu = true;
                        break;
                    case "0":
                        this.LTpaozaibaohu = false;
                        break;
                    default:
                        break;
                }
                string T1B12 = this.HexString2BinString(s.Substring(62, 2)).Substring(1, 1);
                switch (T1B12) {
                    case "1":
                        this.LTpaozaizhuangtai = true;
                        break;
                    case "0":
                        this.LTpaozaizhuangtai = false;
                        break;
                    default:
                        break;
                }
                string T1B16 = this.HexString2BinString(s.Substring(62, 2)).Substring(6, 1);
                switch (T1B16) {
                    case "1":
                        this.LTyingjianbaohu = true;
                        break;
                    case "0":
                        this.LTyingjianbaohu = false;
                        break;
                    default:
                        break;
                }
                string T1B13 = this.HexString2BinString(s.Substring(60, 2)).Substring(0, 1);
                switch (T1B13) {
                    case "1":
                        this.LTzhuanxiangduojiao = true;
                        break;
                    case "0":
                        this.LTzhuanxiangduojiao = false;
                        break;
                    default:
                        break;
                }
                string T1B17 = this.HexString2BinString(s.Substring(60, 2)).Substring(1, 1);
                switch (T1B17) {
                    case "1":
                        this.LTfuyangduoliang = true;
                        break;
                    case "0":
                        this.LTfuyangduoliang = false;
                        break;
                    default:
                        break;

                }
                // The byte at characters 138–139 is read with the opposite sense: a 0 bit sets the
                // LT property true. Indexes 7 down to 3 feed five flags, and an F4 frame sets the
                // same five from its byte at characters 74–75.
                string T2B17 = this.HexString2BinString(s.Substring(138, 2)).Substring(7, 1);
                switch (T2B17) {
                    case "1":
                        this.LTctddo = false;
                        break;
                    case "0":
                        this.LTctddo = true;
                        break;
                    default:
                        break;
                }
                string T2B16 = this.HexString2BinString(s.Substring(138, 2)).Substring(6, 1);
                switch (T2B16) {
                    case "1":
                        this.LTflbbcd = false;
                        break;
                    case "0":
                        this.LTflbbcd = true;
                        break;
                    default:
                        break;
                }
                string T2B15 = this.HexString2BinString(s.Substring(138, 2)).Substring(5, 1);
                switch (T2B15) {
                    case "1":
                        this.LTbb3 = false;
                        break;
                    case "0":
                        this.LTbb3 = true;
                        break;
                    default:
                        break;
                }
                string T2B14 = this.HexString2BinString(s.Substring(138, 2)).Substring(4, 1);
                switch (T2B14) {
                    case "1":
                        this.LTsuna = false;
                        break;
                    case "0":
                        this.LTsuna = true;
                        break;
                    default:
                        break;
                }
                string T2B13 = this.HexString2BinString(s.Substring(138, 2)).Substring(3, 1);
                switch (T2B13) {
                    case "1":
                        this.LTmr = false;
                        break;
                    case "0":
                        this.LTmr = true;
                        break;
                    default:
                        break;
                }
            }
            else if (s.Length == 78 && s.Substring(0, 6).ToUpper().Equals("A55A27") &&
                s.Substring(10, 2).ToUpper().Equals("F4")) {
                // F4 frames are 39 bytes (78 characters, 0x27). This branch uses the same clock,
                // voltage, mode and WS/ES rules as F2/F3, but at different offsets, and it fills
                // the SF fields. PS and LF fields stay at their defaults.
                this.LenthHex = s.Substring(4, 2).ToUpper();
                this.Day = Convert.ToInt32(s.Substring(12, 2), 16);
                this.Hour = Convert.ToInt32(s.Substring(14, 2), 16);
                this.Minutes = Convert.ToInt32(s.Substring(16, 2), 16);
                this.Sencond = Convert.ToInt32(s.Substring(18, 2), 16);
                // Same format as LFdangqianshijian, stored in the SF property.
                this.SFdangqianshijian = Day.ToString("D3") + "天" + Hour.ToString("D2") + ":" + Minutes.ToString("D2") + ":" + Sencond.ToString("D2");
                // Unsigned 16-bit little-endian, as for LFgongzuopoumian.
                this.SFgongzuopoumian = Convert.ToInt32(s.Substring(20, 2), 16) + 256 * Convert.ToInt32(s.Substring(22, 2), 16);
                // Longitude and latitude use the four-byte encoding described for LFjingdu, here
                // at characters 38–45 and 46–53.
                this.SFjingdu = ((Convert.ToDouble((Convert.ToInt32((s.Substring(44, 2) + s.Substring(42, 2)
                    + s.Substring(40, 2) + s.Substring(38, 2)), 16)))) / 2147483648) * 180;
                this.SFweidu = ((Convert.ToDouble((Convert.ToInt32((s.Substring(52, 2) + s.Substring(50, 2)
                    + s.Substring(48, 2) + s.Substring(46, 2)), 16)))) / 2147483648) * 180;
                // Same byte formula as LFdianya, so "8C" gives 24.0.
                this.SFdianya = Convert.ToInt32(s.Substring(24, 2), 16) / 10.0 + 10.0;
                // Stored as double but taken from one unsigned byte, so it is a whole number from
                // 0 to 255.
                this.SFxiaohaodianliang = Convert.ToInt32(s.Substring(26, 2), 16);
                // The byte at characters 36–37 holds both modes, as in the F2/F3 frame: the low
                // digit gives the work mode and the high digit the control mode, each from its two
                // low bits. The code "11" leaves SFgongzuomoshi null. A null mode then fails the
                // mode comparison in SFnowarning_withoutGunFuZi, and in GetGliderStatusFromSf when
                // mode checking is on.
                string sf_power28B1 = this.HexString2BinString(s.Substring(37, 1)).Substring(2, 2);
                switch (sf_power28B1) {
                    case "00":
                        this.SFgongzuomoshi = "甲板模式";
                        break;
                    case "01":
                        this.SFgongzuomoshi = "水面模式";
                        break;
                    case "10":
                        this.SFgongzuomoshi = "潜航模式";
                        break;
                    default:
                        break;
                }
                string sf_power28B2 = this.HexString2BinString(s.Substring(36, 1)).Substring(2, 2);
                switch (sf_power28B2) {
                    case "00":
                        this.SFkongzhimoshi = "正常";
                        break;
                    case "01":
                        this.SFkongzhimoshi = "校准";
                        break;
                    case "10":
                        this.SFkongzhimoshi = "保护状态";
                        break;
                    default:
                        break;
                }
                // Signed 16-bit little-endian in tenths, as for LFmubiaohangxiang.
                if (Convert.ToInt32(s.Substring(56, 2), 16) < 128) {
                    this.SFmubiaohangxiang = Convert.ToDouble(Convert.ToInt32((s.Substring(56, 2) + s.Substring(54, 2)), 16)) * 0.1;
                }
                else {
                    this.SFmubiaohangxiang = (Convert.ToDouble(Convert.ToInt32((s.Substring(56, 2) + s.Substring(54, 2)), 16)) - 65536) * 0.1;
                }
                // Unsigned 16-bit in tenths (0.0 to 6553.5). It is compared with 1000.0 for
                // SFnowarning_withoutGunFuZi and with MaxMuBiaoShenDu in GetGliderStatusFromSf.
                this.SFmubiaoshendu = Convert.ToInt32((s.Substring(60, 2) + s.Substring(58, 2)), 16) * 0.1;
                // Half-unit steps, as for LFcangneiyali.
                this.SFcangneiyali = Convert.ToInt32(s.Substring(62, 2), 16) * 0.5;
                // One byte in tens: "64" (100) gives 1000, so the range is 0 to 2550.
                this.SFqianpoumianzuidashendu = Convert.ToInt32(s.Substring(64, 2), 16) * 10;
                // A raw unsigned byte.
                this.SFqianpoumianzuidigaodu = Convert.ToInt32(s.Substring(66, 2), 16);
                // A signed single byte, with 256 subtracted for bytes of 128 or more; "E2" (226)
                // gives −30.
                if (Convert.ToInt32(s.Substring(68, 2), 16) < 128) {
                    this.SFqianpoumianxiahuafuyang = Convert.ToDouble(Convert.ToInt32(s.Substring(68, 2), 16));
                }
                else {
                    this.SFqianpoumianxiahuafuyang = Convert.ToDouble(Convert.ToInt32(s.Substring(68, 2), 16)) - 256;
                }
                if (Convert.ToInt32(s.Substring(70, 2), 16) < 128) {
                    this.SFqianpoumianshanghuafuyang = Convert.ToDouble(Convert.ToInt32(s.Substring(70, 2), 16));
                }
                else {
                    this.SFqianpoumianshanghuafuyang = Convert.ToDouble(Convert.ToInt32(s.Substring(70, 2), 16)) - 256;
                }
                // One byte in tens: "1E" (30) gives 300.
                this.SFqianpoumianyunxingshijian = Convert.ToInt32(s.Substring(72, 2), 16) * 10;
                // Same inverted five-flag layout as the F2/F3 byte at characters 138–139, here
                // taken from characters 74–75.
                string T2B17 = this.HexString2BinString(s.Substring(74, 2)).Substring(7, 1);
                switch (T2B17) {
                    case "1":
                        this.LTctddo = false;
                        break;
                    case "0":
                        this.LTctddo = true;
                        break;
                    default:
                        break;

                }
                string T2B16 = this.HexString2BinString(s.Substring(74, 2)).Substring(6, 1);
                switch (T2B16) {
                    case "1":
                        this.LTflbbcd = false;
                        break;
                    case "0":
                        this.LTflbbcd = true;
                        break;
                    default:
                        break;
                }
                string T2B15 = this.HexString2BinString(s.Substring(74, 2)).Substring(5, 1);
                switch (T2B15) {
                    case "1":
                        this.LTbb3 = false;
                        break;
                    case "0":
                        this.LTbb3 = true;
                        break;
                    default:
                        break;
                }
                string T2B14 = this.HexString2BinString(s.Substring(74, 2)).Substring(4, 1);
                switch (T2B14) {
                    case "1":
                        this.LTsuna = false;
                        break;
                    case "0":
                        this.LTsuna = true;
                        break;
                    default:
                        break;
                }
                string T2B13 = this.HexString2BinString(s.Substring(74, 2)).Substring(3, 1);
                switch (T2B13) {
                    case "1":
                        this.LTmr = false;
                        break;
                    case "0":
                        this.LTmr = true;
                        break;
                    default:
                        break;
                }
                // WS flags keep the same bit positions as in F2/F3 frames, moved to the bytes at
                // characters 28 and 30, and are still true when the bit is 0.
                string B11 = this.HexString2BinString(s.Substring(28, 2)).Substring(7, 1);
                if (B11.Equals("0")) {
                    this.WSzhukongjisuanji = true;
                }
                else if (B11.Equals("1")) {
                    this.WSzhukongjisuanji = false;
                }
                string B12 = this.HexString2BinString(s.Substring(28, 2)).Substring(2, 1);
                if (B12.Equals("0")) {
                    this.WSzhenkongduchuanganqi = true;
                }
                else if (B12.Equals("1")) {
                    this.WSzhenkongduchuanganqi = false;
                }
                string B13 = this.HexString2BinString(s.Substring(30, 2)).Substring(5, 1);
                if (B13.Equals("0")) {
                    this.WSzhutuidianji = true;
                }
                else if (B13.Equals("1")) {
                    this.WSzhutuidianji = false;
                }
                string B14 = this.HexString2BinString(s.Substring(28, 2)).Substring(6, 1);
                if (B14.Equals("0")) {
                    this.WSdianziluopan = true;
                }
                else if (B14.Equals("1")) {
                    this.WSdianziluopan = false;
                }
                string B15 = this.HexString2BinString(s.Substring(28, 2)).Substring(1, 1);
                if (B15.Equals("0")) {
                    this.WS_CTD_DO = true;
                }
                else if (B15.Equals("1")) {
                    this.WS_CTD_DO = false;
                }
                string B16 = this.HexString2BinString(s.Substring(30, 2)).Substring(4, 1);
                if (B16.Equals("0")) {
                    this.WSgaoyabeng = true;
                }
                else if (B16.Equals("1")) {
                    this.WSgaoyabeng = false;
                }
                string B17 = this.HexString2BinString(s.Substring(28, 2)).Substring(5, 1);
                if (B17.Equals("0")) {
                    this.WSgaoduji = true;
                }
                else if (B17.Equals("1")) {
                    this.WSgaoduji = false;
                }
                string B18 = this.HexString2BinString(s.Substring(28, 2)).Substring(0, 1);
                if (B18.Equals("0")) {
                    this.WSyounangxitong = true;
                }
                else if (B18.Equals("1")) {
                    this.WSyounangxitong = false;
                }
                string B19 = this.HexString2BinString(s.Substring(30, 2)).Substring(3, 1);
                if (B19.Equals("0")) {
                    this.WSyounangdianweiji = true;
                }
                else if (B19.Equals("1")) {
                    this.WSyounangdianweiji = false;
                }
                string B20 = this.HexString2BinString(s.Substring(28, 2)).Substring(4, 1);
                if (B20.Equals("0")) {
                    this.WSyixingtongxun = true;
                }
                else if (B20.Equals("1")) {
                    this.WSyixingtongxun = false;
                }
                string B21 = this.HexString2BinString(s.Substring(30, 2)).Substring(7, 1);
                if (B21.Equals("0")) {
                    this.WSfuyangdianji = true;
                }
                else if (B21.Equals("1")) {
                    this.WSfuyangdianji = false;
                }
                string B22 = this.HexString2BinString(s.Substring(30, 2)).Substring(2, 1);
                if (B22.Equals("0")) {
                    this.WSfuyangdianweiji = true;
                } else if (B22.Equals("1")) {
                    this.WSfuyangdianweiji = false;
                }
                string B23 = this.HexString2BinString(s.Substring(28, 2)).Substring(3, 1);
                if (B23.Equals("0")) {
                    this.WSgps = true;
                } else if (B23.Equals("1")) {
                    this.WSgps = false;
                }
                string B24 = this.HexString2BinString(s.Substring(30, 2)).Substring(6, 1);
                if (B24.Equals("0")) {
                    this.WSgunzhuandianji = true;
                } else if (B24.Equals("1")) {
                    this.WSgunzhuandianji = false;
                }
                string B25 = this.HexString2BinString(s.Substring(30, 2)).Substring(1, 1);
                if (B25.Equals("0")) {
                    this.WSgunzhuandianweiji = true;
                } else if (B25.Equals("1")) {
                    this.WSgunzhuandianweiji = false;
                }
                // ES flags also keep their bit positions, moved to the bytes at characters 32 and
                // 34, and are still true when the bit is 0.
                string N1B1 = this.HexString2BinString(s.Substring(32, 2)).Substring(7, 1);
                if (N1B1.Equals("0")) {
                    this.ES24Vdianya = true;
                } else if (N1B1.Equals("1")) {
                    this.ES24Vdianya = false;
                }
                string N1B2 = this.HexString2BinString(s.Substring(32, 2)).Substring(6, 1);
                if (N1B2.Equals("0")) {
                    this.ES24Vdianliu = true;
                } else if (N1B2.Equals("1")) {
                    this.ES24Vdianliu = false;
                }
                string N1B3 = this.HexString2BinString(s.Substring(32, 2)).Substring(5, 1);
                if (N1B3.Equals("0")) {
                    this.EScangneiyali = true;
                } else if (N1B3.Equals("1")) {
                    this.EScangneiyali = false;
                }
                string N1B4 = this.HexString2BinString(s.Substring(32, 2)).Substring(4, 1);
                if (N1B4.Equals("0")) {
                    this.ESzitaichaoxian = true;
                } else if (N1B4.Equals("1")) {
                    this.ESzitaichaoxian = false;
                }
                string N1B5 = this.HexString2BinString(s.Substring(32, 2)).Substring(3, 1);
                if (N1B5.Equals("0")) {
                    this.ESshenduyichang = true;
                } else if (N1B5.Equals("1")) {
                    this.ESshenduyichang = false;
                }
                string N1B6 = this.HexString2BinString(s.Substring(32, 2)).Substring(2, 1);
                if (N1B6.Equals("0")) {
                    this.ESgaoduyichang = true;
                } else if (N1B6.Equals("1")) {
                    this.ESgaoduyichang = false;
                }
                string N1B7 = this.HexString2BinString(s.Substring(32, 2)).Substring(1, 1);
                if (N1B7.Equals("0")) {
                    this.ESshengjiangsuduman = true;
                } else if (N1B7.Equals("1")) {
                    this.ESshengjiangsuduman = false;
                }
                string N1B8 = this.HexString2BinString(s.Substring(32, 2)).Substring(0, 1);
                if (N1B8.Equals("0")) {
                    this.ESdianjichaoxian = true;
                } else if (N1B8.Equals("1")) {
                    this.ESdianjichaoxian = false;
                }
                string N2B1 = this.HexString2BinString(s.Substring(34, 2)).Substring(7, 1);
                if (N2B1.Equals("0")) {
                    this.ESzuidabanjing = true;
                } else if (N2B1.Equals("1")) {
                    this.ESzuidabanjing = false;
                }
                string N2B2 = this.HexString2BinString(s.Substring(34, 2)).Substring(6, 1);
                if (N2B2.Equals("0")) {
                    this.ESpaomianchaoshi = true;
                } else if (N2B2.Equals("1")) {
                    this.ESpaomianchaoshi = false;
                }
                string N2B3 = this.HexString2BinString(s.Substring(34, 2)).Substring(5, 1);
                if (N2B3.Equals("0")) {
                    this.ESxuhangchaoshi = true;
                } else if (N2B3.Equals("1")) {
                    this.ESxuhangchaoshi = false;
                }
                string N2B4 = this.HexString2BinString(s.Substring(34, 2)).Substring(4, 1);
                if (N2B4.Equals("0")) {
                    this.ESloushuizhuangtai = true;
                } else if (N2B4.Equals("1")) {
                    this.ESloushuizhuangtai = false;
                }
                string N2B5 = this.HexString2BinString(s.Substring(34, 2)).Substring(3, 1);
                if (N2B5.Equals("0")) {
                    this.EShangxingjieshu = true;
                } else if (N2B5.Equals("1")) {
                    this.EShangxingjieshu = false;
                }
                string N2B6 = this.HexString2BinString(s.Substring(34, 2)).Substring(2, 1);
                if (N2B6.Equals("0")) {
                    this.ESgaoyabengchaoshi = true;
                } else if (N2B6.Equals("1")) {
                    this.ESgaoyabengchaoshi = false;
                }
                string N2B7 = this.HexString2BinString(s.Substring(34, 2)).Substring(1, 1);
                if (N2B7.Equals("0")) {
                    this.ESfuyangchaoshi = true;
                } else if (N2B7.Equals("1")) {
                    this.ESfuyangchaoshi = false;
                }
                string N2B8 = this.HexString2BinString(s.Substring(34, 2)).Substring(0, 1);
                if (N2B8.Equals("0")) {
                    this.ESgunzhuanchaoshi = true;
                } else if (N2B8.Equals("1")) {
                    this.ESgunzhuanchaoshi = false;
                }
                // Read from the same positions as in every other branch.
                this.Gnumber = s.Substring(9, 1);
                this.FrameFlag = s.Substring(10, 2);
                // This combines values already decoded, so it must stay after every assignment it
                // reads; placed earlier, it would see false and null defaults and always be false.
                // It requires all fifteen WS flags, and thirteen of the sixteen ES flags:
                // ESzitaichaoxian, ESfuyangchaoshi and ESgunzhuanchaoshi are not tested. It also
                // requires the work mode label for code "10" and a target depth of at most 1000.0.
                // It matches GetGliderStatusFromSf(true, 1000.0, …) without that method's voltage
                // test.
                this.SFnowarning_withoutGunFuZi =
                    ES24Vdianya &&
                    ES24Vdianliu &&
                    EScangneiyali &&
                    ESshenduyichang &&
                    ESgaoduyichang &&
                    ESshengjiangsuduman &&
                    ESdianjichaoxian &&
                    ESzuidabanjing &&
                    ESpaomianchaoshi &&
                    ESxuhangchaoshi &&
                    ESloushuizhuangtai &&
                    EShangxingjieshu &&
                    ESgaoyabengchaoshi &&
                    WSzhukongjisuanji &&
                    WSdianziluopan &&
                    WSgaoduji &&
                    WSyixingtongxun &&
                    WSgps &&
                    WSzhenkongduchuanganqi &&
                    WS_CTD_DO &&
                    WSyounangxitong &&
                    WSfuyangdianji &&
                    WSgunzhuandianji &&
                    WSzhutuidianji &&
                    WSgaoyabeng &&
                    WSyounangdianweiji &&
                    WSfuyangdianweiji &&
                    WSgunzhuandianweiji &&
                    SFgongzuomoshi == "潜航模式" &&
                    SFmubiaoshendu <= 1000.0;
            }
            else if (s.Length == 44 && s.Substring(0, 6).ToUpper().Trim().Equals("A55A16") &&
                s.Substring(10, 2).ToUpper().Trim().Equals("D8")
            ) {
                // D8 frames are 22 bytes (44 characters, 0x16). Every step is inside one try
                // block. If a step fails, the fields set before it stay set, the later ones keep
                // their defaults, and the constructor still returns.
                try {
                    this.Gnumber = s.Substring(9, 1);
                    this.LenthHex = s.Substring(4, 2).ToUpper();
                    this.FrameFlag = s.Substring(10, 2);
                    // Each flag here is true when its bit is 1. The byte at characters 12–13 gives
                    // eight flags, starting with index 0, the most significant bit.
                    this.BHzongyunxingshijianchaoshi
                        = HexString2BinString(s.Substring(12, 2)).Substring(0, 1).Equals("1") ? true : false;
                    this.BHpoumianyunxingshijianchaoshi
                        = HexString2BinString(s.Substring(12, 2)).Substring(1, 1).Equals("1") ? true : false;
                    this.BHchaochuzuidahangxingbanjing
                        = HexString2BinString(s.Substring(12, 2)).Substring(2, 1).Equals("1") ? true : false;
                    this.BHshengjiangsuduman
                        = HexString2BinString(s.Substring(12, 2)).Substring(3, 1).Equals("1") ? true : false;
                    this.BHgaoduguodi
                        = HexString2BinString(s.Substring(12, 2)).Substring(4, 1).Equals("1") ? true : false;
                    this.BHshenduguoda
                        = HexString2BinString(s.Substring(12, 2)).Substring(5, 1).Equals("1") ? true : false;
                    this.BHdianliuguoda
                        = HexString2BinString(s.Substring(12, 2)).Substring(6, 1).Equals("1") ? true : false;
                    this.BHdianyadi
                        = HexString2BinString(s.Substring(12, 2)).Substring(7, 1).Equals("1") ? true : false;
                    // These two string fields each choose between two fixed labels: a 1 bit
                    // selects the first literal and a 0 bit the second. The byte at characters
                    // 14–15 gives these two at indexes 1 and 2 and five sensor flags at indexes 3
                    // to 7; index 0 is not read.
                    this.BHdianyadipasheng
                        = HexString2BinString(s.Substring(14, 2)).Substring(1, 1).Equals("1") ? "抛载" : "爬升";
                    this.BHshenduguodapasheng
                        = HexString2BinString(s.Substring(14, 2)).Substring(2, 1).Equals("1") ? "抛载" : "爬升";
                    this.BHmr
                        = HexString2BinString(s.Substring(14, 2)).Substring(3, 1).Equals("1") ? true : false;
                    this.BHsuna
                        = HexString2BinString(s.Substring(14, 2)).Substring(4, 1).Equals("1") ? true : false;
                    this.BHbb3
                        = HexString2BinString(s.Substring(14, 2)).Substring(5, 1).Equals("1") ? true : false;
                    this.BHflbbcd
                        = HexString2BinString(s.Substring(14, 2)).Substring(6, 1).Equals("1") ? true : false;
                    this.BHctddo
                        = HexString2BinString(s.Substring(14, 2)).Substring(7, 1).Equals("1") ? true : false;
                    // The voltage and depth limits are 16-bit little-endian values in tenths; for
                    // example, "F0","00" gives 240 × 0.1 = 24.0. The current limit is one byte in
                    // steps of 0.2.
                    this.BHdianyaxiaxian = (Convert.ToInt32(s.Substring(18, 2) + s.Substring(16, 2), 16)) * 0.1;
                    this.BHdianliushangxian = (Convert.ToInt32(s.Substring(20, 2), 16)) * 0.2;
                    this.BHshendushangxian = (Convert.ToInt32(s.Substring(24, 2) + s.Substring(22, 2), 16)) * 0.1;
                    this.BHgaoduxiaxian = Convert.ToInt32(s.Substring(26, 2), 16);
                    // Unsigned 16-bit, with no scaling.
                    this.BHshengjiangsudumen = Convert.ToInt32(s.Substring(30, 2) + s.Substring(28, 2), 16);
                    // Unsigned 16-bit in tenths.
                    this.BHzuidakongzhibanjing = (Convert.ToInt32(s.Substring(34, 2) + s.Substring(32, 2), 16)) * 0.1;
                    // This limit is one byte in tens (up to 2550), while the next is 16-bit in
                    // tens (up to 655350). Characters 42–43 are not read.
                    this.BHpoumianyunxingshijianshangxian = (Convert.ToInt32(s.Substring(36, 2), 16)) * 10;
                    this.BHzongyunxingshijianshangxian = (Convert.ToInt32(s.Substring(40, 2) + s.Substring(38, 2), 16)) * 10;
                }
                catch (Exception my) {
                    // Shows the exception text, prefixed by a fixed code, in a WPF message box
                    // instead of rethrowing it. The call blocks until the box is closed.
                    MessageBox.Show("LE4680:" + my.ToString());
                }
            }
            else if (s.Length == 24 && s.Substring(0, 6).ToUpper().Trim().Equals("A55A0C") &&
                s.Substring(10, 2).ToUpper().Trim().Equals("D2")) {
                // D2 frames are 12 bytes (24 characters, 0x0C). Four single-byte amounts follow
                // the type byte; the byte at characters 12–13 is skipped.
                try {
                    this.LenthHex = s.Substring(4, 2).ToUpper();
                    this.Gnumber = s.Substring(9, 1);
                    this.FrameFlag = s.Substring(10, 2);
                    this.OilXiaQianHuiYouLiang = Convert.ToInt32(s.Substring(14, 2), 16);
                    this.OilYiCiPaiYouLiang = Convert.ToInt32(s.Substring(16, 2), 16);
                    this.OilErCiPaiYouLiang = Convert.ToInt32(s.Substring(18, 2), 16);
                    this.OilGPSChongDingWeiHuiYouLiang = Convert.ToInt32(s.Substring(20, 2), 16);
                }
                catch (Exception na) {
                    // Handled the same way as in the D8 branch: the message box takes the place of
                    // the exception, and any amount not yet reached keeps 0.
                    MessageBox.Show("LE4740:" + na.ToString());
                }
            }
            else {
                // Any other text, including a correct header with the wrong length, keeps only the
                // header fields. With at least 12 characters this succeeds whatever the content;
                // shorter text makes Substring throw ArgumentOutOfRangeException.
                try {
                    this.LenthHex = s.Substring(4, 2).ToUpper();
                    this.Gnumber = s.Substring(9, 1);
                    this.FrameFlag = s.Substring(10, 2);
                }
                catch (Exception nb) {
                    // The exception leaves the constructor, so no Translator is created for text
                    // shorter than 12 characters.
                    throw nb;
                }
            }
        }

        /// <summary>
        /// Runs the same WS/ES test as SFnowarning_withoutGunFuZi, but with limits chosen by the
        /// caller. It only reads properties, so it can be called any number of times. Only F4
        /// frames fill the SF inputs; on any other frame SFdianya is 0, so the result is false
        /// unless MinSfDianYa is negative. With CheckQianHangMoShi false, the work mode is not
        /// tested at all.
        /// </summary>
        public bool GetGliderStatusFromSf(
            bool CheckQianHangMoShi,
            double MaxMuBiaoShenDu,
            double MinSfDianYa
        ) {
            // Every condition must hold: the thirteen ES flags and fifteen WS flags true, the mode
            // label matching when requested, target depth at most MaxMuBiaoShenDu and voltage
            // strictly above MinSfDianYa. For example, SFmubiaoshendu of 1000.0 with a maximum of
            // 1000.0 passes, but SFdianya of 22.0 with a minimum of 22.0 fails.
            if (
                this.ES24Vdianya &&
                this.ES24Vdianliu &&
                this.EScangneiyali &&
                this.ESshenduyichang &&
                this.ESgaoduyichang &&
                this.ESshengjiangsuduman &&
                this.ESdianjichaoxian &&
                this.ESzuidabanjing &&
                this.ESpaomianchaoshi &&
                this.ESxuhangchaoshi &&
                this.ESloushuizhuangtai &&
                this.EShangxingjieshu &&
                this.ESgaoyabengchaoshi &&

                this.WSzhukongjisuanji &&  this.WSdianziluopan &&
                this.WSgaoduji &&          this.WSyixingtongxun &&
                this.WSgps &&              this.WSzhenkongduchuanganqi &&
                this.WS_CTD_DO &&          this.WSyounangxitong &&
                this.WSfuyangdianji &&     this.WSgunzhuandianji &&
                this.WSzhutuidianji &&     this.WSgaoyabeng &&
                this.WSyounangdianweiji && this.WSfuyangdianweiji &&
                this.WSgunzhuandianweiji &&

                (!CheckQianHangMoShi || this.SFgongzuomoshi == "潜航模式") &&
                this.SFmubiaoshendu <= MaxMuBiaoShenDu &&
                this.SFdianya > MinSfDianYa
            ) {
                return true;
            } else {
                return false;
            }
        }

        ///<summary>Hex转Bin前4位[0000]格式化，修改前[1001]，修改后[10010001]</summary>
        internal string HexString2BinString(string hexString) {
            // Each hex digit becomes exactly four binary characters, so the output is four times
            // as long as the input and bit positions can be taken by index. For 'A', the value 10
            // gives "1010". For '5', the value 5 gives "101", which is parsed as the integer 101
            // and padded by {0:d4} to "0101". Lower-case digits are accepted, and an empty string
            // returns an empty string.
            string bString = string.Empty;
            try
            {
                // Digits are added in input order, so the first hex digit gives the four most
                // significant bits.
                foreach (var cHex in hexString)
                {
                    // HEX -> Int
                    int tmpInt = System.Convert.ToInt32(cHex.ToString(), 16);
                    // Int -> Bin
                    int binInt = Int32.Parse(Convert.ToString(tmpInt, 2));
                    // 将值不足4位的在字符串前面补上0,如01 -> 0001
                    bString += string.Format("{0:d4}", binInt);
                }
                return bString;
            }
            catch{
                // A character that is not a hex digit makes Convert.ToInt32 throw, and the catch
                // returns the digits built so far: "G1" returns an empty string and "1G" returns
                // "0001". A caller that then takes Substring at index 7 of such a result throws
                // ArgumentOutOfRangeException.
                return bString;
            }
        }
    }
}
