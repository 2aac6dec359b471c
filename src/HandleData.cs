/*
 * Converts hex-string frames received from a vehicle into CSV rows, logs sent and received
 * commands into hourly XML files, builds TTDTU network packets, and supplies hex, byte and ASCII
 * conversion helpers for those paths. TransAndWriteResultToCSV strips spaces from a frame and
 * picks its kind from a header prefix and a type byte. It reads every column from a Translator and
 * appends the row to a per-profile file and a merged file, both in a folder derived from the
 * caller's output path. The WriteToXml overloads share one layout: a folder chain under the
 * working directory's Data folder, one file per hour, and one child element per call, written
 * after reloading the whole file. The TTDTU builders and the Iridium cover rely on the conversion
 * helpers at the end, and the checksum helpers pass their input to AddChecksum and Checksum; the
 * class holds no fields, so all state lives on disk or in controls passed in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;

namespace GarvaNia {
  /// <summary>
  /// 处理数据相关的类
  /// </summary>
  public static class HandleData {
    /// <summary>
    /// Appends one decoded frame to two CSV files and returns nothing; frames whose prefix or type
    /// byte match no branch write nothing and raise no error. datetimeofstartdeploy anchors the
    /// calendar column and fullWritePath supplies the folder and base name. datetime is appended to
    /// that base name to form the output folder. Files get a header row only when they are first
    /// created, so the header appears once however many rows follow.
    /// </summary>
    public static void TransAndWriteResultToCSV(DateTime datetimeofstartdeploy, string strWuXianWithoutSpace,
      string fullWritePath, string datetime) {
      try {

        // Only the date part of this start time reaches the calendar column; the clock part there
        // comes from the frame's own hour, minute and second.
        DateTime datetime_sixiafuchu = datetimeofstartdeploy;
        // Trim drops whitespace at both ends, but Replace removes only the space character, so
        // tabs or line breaks inside the string stay and shift the fixed offsets used below. A
        // null argument fails here, before the empty check.
        strWuXianWithoutSpace = strWuXianWithoutSpace.Trim().Replace(" ", "");
        // An empty frame writes nothing and creates no folder.
        if (!string.IsNullOrEmpty(strWuXianWithoutSpace)) {

          #region 长帧

          // Offsets count hex characters, two per byte, so Substring(0, 6) covers the first three
          // bytes. A non-empty string shorter than six characters throws
          // ArgumentOutOfRangeException, which reaches the caller. A string that starts with
          // neither header prefix falls through and writes nothing.
          if (strWuXianWithoutSpace.Substring(0, 6).Equals("A55A59")) {

            #region 记录长帧

            // Characters 10 and 11 are the sixth byte, which selects the frame type; the
            // comparison is case-sensitive, so lower-case hex such as "f3" matches no branch. A
            // frame shorter than twelve characters throws here.
            if (strWuXianWithoutSpace.Substring(10, 2).Equals("F3")) {
              // Every column of the row is read from this instance. Flags are written as 开 when
              // true and 关 when false, except the ES flags, which become 绿 when true and 红 when
              // false. The total-seconds column is Day*86400 + Hour*3600 + Minutes*60 + Sencond,
              // so day 1, 2 h, 3 min, 4 s gives 86400+7200+180+4 = 93784. The calendar column adds
              // Day to the start date and appends h:m:s unpadded, as in "2:3:4". The column order
              // must stay in step with the header text written below.
              Translator t = new Translator(strWuXianWithoutSpace);

              // 编号,天,时,分,秒,总秒数,总时间,校正时间,工作剖面,电压,电流,消耗电量,工作模式,潜航阶段,控制模式,经度,纬度,深度,纵摇,横摇,原点距离,运行时间,转向舵角,俯仰舵量,高度,目标航向,航向,目标航点,目标深度,目标距离,主控温度,舱内压力,主推转速,高级泵转速,油量,记录进度,......
              string strwrite = t.Gnumber + "," +
                      t.Day.ToString() + "," +
                      t.Hour.ToString() + "," +
                      t.Minutes.ToString() + "," +
                      t.Sencond.ToString() + "," +
                      (t.Day * 86400 + t.Hour * 3600 + t.Minutes * 60 + t.Sencond).ToString() + "," +
                      t.Day.ToString() + "天" + t.Hour.ToString() + "时" + t.Minutes.ToString() + "分" + t.Sencond.ToString() + "秒," +
                      datetime_sixiafuchu.AddDays(t.Day).ToShortDateString() + " " + t.Hour.ToString() + ":" + t.Minutes.ToString() + ":" + t.Sencond.ToString() + "," +
                      t.LFgongzuopoumian.ToString() + "," +
                      t.LFdianya.ToString() + "," +
                      t.LFdianliu.ToString() + "," +
                      t.LFxiaohaodianliang.ToString() + "," +
                      t.LFgongzuomoshi + "," +
                      t.LFqianhangjieduan + "," +
                      t.LFkongzhimoshi + "," +
                      t.LFjingdu.ToString() + "," +
                      t.LFweidu.ToString() + "," +
                      t.LFshendu.ToString() + "," +
                      t.LFzongyao.ToString() + "," +
                      t.LFhengyao.ToString() + "," +
                      t.LFyuandianjuli.ToString() + "," +
                      t.LFyunxingshijian.ToString() + "," +
                      t.LFzhuanxiangduojiao.ToString() + "," +
                      t.LFfuyangduoliang.ToString() + "," +
                      t.LFgaodu.ToString() + "," +
                      t.LFmubiaohangxiang.ToString() + "," +
                      t.LFhangxiang.ToString() + "," +
                      t.LFmubiaohangdian.ToString() + "," +
                      t.LFmubiaoshendu.ToString() + "," +
                      t.LFmubiaojuli.ToString() + "," +
                      t.LFzhukongwendu.ToString() + "," +
                      t.LFcangneiyali.ToString() + "," +
                      t.LFzhutuidianjizhuansu.ToString() + "," +
                      t.LFgaojibengzhuansu.ToString() + "," +
                      t.LFyounangyouliang.ToString() + "," +
                      t.LFjilujindu.ToString() + "," +
                      (t.PSpaozai ? "开" : "关") + "," +
                      (t.PSfuyangdianji ? "开" : "关") + "," +
                      (t.PSgunzhuandianji ? "开" : "关") + "," +
                      (t.PStuijindianji ? "开" : "关") + "," +
                      (t.PSgaojizengyabeng ? "开" : "关") + "," +
                      (t.PSchujizengyabeng ? "开" : "关") + "," +
                      (t.PSdiancifa ? "开" : "关") + "," +
                      (t.PS_24V_8 ? "开" : "关") + "," +
                      (t.PS_24V_20 ? "开" : "关") + "," +
                      (t.PSyixingtongxun ? "开" : "关") + "," +
                      (t.PStianxianqiehuan ? "开" : "关") + "," +
                      (t.PSwuxiandiantongxun ? "开" : "关") + "," +
                      (t.PSshenduchuanganqi ? "开" : "关") + "," +
                      (t.PSgaoduji ? "开" : "关") + "," +
                      (t.PSneibu5V ? "开" : "关") + "," +
                      (t.PSwaibu5V ? "开" : "关") + "," +
                      (t.PS_24V_18 ? "开" : "关") + "," +
                      (t.PS_24V_21 ? "开" : "关") + "," +
                      (t.PSctddo ? "开" : "关") + "," +
                      (t.PS_FLBBCD ? "开" : "关") + "," +
                      (t.PS_BB3 ? "开" : "关") + "," +
                      (t.PS_SUNA ? "开" : "关") + "," +
                      (t.PSmrgongdian ? "开" : "关") + "," +
                      (t.PSmrsampling ? "开" : "关") + "," +
                      (t.PS_24V_7 ? "开" : "关") + "," +
                      (t.PS_24V_19 ? "开" : "关") + "," +
                      (t.WSzhukongjisuanji ? "开" : "关") + "," +
                      (t.WSdianziluopan ? "开" : "关") + "," +
                      (t.WSgaoduji ? "开" : "关") + "," +
                      (t.WSyixingtongxun ? "开" : "关") + "," +
                      (t.WSgps ? "开" : "关") + "," +
                      (t.WSzhenkongduchuanganqi ? "开" : "关") + "," +
                      (t.WS_CTD_DO ? "开" : "关") + "," +
                      (t.WSyounangxitong ? "开" : "关") + "," +
                      (t.WSfuyangdianji ? "开" : "关") + "," +
                      (t.WSgunzhuandianji ? "开" : "关") + "," +
                      (t.WSzhutuidianji ? "开" : "关") + "," +
                      (t.WSgaoyabeng ? "开" : "关") + "," +
                      (t.WSyounangdianweiji ? "开" : "关") + "," +
                      (t.WSfuyangdianweiji ? "开" : "关") + "," +
                      (t.WSgunzhuandianweiji ? "开" : "关") + "," +
                      (t.ES24Vdianya ? "绿" : "红") + "," +
                      (t.ES24Vdianliu ? "绿" : "红") + "," +
                      (t.EScangneiyali ? "绿" : "红") + "," +
                      (t.ESzitaichaoxian ? "绿" : "红") + "," +
                      (t.ESshenduyichang ? "绿" : "红") + "," +
                      (t.ESgaoduyichang ? "绿" : "红") + "," +
                      (t.ESshengjiangsuduman ? "绿" : "红") + "," +
                      (t.ESdianjichaoxian ? "绿" : "红") + "," +
                      (t.ESzuidabanjing ? "绿" : "红") + "," +
                      (t.ESpaomianchaoshi ? "绿" : "红") + "," +
                      (t.ESxuhangchaoshi ? "绿" : "红") + "," +
                      (t.ESloushuizhuangtai ? "绿" : "红") + "," +
                      (t.EShangxingjieshu ? "绿" : "红") + "," +
                      (t.ESgaoyabengchaoshi ? "绿" : "红") + "," +
                      (t.ESfuyangchaoshi ? "绿" : "红") + "," +
                      (t.ESgunzhuanchaoshi ? "绿" : "红") + "," +
                      (t.LTyouxianxiazai ? "开" : "关") + "," +
                      (t.LTchujibengzhuansu ? "开" : "关") + "," +
                      (t.PrimerPumpControlStatus ? "开" : "关") + "," +
                      (t.ProPumpControlStatus ? "开" : "关") + "," +
                      (t.LTpashengbaohu ? "开" : "关") + "," +
                      (t.LThuishoubaohu ? "开" : "关") + "," +
                      (t.LTpaozaibaohu ? "开" : "关") + "," +
                      (t.LTpaozaizhuangtai ? "开" : "关") + "," +
                      (t.LTyingjianbaohu ? "开" : "关") + "," +
                      (t.LTctddo ? "开" : "关") + "," +
                      (t.LTflbbcd ? "开" : "关") + "," +
                      (t.LTbb3 ? "开" : "关") + "," +
                      (t.LTsuna ? "开" : "关") + "," +
                      (t.LTmr ? "开" : "关") + "," +
                      t.LFctdwendu.ToString() + "," +
                      t.LFctdyandu.ToString() + "," +
                      t.LFctdshendu.ToString() + "," +
                      t.CTD_DO.ToString() + "," +
                      t.FLBBCD_695.ToString() + "," +
                      t.FLBBCD_700.ToString() + "," +
                      t.FLBBCD_460.ToString() + "," +
                      t.BB3_470.ToString() + "," +
                      t.BB3_530.ToString() + "," +
                      t.BB3_650.ToString();
              // fi is used only for its Extension, which is swapped for the output suffix by plain
              // string replacement.
              FileInfo fi = new FileInfo(fullWritePath);
              // Example: fullWritePath "D:\logs\run.txt", datetime "0930", Gnumber "0A" and
              // profile 3 give "D:\logs\run_0930\编号10-剖面0003-记录长帧.csv". Gnumber is parsed as hex,
              // so a non-hex value throws FormatException. Replace changes every occurrence of the
              // extension text, so that text must appear only at the end of the path. A path
              // without an extension gives an empty Extension, and String.Replace throws
              // ArgumentException on an empty search string.
              string writename2 = fullWritePath.Replace(fi.Extension, "_" + datetime + "\\编号" + Convert.ToInt32(t.Gnumber, 16).ToString("00") + "-剖面" + t.LFgongzuopoumian.ToString("0000") + "-记录长帧.csv");
              FileInfo fi2 = new FileInfo(writename2);
              // CreateDirectory builds every missing folder in the chain, so in practice only the
              // first row of a run creates the folder.
              if (!Directory.Exists(fi2.DirectoryName + "\\"))
                Directory.CreateDirectory(fi2.DirectoryName + "\\");
              // The header is written only when the file does not yet exist, which keeps it the
              // first line. The empty file is created and closed before the header is appended; if
              // that header write then fails, the file remains without a header and later calls
              // will not add one.
              if (!File.Exists(writename2)) {
                FileStream fs = File.Create(writename2);
                fs.Close();
                fs.Dispose();
                // Header and rows are both written with Encoding.Default, so the Chinese text and
                // the 开/关 values are stored in whatever encoding the running platform reports as
                // default, and readers of these files need the same one.
                StreamWriter sw = new StreamWriter(writename2, true, System.Text.Encoding.Default);
                sw.WriteLine("编号,天,时,分,秒,总秒数,总时间,校正时间,工作剖面,电压,电流,消耗电量,工作模式,潜航阶段,控制模式,经度,纬度,深度,纵摇,横摇,原点距离,运行时间,转向舵角,俯仰舵量,高度,目标航向,航向,目标航点,目标深度,目标距离,主控温度,舱内压力,主推转速,高级泵转速,油量,记录进度,抛载模块,俯仰电机,滚转电机,推进电机,高级增压泵,初级增压泵,电磁阀,24V_8,24V_20,铱星通讯,天线切换,无线电通讯,深度传感器,高度计,内部5V,外部5V,24V_18,24V_21,CTD+DO,FLBBCD,BB3,SUNA,MR供电,MR采样,24V_7,24V_19,主控计算机,电子罗盘,高度计,铱星通讯,GPS定位,真空度传感器,CTD+DO,油馕系统,俯仰电机,滚转电机,主推电机,高压泵,油馕电位计,俯仰电位计,滚转电位计,24V电压,24V电流,舱内压力,姿态超限,深度异常,高度异常,升降速度慢,电机超限,最大半径,剖面超时,续航超时,漏水状态,航行结束,高压泵超时,俯仰超时,滚转超时,有线下载,初级泵转速,初级增压泵,高级增压泵,爬升保护,回收保护,抛载保护,抛载状态,硬件保护,CTD+DO任务,FLBBCD任务,BB3任务,SUNA任务,MR任务,CTD温度,CTD电导率,CTD深度,DO,FLBBCD_695,FLBBCD_700,FLBBCD_460,BB3_470,BB3_530,BB3_650");
                sw.Close();
                sw.Dispose();
              }
              // Each row opens the file in append mode and closes it again, so no handle is held
              // between frames and other programs can open the file between calls.
              StreamWriter sw2 = new StreamWriter(writename2, true, System.Text.Encoding.Default);
              sw2.WriteLine(strwrite);
              sw2.Close();
              sw2.Dispose();

              #region 合并记录长帧

              // The same row is also appended to a per-number file that gathers every profile,
              // such as "编号10-合并剖面-记录长帧.csv" in the same folder as the per-profile files.
              string writename = fullWritePath.Replace(fi.Extension, "_" + datetime + "\\编号" + Convert.ToInt32(t.Gnumber, 16).ToString("00") + "-合并剖面-记录长帧.csv");
              FileInfo fi1 = new FileInfo(writename);
              if (!Directory.Exists(fi1.DirectoryName + "\\"))
                Directory.CreateDirectory(fi1.DirectoryName + "\\");
              if (!File.Exists(writename)) {
                FileStream fs = File.Create(writename);
                fs.Close();
                fs.Dispose();
                StreamWriter sw = new StreamWriter(writename, true, System.Text.Encoding.Default);
                sw.WriteLine("编号,天,时,分,秒,总秒数,总时间,校正时间,工作剖面,电压,电流,消耗电量,工作模式,潜航阶段,控制模式,经度,纬度,深度,纵摇,横摇,原点距离,运行时间,转向舵角,俯仰舵量,高度,目标航向,航向,目标航点,目标深度,目标距离,主控温度,舱内压力,主推转速,高级泵转速,油量,记录进度,抛载模块,俯仰电机,滚转电机,推进电机,高级增压泵,初级增压泵,电磁阀,24V_8,24V_20,铱星通讯,天线切换,无线电通讯,深度传感器,高度计,内部5V,外部5V,24V_18,24V_21,CTD+DO,FLBBCD,BB3,SUNA,MR供电,MR采样,24V_7,24V_19,主控计算机,电子罗盘,高度计,铱星通讯,GPS定位,真空度传感器,CTD+DO,油馕系统,俯仰电机,滚转电机,主推电机,高压泵,油馕电位计,俯仰电位计,滚转电位计,24V电压,24V电流,舱内压力,姿态超限,深度异常,高度异常,升降速度慢,电机超限,最大半径,剖面超时,续航超时,漏水状态,航行结束,高压泵超时,俯仰超时,滚转超时,有线下载,初级泵转速,初级增压泵,高级增压泵,爬升保护,回收保护,抛载保护,抛载状态,硬件保护,CTD+DO任务,FLBBCD任务,BB3任务,SUNA任务,MR任务,CTD温度,CTD电导率,CTD深度,DO,FLBBCD_695,FLBBCD_700,FLBBCD_460,BB3_470,BB3_530,BB3_650");
                sw.Close();
                sw.Dispose();
              }
              StreamWriter sw1 = new StreamWriter(writename, true, System.Text.Encoding.Default);
              sw1.WriteLine(strwrite);
              sw1.Close();
              sw1.Dispose();

              #endregion

            }

            #endregion

            #region 遥测长帧

            else if (strWuXianWithoutSpace.Substring(10, 2).Equals("F2")) {
              // The F2 branch writes exactly the same columns and header as F3; only the file-name
              // suffix differs, so a column change made in one branch has to be repeated in the
              // other.
              Translator t = new Translator(strWuXianWithoutSpace);
              // 编号,天,时,分,秒,总秒数,总时间,校正时间,工作剖面,电压,电流,消耗电量,工作模式,潜航阶段,控制模式,经度,纬度,深度,纵摇,横摇,原点距离,运行时间,转向舵角,俯仰舵量,高度,目标航向,航向,目标航点,目标深度,目标距离,主控温度,舱内压力,主推转速,高级泵转速,油量,记录进度,......
              string strwrite = t.Gnumber + "," +
                      t.Day.ToString() + "," +
                      t.Hour.ToString() + "," +
                      t.Minutes.ToString() + "," +
                      t.Sencond.ToString() + "," +
                      (t.Day * 86400 + t.Hour * 3600 + t.Minutes * 60 + t.Sencond).ToString() + "," +
                      t.Day.ToString() + "天" + t.Hour.ToString() + "时" + t.Minutes.ToString() + "分" + t.Sencond.ToString() + "秒," +
                      datetime_sixiafuchu.AddDays(t.Day).ToShortDateString() + " " + t.Hour.ToString() + ":" + t.Minutes.ToString() + ":" + t.Sencond.ToString() + "," +
                      t.LFgongzuopoumian.ToString() + "," +
                      t.LFdianya.ToString() + "," +
                      t.LFdianliu.ToString() + "," +
                      t.LFxiaohaodianliang.ToString() + "," +
                      t.LFgongzuomoshi + "," +
                      t.LFqianhangjieduan + "," +
                      t.LFkongzhimoshi + "," +
                      t.LFjingdu.ToString() + "," +
                      t.LFweidu.ToString() + "," +
                      t.LFshendu.ToString() + "," +
                      t.LFzongyao.ToString() + "," +
                      t.LFhengyao.ToString() + "," +
                      t.LFyuandianjuli.ToString() + "," +
                      t.LFyunxingshijian.ToString() + "," +
                      t.LFzhuanxiangduojiao.ToString() + "," +
                      t.LFfuyangduoliang.ToString() + "," +
                      t.LFgaodu.ToString() + "," +
                      t.LFmubiaohangxiang.ToString() + "," +
                      t.LFhangxiang.ToString() + "," +
                      t.LFmubiaohangdian.ToString() + "," +
                      t.LFmubiaoshendu.ToString() + "," +
                      t.LFmubiaojuli.ToString() + "," +
                      t.LFzhukongwendu.ToString() + "," +
                      t.LFcangneiyali.ToString() + "," +
                      t.LFzhutuidianjizhuansu.ToString() + "," +
                      t.LFgaojibengzhuansu.ToString() + "," +
                      t.LFyounangyouliang.ToString() + "," +
                      t.LFjilujindu.ToString() + "," +
                      (t.PSpaozai ? "开" : "关") + "," +
                      (t.PSfuyangdianji ? "开" : "关") + "," +
                      (t.PSgunzhuandianji ? "开" : "关") + "," +
                      (t.PStuijindianji ? "开" : "关") + "," +
                      (t.PSgaojizengyabeng ? "开" : "关") + "," +
                      (t.PSchujizengyabeng ? "开" : "关") + "," +
                      (t.PSdiancifa ? "开" : "关") + "," +
                      (t.PS_24V_8 ? "开" : "关") + "," +
                      (t.PS_24V_20 ? "开" : "关") + "," +
                      (t.PSyixingtongxun ? "开" : "关") + "," +
                      (t.PStianxianqiehuan ? "开" : "关") + "," +
                      (t.PSwuxiandiantongxun ? "开" : "关") + "," +
                      (t.PSshenduchuanganqi ? "开" : "关") + "," +
                      (t.PSgaoduji ? "开" : "关") + "," +
                      (t.PSneibu5V ? "开" : "关") + "," +
                      (t.PSwaibu5V ? "开" : "关") + "," +
                      (t.PS_24V_18 ? "开" : "关") + "," +
                      (t.PS_24V_21 ? "开" : "关") + "," +
                      (t.PSctddo ? "开" : "关") + "," +
                      (t.PS_FLBBCD ? "开" : "关") + "," +
                      (t.PS_BB3 ? "开" : "关") + "," +
                      (t.PS_SUNA ? "开" : "关") + "," +
                      (t.PSmrgongdian ? "开" : "关") + "," +
                      (t.PSmrsampling ? "开" : "关") + "," +
                      (t.PS_24V_7 ? "开" : "关") + "," +
                      (t.PS_24V_19 ? "开" : "关") + "," +
                      (t.WSzhukongjisuanji ? "开" : "关") + "," +
                      (t.WSdianziluopan ? "开" : "关") + "," +
                      (t.WSgaoduji ? "开" : "关") + "," +
                      (t.WSyixingtongxun ? "开" : "关") + "," +
                      (t.WSgps ? "开" : "关") + "," +
                      (t.WSzhenkongduchuanganqi ? "开" : "关") + "," +
                      (t.WS_CTD_DO ? "开" : "关") + "," +
                      (t.WSyounangxitong ? "开" : "关") + "," +
                      (t.WSfuyangdianji ? "开" : "关") + "," +
                      (t.WSgunzhuandianji ? "开" : "关") + "," +
                      (t.WSzhutuidianji ? "开" : "关") + "," +
                      (t.WSgaoyabeng ? "开" : "关") + "," +
                      (t.WSyounangdianweiji ? "开" : "关") + "," +
                      (t.WSfuyangdianweiji ? "开" : "关") + "," +
                      (t.WSgunzhuandianweiji ? "开" : "关") + "," +
                      (t.ES24Vdianya ? "绿" : "红") + "," +
                      (t.ES24Vdianliu ? "绿" : "红") + "," +
                      (t.EScangneiyali ? "绿" : "红") + "," +
                      (t.ESzitaichaoxian ? "绿" : "红") + "," +
                      (t.ESshenduyichang ? "绿" : "红") + "," +
                      (t.ESgaoduyichang ? "绿" : "红") + "," +
                      (t.ESshengjiangsuduman ? "绿" : "红") + "," +
                      (t.ESdianjichaoxian ? "绿" : "红") + "," +
                      (t.ESzuidabanjing ? "绿" : "红") + "," +
                      (t.ESpaomianchaoshi ? "绿" : "红") + "," +
                      (t.ESxuhangchaoshi ? "绿" : "红") + "," +
                      (t.ESloushuizhuangtai ? "绿" : "红") + "," +
                      (t.EShangxingjieshu ? "绿" : "红") + "," +
                      (t.ESgaoyabengchaoshi ? "绿" : "红") + "," +
                      (t.ESfuyangchaoshi ? "绿" : "红") + "," +
                      (t.ESgunzhuanchaoshi ? "绿" : "红") + "," +
                      (t.LTyouxianxiazai ? "开" : "关") + "," +
                      (t.LTchujibengzhuansu ? "开" : "关") + "," +
                      (t.PrimerPumpControlStatus ? "开" : "关") + "," +
                      (t.ProPumpControlStatus ? "开" : "关") + "," +
                      (t.LTpashengbaohu ? "开" : "关") + "," +
                      (t.LThuishoubaohu ? "开" : "关") + "," +
                      (t.LTpaozaibaohu ? "开" : "关") + "," +
                      (t.LTpaozaizhuangtai ? "开" : "关") + "," +
                      (t.LTyingjianbaohu ? "开" : "关") + "," +
                      (t.LTctddo ? "开" : "关") + "," +
                      (t.LTflbbcd ? "开" : "关") + "," +
                      (t.LTbb3 ? "开" : "关") + "," +
                      (t.LTsuna ? "开" : "关") + "," +
                      (t.LTmr ? "开" : "关") + "," +
                      t.LFctdwendu.ToString() + "," +
                      t.LFctdyandu.ToString() + "," +
                      t.LFctdshendu.ToString() + "," +
                      t.CTD_DO.ToString() + "," +
                      t.FLBBCD_695.ToString() + "," +
                      t.FLBBCD_700.ToString() + "," +
                      t.FLBBCD_460.ToString() + "," +
                      t.BB3_470.ToString() + "," +
                      t.BB3_530.ToString() + "," +
                      t.BB3_650.ToString();

              // Same naming rule as the F3 branch but ending in "-遥测长帧.csv", so per-profile and
              // merged files of the two long-frame types stay apart.
              FileInfo fi = new FileInfo(fullWritePath);
              string writename2 = fullWritePath.Replace(fi.Extension, "_" + datetime + "\\编号" + Convert.ToInt32(t.Gnumber, 16).ToString("00") + "-剖面" + t.LFgongzuopoumian.ToString("0000") + "-遥测长帧.csv");
              FileInfo fi2 = new FileInfo(writename2);
              if (!Directory.Exists(fi2.DirectoryName + "\\"))
                Directory.CreateDirectory(fi2.DirectoryName + "\\");
              if (!File.Exists(writename2)) {
                FileStream fs = File.Create(writename2);
                fs.Close();
                fs.Dispose();
                StreamWriter sw = new StreamWriter(writename2, true, System.Text.Encoding.Default);
                sw.WriteLine("编号,天,时,分,秒,总秒数,总时间,校正时间,工作剖面,电压,电流,消耗电量,工作模式,潜航阶段,控制模式,经度,纬度,深度,纵摇,横摇,原点距离,运行时间,转向舵角,俯仰舵量,高度,目标航向,航向,目标航点,目标深度,目标距离,主控温度,舱内压力,主推转速,高级泵转速,油量,记录进度,抛载模块,俯仰电机,滚转电机,推进电机,高级增压泵,初级增压泵,电磁阀,24V_8,24V_20,铱星通讯,天线切换,无线电通讯,深度传感器,高度计,内部5V,外部5V,24V_18,24V_21,CTD+DO,FLBBCD,BB3,SUNA,MR供电,MR采样,24V_7,24V_19,主控计算机,电子罗盘,高度计,铱星通讯,GPS定位,真空度传感器,CTD+DO,油馕系统,俯仰电机,滚转电机,主推电机,高压泵,油馕电位计,俯仰电位计,滚转电位计,24V电压,24V电流,舱内压力,姿态超限,深度异常,高度异常,升降速度慢,电机超限,最大半径,剖面超时,续航超时,漏水状态,航行结束,高压泵超时,俯仰超时,滚转超时,有线下载,初级泵转速,初级增压泵,高级增压泵,爬升保护,回收保护,抛载保护,抛载状态,硬件保护,CTD+DO任务,FLBBCD任务,BB3任务,SUNA任务,MR任务,CTD温度,CTD电导率,CTD深度,DO,FLBBCD_695,FLBBCD_700,FLBBCD_460,BB3_470,BB3_530,BB3_650");
                sw.Close();
                sw.Dispose();
              }
              StreamWriter sw2 = new StreamWriter(writename2, true, System.Text.Encoding.Default);
              sw2.WriteLine(strwrite);
              sw2.Close();
              sw2.Dispose();

              // Merged file for F2 frames; every F2 row lands both here and in its per-profile
              // file.
              string writename = fullWritePath.Replace(fi.Extension, "_" + datetime + "\\编号" + Convert.ToInt32(t.Gnumber, 16).ToString("00") + "-合并剖面-遥测长帧.csv");
              FileInfo fi1 = new FileInfo(writename);
              if (!Directory.Exists(fi1.DirectoryName + "\\"))
                Directory.CreateDirectory(fi1.DirectoryName + "\\");
              if (!File.Exists(writename)) {
                FileStream fs = File.Create(writename);
                fs.Close();
                fs.Dispose();
                StreamWriter sw = new StreamWriter(writename, true, System.Text.Encoding.Default);
                sw.WriteLine("编号,天,时,分,秒,总秒数,总时间,校正时间,工作剖面,电压,电流,消耗电量,工作模式,潜航阶段,控制模式,经度,纬度,深度,纵摇,横摇,原点距离,运行时间,转向舵角,俯仰舵量,高度,目标航向,航向,目标航点,目标深度,目标距离,主控温度,舱内压力,主推转速,高级泵转速,油量,记录进度,抛载模块,俯仰电机,滚转电机,推进电机,高级增压泵,初级增压泵,电磁阀,24V_8,24V_20,铱星通讯,天线切换,无线电通讯,深度传感器,高度计,内部5V,外部5V,24V_18,24V_21,CTD+DO,FLBBCD,BB3,SUNA,MR供电,MR采样,24V_7,24V_19,主控计算机,电子罗盘,高度计,铱星通讯,GPS定位,真空度传感器,CTD+DO,油馕系统,俯仰电机,滚转电机,主推电机,高压泵,油馕电位计,俯仰电位计,滚转电位计,24V电压,24V电流,舱内压力,姿态超限,深度异常,高度异常,升降速度慢,电机超限,最大半径,剖面超时,续航超时,漏水状态,航行结束,高压泵超时,俯仰超时,滚转超时,有线下载,初级泵转速,初级增压泵,高级增压泵,爬升保护,回收保护,抛载保护,抛载状态,硬件保护,CTD+DO任务,FLBBCD任务,BB3任务,SUNA任务,MR任务,CTD温度,CTD电导率,CTD深度,DO,FLBBCD_695,FLBBCD_700,FLBBCD_460,BB3_470,BB3_530,BB3_650");
                sw.Close();
                sw.Dispose();
              }
              StreamWriter sw1 = new StreamWriter(writename, true, System.Text.Encoding.Default);
              sw1.WriteLine(strwrite);
              sw1.Close();
              sw1.Dispose();

            }

            #endregion

            #region 水质长帧

            else if (strWuXianWithoutSpace.Substring(10, 2).Equals("FA")) {
              Translator t = new Translator(strWuXianWithoutSpace);
            }

            #endregion

            #region 余氯长帧

            else if (strWuXianWithoutSpace.Substring(10, 2).Equals("FB")) {
              Translator t = new Translator(strWuXianWithoutSpace);
            }

            #endregion

          }

          #endregion

          #region 短帧

          else if (strWuXianWithoutSpace.Substring(0, 6).Equals("A55A27")) {

            // Only type F4 is handled under this header; any other type byte writes nothing.
            if (strWuXianWithoutSpace.Substring(10, 2).Equals("F4")) {
              Translator t = new Translator(strWuXianWithoutSpace);
              // Short frames carry fewer fields: the SF values, the same WS and ES flag groups as
              // long frames, five task flags from the LT group, and five statistics for the
              // previous profile. The first eight columns are built the same way as in the long
              // frames, with the same 开/关 and 绿/红 mapping.
              string strwrite = t.Gnumber + "," +
                      t.Day.ToString() + "," +
                      t.Hour.ToString() + "," +
                      t.Minutes.ToString() + "," +
                      t.Sencond.ToString() + "," +
                      (t.Day * 86400 + t.Hour * 3600 + t.Minutes * 60 + t.Sencond).ToString() + "," +
                      t.Day.ToString() + "天" + t.Hour.ToString() + "时" + t.Minutes.ToString() + "分" + t.Sencond.ToString() + "秒," +
                      datetime_sixiafuchu.AddDays(t.Day).ToShortDateString() + " " + t.Hour.ToString() + ":" + t.Minutes.ToString() + ":" + t.Sencond.ToString() + "," +
                      t.SFgongzuopoumian.ToString() + "," +
                      t.SFdianya.ToString() + "," +
                      t.SFxiaohaodianliang.ToString() + "," +
                      t.SFgongzuomoshi + "," +
                      t.SFkongzhimoshi + "," +
                      t.SFjingdu.ToString() + "," +
                      t.SFweidu.ToString() + "," +
                      t.SFmubiaohangxiang.ToString() + "," +
                      t.SFmubiaoshendu.ToString() + "," +
                      t.SFcangneiyali.ToString() + "," +
                      (t.WSzhukongjisuanji ? "开" : "关") + "," +
                      (t.WSdianziluopan ? "开" : "关") + "," +
                      (t.WSgaoduji ? "开" : "关") + "," +
                      (t.WSyixingtongxun ? "开" : "关") + "," +
                      (t.WSgps ? "开" : "关") + "," +
                      (t.WSzhenkongduchuanganqi ? "开" : "关") + "," +
                      (t.WS_CTD_DO ? "开" : "关") + "," +
                      (t.WSyounangxitong ? "开" : "关") + "," +
                      (t.WSfuyangdianji ? "开" : "关") + "," +
                      (t.WSgunzhuandianji ? "开" : "关") + "," +
                      (t.WSzhutuidianji ? "开" : "关") + "," +
                      (t.WSgaoyabeng ? "开" : "关") + "," +
                      (t.WSyounangdianweiji ? "开" : "关") + "," +
                      (t.WSfuyangdianweiji ? "开" : "关") + "," +
                      (t.WSgunzhuandianweiji ? "开" : "关") + "," +
                      (t.ES24Vdianya ? "绿" : "红") + "," +
                      (t.ES24Vdianliu ? "绿" : "红") + "," +
                      (t.EScangneiyali ? "绿" : "红") + "," +
                      (t.ESzitaichaoxian ? "绿" : "红") + "," +
                      (t.ESshenduyichang ? "绿" : "红") + "," +
                      (t.ESgaoduyichang ? "绿" : "红") + "," +
                      (t.ESshengjiangsuduman ? "绿" : "红") + "," +
                      (t.ESdianjichaoxian ? "绿" : "红") + "," +
                      (t.ESzuidabanjing ? "绿" : "红") + "," +
                      (t.ESpaomianchaoshi ? "绿" : "红") + "," +
                      (t.ESxuhangchaoshi ? "绿" : "红") + "," +
                      (t.ESloushuizhuangtai ? "绿" : "红") + "," +
                      (t.EShangxingjieshu ? "绿" : "红") + "," +
                      (t.ESgaoyabengchaoshi ? "绿" : "红") + "," +
                      (t.ESfuyangchaoshi ? "绿" : "红") + "," +
                      (t.ESgunzhuanchaoshi ? "绿" : "红") + "," +
                      (t.LTctddo ? "开" : "关") + "," +
                      (t.LTflbbcd ? "开" : "关") + "," +
                      (t.LTbb3 ? "开" : "关") + "," +
                      (t.LTsuna ? "开" : "关") + "," +
                      (t.LTmr ? "开" : "关") + "," +
                      t.SFqianpoumianzuidashendu.ToString() + "," +
                      t.SFqianpoumianzuidigaodu.ToString() + "," +
                      t.SFqianpoumianxiahuafuyang.ToString() + "," +
                      t.SFqianpoumianshanghuafuyang.ToString() + "," +
                      t.SFqianpoumianyunxingshijian.ToString();
              FileInfo fi = new FileInfo(fullWritePath);
              // The profile number in this file name comes from SFgongzuopoumian, not the
              // long-frame field, and the suffix is "-短帧.csv".
              string writename2 = fullWritePath.Replace(fi.Extension, "_" + datetime + "\\编号" + Convert.ToInt32(t.Gnumber, 16).ToString("00") + "-剖面" + t.SFgongzuopoumian.ToString("0000") + "-短帧.csv");
              FileInfo fi2 = new FileInfo(writename2);
              if (!Directory.Exists(fi2.DirectoryName + "\\"))
                Directory.CreateDirectory(fi2.DirectoryName + "\\");
              if (!File.Exists(writename2)) {
                FileStream fs = File.Create(writename2);
                fs.Close();
                fs.Dispose();
                StreamWriter sw = new StreamWriter(writename2, true, System.Text.Encoding.Default);
                // This header lists the short-frame columns in the order built above; it differs
                // from the long-frame header, so short and long rows never share a file.
                sw.WriteLine("编号,天,时,分,秒,总秒数,总时间,校正时间,工作剖面,电压,消耗电量,工作模式,控制模式,经度,纬度,目标航向,目标深度,舱内压力,主控计算机,电子罗盘,高度计,铱星通讯,GPS定位,真空度传感器,CTD+DO,油馕系统,俯仰电机,滚转电机,主推电机,高压泵,油馕电位计,俯仰电位计,滚转电位计,24V电压,24V电流,舱内压力,姿态超限,深度异常,高度异常,升降速度慢,电机超限,最大半径,剖面超时,续航超时,漏水状态,航行结束,高压泵超时,俯仰超时,滚转超时,CTD+DO任务,FLBBCD任务,BB3任务,SUNA任务,MR任务,前剖面最大深度,前剖面最低高度,前剖面下滑平均俯仰,前剖面上滑平均俯仰,前剖面运行时间");
                sw.Close();
                sw.Dispose();
              }
              StreamWriter sw2 = new StreamWriter(writename2, true, System.Text.Encoding.Default);
              sw2.WriteLine(strwrite);
              sw2.Close();
              sw2.Dispose();

              // Merged short-frame file for this number, placed next to the per-profile
              // short-frame files.
              string writename = fullWritePath.Replace(fi.Extension, "_" + datetime + "\\编号" + Convert.ToInt32(t.Gnumber, 16).ToString("00") + "-合并剖面-短帧.csv");
              FileInfo fi1 = new FileInfo(writename);
              if (!Directory.Exists(fi1.DirectoryName + "\\"))
                Directory.CreateDirectory(fi1.DirectoryName + "\\");
              if (!File.Exists(writename)) {
                FileStream fs = File.Create(writename);
                fs.Close();
                fs.Dispose();
                StreamWriter sw = new StreamWriter(writename, true, System.Text.Encoding.Default);
                sw.WriteLine("编号,天,时,分,秒,总秒数,总时间,校正时间,工作剖面,电压,消耗电量,工作模式,控制模式,经度,纬度,目标航向,目标深度,舱内压力,主控计算机,电子罗盘,高度计,铱星通讯,GPS定位,真空度传感器,CTD+DO,油馕系统,俯仰电机,滚转电机,主推电机,高压泵,油馕电位计,俯仰电位计,滚转电位计,24V电压,24V电流,舱内压力,姿态超限,深度异常,高度异常,升降速度慢,电机超限,最大半径,剖面超时,续航超时,漏水状态,航行结束,高压泵超时,俯仰超时,滚转超时,CTD+DO任务,FLBBCD任务,BB3任务,SUNA任务,MR任务,前剖面最大深度,前剖面最低高度,前剖面下滑平均俯仰,前剖面上滑平均俯仰,前剖面运行时间");
                sw.Close();
                sw.Dispose();
              }
              StreamWriter sw1 = new StreamWriter(writename, true, System.Text.Encoding.Default);
              sw1.WriteLine(strwrite);
              sw1.Close();
              sw1.Dispose();


            }
          }

          #endregion

        }
      } catch (Exception err) {
        // Any failure, from a malformed string, a bad hex number or a file error, propagates to
        // the caller; nothing is rolled back, so a row may already be in the per-profile file when
        // writing the merged one fails.
        throw err;
      }
    }
    #region 写入XML
    /// <summary>
    /// 发送命令时写Xml
    /// </summary>
    /// <param name="elementName"></param>
    /// <param name="elementContent"></param>
    public static void WriteToXml_uavlog_r(string elementName, string elementContent) {
      // Records one forwarded item per call in the hourly file under
      // Data\Forward\yyyyMMdd\yyyyMMdd转发数据使用\, as an r element under a uavlog root.
      try {
        string flagStr = "转发数据使用";
        // DateTime.Now is read once, so the day folder, the hour file name and the tm attribute
        // all agree even when the call runs across an hour or day boundary.
        DateTime currDt = DateTime.Now;
        // Format yyyyMMdd, used both for the day folder and inside the name of the folder beneath
        // it.
        string dateStr = string.Format("{0}{1}{2}", currDt.Year.ToString("0000"), currDt.Month.ToString("00")
                                        , currDt.Day.ToString("00"));
        // Format yyyyMMdd-HH, so each clock hour gets its own file and a new file starts when the
        // hour changes.
        string dateHourStr = string.Format("{0}{1}{2}-{3}", currDt.Year.ToString("0000")
                                              , currDt.Month.ToString("00"), currDt.Day.ToString("00"), currDt.Hour.ToString("00"));
        // Format yyyyMMddHHmmss, second resolution; entries written within the same second share a
        // tm value.
        string dateAndTimeStr = string.Format("{0}{1}{2}{3}{4}{5}", currDt.Year.ToString("0000"), currDt.Month.ToString("00")
                                      , currDt.Day.ToString("00"), currDt.Hour.ToString("00"), currDt.Minute.ToString("00"), currDt.Second.ToString("00"));
        string extension = ".xml";
        // Null, empty or white-space content writes nothing and creates no folder.
        if (!string.IsNullOrWhiteSpace(elementContent)) {
          if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Data"))
            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Data");
          if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Data\\" + "Forward"))
            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Data\\" + "Forward");
          if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Data\\" + "Forward" + "\\" + dateStr + "\\" + dateStr + flagStr))
            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Data\\" + "Forward" + "\\" + dateStr + "\\" + dateStr + flagStr);
          // The path is built from the process's current directory at call time, so files land
          // wherever that directory points when the call runs.
          string path = System.Environment.CurrentDirectory + "\\Data\\" + "Forward" + "\\" + dateStr + "\\" + dateStr + flagStr + "\\" + dateHourStr + extension;
          // A missing hour file is first saved with only an empty uavlog root, so the load below
          // always finds a document.
          if (!File.Exists(path)) {
            XmlDocument doc = new XmlDocument();
            XmlElement ele = doc.CreateElement("uavlog");//根节点
            doc.AppendChild(ele);//将根节点放入doc对象
            doc.Save(path);
          }
          // The whole file is loaded and saved again for every entry, so the time per call grows
          // with the number of entries already written in that hour.
          XmlDocument xml = new XmlDocument();
          xml.Load(path);
          // The root is found by name; if the file's root element has another name, root is null
          // and AppendChild throws, which is rethrown to the caller.
          XmlNode root = xml.SelectSingleNode("uavlog");
          XmlElement rele = xml.CreateElement("r");//创建节点
          rele.SetAttribute("tm", dateAndTimeStr);
          // elementName becomes an attribute name, so it must be a valid XML name or SetAttribute
          // throws; passing "tm" would replace the timestamp, since SetAttribute overwrites an
          // attribute of the same name.
          rele.SetAttribute(elementName, elementContent);
          root.AppendChild(rele);
          xml.Save(path);
        }
      } catch (Exception err) {
        throw err;
      }
    }
    /// <summary>
    /// 发送命令时写Xml
    /// </summary>
    /// <param name="elementName"></param>
    /// <param name="elementContent"></param>
    public static void WriteToXml(string uavlog, string rors, string deviceName, string elementName, string elementContent) {
      // Same steps as above, but the folder is Data\deviceName\yyyyMMdd\yyyyMMdd全部收发\. The root
      // element is named by uavlog and each entry element by rors, so callers choose both names.
      try {
        string flagStr = "全部收发";
        DateTime currDt = DateTime.Now;
        string dateStr = string.Format("{0}{1}{2}", currDt.Year.ToString("0000"), currDt.Month.ToString("00")
                                        , currDt.Day.ToString("00"));
        string dateHourStr = string.Format("{0}{1}{2}-{3}", currDt.Year.ToString("0000")
                                              , currDt.Month.ToString("00"), currDt.Day.ToString("00"), currDt.Hour.ToString("00"));
        string dateAndTimeStr = string.Format("{0}{1}{2}{3}{4}{5}", currDt.Year.ToString("0000"), currDt.Month.ToString("00")
                                      , currDt.Day.ToString("00"), currDt.Hour.ToString("00"), currDt.Minute.ToString("00"), currDt.Second.ToString("00"));
        string extension = ".xml";
        if (!string.IsNullOrWhiteSpace(elementContent)) {
          if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Data"))
            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Data");
          if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Data\\" + deviceName))
            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Data\\" + deviceName);
          if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Data\\" + deviceName + "\\" + dateStr + "\\" + dateStr + flagStr))
            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Data\\" + deviceName + "\\" + dateStr + "\\" + dateStr + flagStr);
          string path = System.Environment.CurrentDirectory + "\\Data\\" + deviceName + "\\" + dateStr + "\\" + dateStr + flagStr + "\\" + dateHourStr + extension;
          if (!File.Exists(path)) {
            XmlDocument doc = new XmlDocument();
            // uavlog names the root when the file is created and is used again to find it, so
            // every caller writing to the same device and hour must pass the same uavlog value.
            XmlElement ele = doc.CreateElement(uavlog);//根节点
            doc.AppendChild(ele);//将根节点放入doc对象
            doc.Save(path);
          }
          XmlDocument xml = new XmlDocument();
          xml.Load(path);
          XmlNode root = xml.SelectSingleNode(uavlog);
          // rors must be a valid XML element name, or CreateElement throws.
          XmlElement rele = xml.CreateElement(rors);//创建节点
          rele.SetAttribute("tm", dateAndTimeStr);
          rele.SetAttribute(elementName, elementContent);
          root.AppendChild(rele);
          xml.Save(path);
        }
      } catch (Exception err) {
        throw err;
      }
    }

    /// <summary>
    /// 发送命令时写Xml
    /// </summary>
    /// <param name="elementName"></param>
    /// <param name="elementContent"></param>
    public static void WriteToXml(string uavlog, string rors, string deviceName, string elementName, string elementContent, string anystring, string FlagStr) {
      // Same as the five-argument overload except that FlagStr replaces 全部收发 in the inner folder
      // name, so different flags keep their logs in separate folders under the same day.
      try {
        string flagStr = FlagStr;
        DateTime currDt = DateTime.Now;
        string dateStr = string.Format("{0}{1}{2}", currDt.Year.ToString("0000"), currDt.Month.ToString("00")
                                        , currDt.Day.ToString("00"));
        string dateHourStr = string.Format("{0}{1}{2}-{3}", currDt.Year.ToString("0000")
                                              , currDt.Month.ToString("00"), currDt.Day.ToString("00"), currDt.Hour.ToString("00"));
        string dateAndTimeStr = string.Format("{0}{1}{2}{3}{4}{5}", currDt.Year.ToString("0000"), currDt.Month.ToString("00")
                                      , currDt.Day.ToString("00"), currDt.Hour.ToString("00"), currDt.Minute.ToString("00"), currDt.Second.ToString("00"));
        string extension = ".xml";
        if (!string.IsNullOrWhiteSpace(elementContent)) {
          if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Data"))
            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Data");
          if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Data\\" + deviceName))
            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Data\\" + deviceName);
          if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Data\\" + deviceName + "\\" + dateStr + "\\" + dateStr + flagStr))
            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Data\\" + deviceName + "\\" + dateStr + "\\" + dateStr + flagStr);
          string path = System.Environment.CurrentDirectory + "\\Data\\" + deviceName + "\\" + dateStr + "\\" + dateStr + flagStr + "\\" + dateHourStr + extension;
          if (!File.Exists(path)) {
            XmlDocument doc = new XmlDocument();
            XmlElement ele = doc.CreateElement(uavlog);//根节点
            doc.AppendChild(ele);//将根节点放入doc对象
            doc.Save(path);
          }
          XmlDocument xml = new XmlDocument();
          xml.Load(path);
          XmlNode root = xml.SelectSingleNode(uavlog);
          XmlElement rele = xml.CreateElement(rors);//创建节点
          rele.SetAttribute("tm", dateAndTimeStr);
          rele.SetAttribute(elementName, elementContent);
          root.AppendChild(rele);
          xml.Save(path);
        }
      } catch (Exception err) {
        throw err;
      }
    }
    /// <summary>
    /// 发送命令时写Xml
    /// </summary>
    /// <param name="elementName"></param>
    /// <param name="elementContent"></param>
    public static void WriteToXml(string uavlog, string rors, string deviceName, string elementName, string elementContent, string communicatePath) {
      // Same as the five-argument overload, plus a path attribute holding communicatePath on each
      // entry.
      try {
        string flagStr = "全部收发";
        DateTime currDt = DateTime.Now;
        string dateStr = string.Format("{0}{1}{2}", currDt.Year.ToString("0000"), currDt.Month.ToString("00")
                                        , currDt.Day.ToString("00"));
        string dateHourStr = string.Format("{0}{1}{2}-{3}", currDt.Year.ToString("0000")
                                              , currDt.Month.ToString("00"), currDt.Day.ToString("00"), currDt.Hour.ToString("00"));
        string dateAndTimeStr = string.Format("{0}{1}{2}{3}{4}{5}", currDt.Year.ToString("0000"), currDt.Month.ToString("00")
                                      , currDt.Day.ToString("00"), currDt.Hour.ToString("00"), currDt.Minute.ToString("00"), currDt.Second.ToString("00"));
        string extension = ".xml";
        if (!string.IsNullOrWhiteSpace(elementContent)) {
          if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Data"))
            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Data");
          if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Data\\" + deviceName))
            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Data\\" + deviceName);
          if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Data\\" + deviceName + "\\" + dateStr + "\\" + dateStr + flagStr))
            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Data\\" + deviceName + "\\" + dateStr + "\\" + dateStr + flagStr);
          string path = System.Environment.CurrentDirectory + "\\Data\\" + deviceName + "\\" + dateStr + "\\" + dateStr + flagStr + "\\" + dateHourStr + extension;
          if (!File.Exists(path)) {
            XmlDocument doc = new XmlDocument();
            XmlElement ele = doc.CreateElement(uavlog);//根节点
            doc.AppendChild(ele);//将根节点放入doc对象
            doc.Save(path);
          }
          XmlDocument xml = new XmlDocument();
          xml.Load(path);
          XmlNode root = xml.SelectSingleNode(uavlog);
          XmlElement rele = xml.CreateElement(rors);//创建节点
          rele.SetAttribute("tm", dateAndTimeStr);
          rele.SetAttribute(elementName, elementContent);
          // Set after the content attribute, so an elementName of "path" would be overwritten
          // here.
          rele.SetAttribute("path", communicatePath);
          root.AppendChild(rele);
          xml.Save(path);
        }
      } catch (Exception err) {
        throw err;
      }
    }

    /// <summary>
    /// Dispatches by array length: 5 items map to (uavlog, rors, deviceName, elementName,
    /// elementContent), 6 add communicatePath, and 7 add anystring and FlagStr. Any other length
    /// writes nothing and raises no error.
    /// </summary>
    public static void WriteToXml(string[] str) {
      if (str.Length == 5) {
        WriteToXml(str[0], str[1], str[2], str[3], str[4]);
      } else if (str.Length == 6) {
        WriteToXml(str[0], str[1], str[2], str[3], str[4], str[5]);
      } else if (str.Length == 7) {
        WriteToXml(str[0], str[1], str[2], str[3], str[4], str[5], str[6]);
      }
    }
    #endregion

    #region TTDTU

    /// <summary>
    /// Builds the TTDTU login command as ASCII bytes. Example: loginName "u1" and loginPassword "p"
    /// give the inner text "^$u1,p,LOGIN,d, D$^" of 19 characters, so the bytes spell
    /// *AT^IOTDATA=19,"^$u1,p,LOGIN,d, D$^".
    /// </summary>
    public static byte[] GetLoginByteArrayOfTTDTU(string loginName, string loginPassword) {
      try {
        string strToBeSend = "";
        string strLogin = string.Format("^${0},{1},LOGIN,d, D$^", loginName, loginPassword);
        // The length is a character count, which matches the byte count because the text is
        // encoded as ASCII; Encoding.ASCII turns any non-ASCII character into '?'.
        strToBeSend = string.Format("*AT^IOTDATA={0},\"{1}\"", strLogin.Length, strLogin);
        byte[] byteSendToNet = ConvertStringToByteArray_ASCII(strToBeSend);
        return byteSendToNet;
      } catch (Exception err) {
        throw err;
      }
    }
    /// <summary>
    /// Builds a TTDTU send command from an ASCII header, the payload as raw bytes and an ASCII
    /// trailer, all wrapped in *AT^IOTDATA=length,"...". The hex payload is converted to binary
    /// first, so the length counts its bytes, not its hex characters.
    /// </summary>
    public static byte[] GetSendByteArrayOfTTDTU(string senderName, string password, string recvName, string hexStringWithSpaceToBeSend) {
      try {
        // hexStringWithSpaceToBeSend=0F 01 01 02 03 04 05 03 03 03 10 11 12 13 10 11 12 13 10 11
        byte[] byteOfPackByOneTimes = ConvertHexStringWithSpaceToByteArray(hexStringWithSpaceToBeSend);

        // Example: senderName "a", password "b" and recvName "c" give the 14-character prefix
        // "^$a,b,SEND,c, ".
        string strbefore = string.Format("^${0},{1},SEND,{2}, ", senderName, password, recvName);
        string strAfter = "$^";
        byte[] byteBefore = ConvertStringToByteArray_ASCII(strbefore);
        byte[] byteAfter = ConvertStringToByteArray_ASCII(strAfter);
        // Order matters: prefix, then payload, then "$^", since the length below is taken from
        // this combined array.
        byte[] netByteArray = CombineTwoByteArray(byteBefore, byteOfPackByOneTimes);
        netByteArray = CombineTwoByteArray(netByteArray, byteAfter);
        // With the example prefix and the two-byte payload "0F 01", the length is 14 + 2 + 2 = 18,
        // giving *AT^IOTDATA=18," ahead of the body.
        int lengthForNet_lengthOfByteArray = netByteArray.Length;
        string strTail = string.Format(@"*AT^IOTDATA={0},""", lengthForNet_lengthOfByteArray);
        byte[] byteSendToNet_strTail = ConvertStringToByteArray_ASCII(strTail);
        byte[] byteEnd = ConvertStringToByteArray_ASCII(@"""");
        // The command text with its opening quote goes first, then the body, then the closing
        // quote.
        byte[] byteSendToNet_byteBody = CombineTwoByteArray(byteSendToNet_strTail, netByteArray);
        byte[] byteSendToNet = CombineTwoByteArray(byteSendToNet_byteBody, byteEnd);
        return byteSendToNet;
      } catch (Exception err) {
        throw err;
      }
    }

    #endregion


    /// <summary>
    /// 每多少个字符插入一个其它的字符
    /// </summary>
    /// <param name="input">所要处理的源字符串</param>
    /// <param name="interval">每间隔多少个字符</param>
    /// <param name="value">插入的字符</param>
    /// <returns></returns>
    public static string InsertFormat(string input, int interval, string value) {
      // Null and empty input are returned unchanged.
      if (!string.IsNullOrEmpty(input)) {
        // Each insertion lengthens the string, so the next position steps interval + 1 to skip the
        // inserted text; that step fits a one-character value. Example: "ABCDEF", interval 2,
        // value " ": inserting at 2 gives "AB CDEF", at 5 gives "AB CD EF", and 8 is not below the
        // new length 8, so no trailing separator is added. interval must be positive: at 0 the
        // string grows as fast as i and the loop never ends.
        for (int i = interval; i < input.Length; i += (interval + 1)) {
          input = input.Insert(i, value);
        }
        return input;
      } else {
        return input;
      }
    }

    #region 不断地往RichTextBox文本框添加文字
    /// <summary>
    /// Adds a line prefixed with 【yyyy/MM/dd HH:mm:ss】, trims old blocks and scrolls to the end;
    /// null or empty text adds nothing. The box is a WPF control, so the call has to run on the
    /// thread that owns it.
    /// </summary>
    public static void AppendTextTo(RichTextBox rtb, string str) {
      if (!string.IsNullOrEmpty(str)) {
        DateTime currDt = DateTime.Now;
        string dateAndTimeStr = string.Format("{0}/{1}/{2} {3}:{4}:{5}", currDt.Year.ToString("0000"), currDt.Month.ToString("00")
                                      , currDt.Day.ToString("00"), currDt.Hour.ToString("00"), currDt.Minute.ToString("00"), currDt.Second.ToString("00"));
        str = "【" + dateAndTimeStr + "】" + str;
        // The block count is checked after this append, so the new line is included, and at most
        // one old block is removed per call.
        rtb.AppendText(str + Environment.NewLine);
        // if there are more than 50 blocks, remove the first one.
        if (rtb.Document.Blocks.Count > 50)
          rtb.Document.Blocks.Remove(rtb.Document.Blocks.FirstBlock);
        // Keeps the newest line in view after the append and any removal.
        rtb.ScrollToEnd();
      }
    }
    /// <summary>
    /// 不断往TextBox文本框添加字符串
    /// </summary>
    /// <param name="rtb"></param>
    /// <param name="str"></param>
    /// <param name="AddDateTime"></param>
    public static void AppendTextTo(RichTextBox rtb, string str, bool AddDateTime) {
      // Same as the overload above, except the timestamp prefix is added only when AddDateTime is
      // true.
      if (!string.IsNullOrEmpty(str)) {
        if (AddDateTime) {
          DateTime currDt = DateTime.Now;
          string dateAndTimeStr = string.Format("{0}/{1}/{2} {3}:{4}:{5}", currDt.Year.ToString("0000"), currDt.Month.ToString("00")
                                        , currDt.Day.ToString("00"), currDt.Hour.ToString("00"), currDt.Minute.ToString("00"), currDt.Second.ToString("00"));
          str = "【" + dateAndTimeStr + "】" + str;
        }
        rtb.AppendText(str + Environment.NewLine);
        // if there are more than 50 blocks, remove the first one.
        if (rtb.Document.Blocks.Count > 50)
          rtb.Document.Blocks.Remove(rtb.Document.Blocks.FirstBlock);
        rtb.ScrollToEnd();
      }
    }
    #endregion
    /// <summary>
    /// Turns spaced hex text such as "48 69" into the characters "Hi". Bytes above 0x7F come out as
    /// '?' because Encoding.ASCII replaces them, and malformed tokens go through the hex parser's
    /// message box and exception.
    /// </summary>
    public static string ConvertHexStringToCharacterString(string str) {
      byte[] byteOfWuXian = ConvertHexStringWithSpaceToByteArray(str);
      string strResult = System.Text.Encoding.ASCII.GetString(byteOfWuXian);
      return strResult;
    }
    /// <summary>
    /// Same ASCII decoding, for bytes already held in a list.
    /// </summary>
    public static string ConvertByteListToCharacterString(List<byte> byteList) {
      byte[] byteOfWuXian = ConvertByteListToByteArray(byteList);
      string strResult = System.Text.Encoding.ASCII.GetString(byteOfWuXian);
      return strResult;
    }
    #region ascill数组与string字符串的转换等
    /// <summary>
    /// One byte per character; characters outside ASCII become '?'.
    /// </summary>
    public static byte[] ConvertStringToByteArray_ASCII(string str) {
      byte[] byteSendToNet = System.Text.Encoding.ASCII.GetBytes(str);
      return byteSendToNet;
    }
    /// <summary>
    /// Returns a new array holding byteArray1's bytes followed by byteArray2's; a null argument
    /// makes Concat throw ArgumentNullException.
    /// </summary>
    public static byte[] CombineTwoByteArray(byte[] byteArray1, byte[] byteArray2) {
      byte[] byteArray = new byte[byteArray1.Length + byteArray2.Length];
      byteArray = byteArray1.Concat(byteArray2).ToArray();
      return byteArray;
    }
    #endregion
    /// <summary>
    /// 将 "A5 5A 26 01 08 D5 30 EC ED EE EF EA EB EC ED F0 88 01 7E AE 0F B0 17 20 2D 0D 1B 0A 09 0A 04 14 37 0A 14 14 05 09 87 55 5A" 字符串转为8位的字节
    /// </summary>
    public static System.Collections.Generic.List<byte> ConvertHexStringWithSpaceToByteList(string str) {
      try {
        // Only the space character separates tokens; runs of spaces collapse through
        // RemoveEmptyEntries, but tabs or line breaks stay inside tokens and make parsing fail.
        string[] aStrArray = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        System.Collections.Generic.List<byte> bList = new System.Collections.Generic.List<byte>();
        foreach (string one in aStrArray) {
          // Each token is read as base 16, so "A5" becomes 165 and "5" becomes 5; a token above FF
          // such as "A55A" throws OverflowException, and a non-hex token throws FormatException.
          bList.Add(Convert.ToByte(one, 16));
        }
        return bList;
      } catch (Exception err) {
        // On any bad token this shows a message box and rethrows, so callers get the
        // FormatException and not a null list.
        System.Windows.MessageBox.Show("LE1498:" + err.ToString() + "\nstr:" + str);
        throw;
      }

    }
    /// <summary>
    /// Copies the list into a new array of the same length.
    /// </summary>
    public static byte[] ConvertByteListToByteArray(System.Collections.Generic.List<byte> byteList) {
      byte[] retList = byteList.ToArray();
      return retList;
    }
    /// <summary>
    /// Parses spaced hex text into a byte array through the list parser above, so its token rules
    /// and error handling apply here too.
    /// </summary>
    public static byte[] ConvertHexStringWithSpaceToByteArray(string str) {
      byte[] retList = ConvertByteListToByteArray(ConvertHexStringWithSpaceToByteList(str));
      return retList;
    }

    // 二进制数组转十六进制字符串(不带空格)
    public static string ConvertByteArrayToHexStringWithoutSpace(byte[] data) {
      System.Text.StringBuilder sb = new System.Text.StringBuilder(data.Length * 3);
      foreach (byte b in data) {
        // PadLeft keeps single-digit values two characters wide, so {0x0F, 0xA5} becomes "0FA5"
        // after the upper-casing below.
        sb.Append(Convert.ToString(b, 16).PadLeft(2, '0'));
      }
      return sb.ToString().ToUpper();
    }

    /// <summary>
    /// List<byte> 转换为2#16字符串表示
    /// </summary>
    /// <param name="bytesBuffer"></param>
    /// <returns></returns>
    public static string ConvertByteListToHexStringWithSpace(System.Collections.Generic.List<byte> bytesBuffer) {
      // Every byte, the last included, is followed by a space, so [0x0F, 0xA5] yields "0F A5 " and
      // an empty list yields "".
      string strResult = "";
      foreach (byte one in bytesBuffer) {
        strResult += Convert.ToString(one, 16).PadLeft(2, '0').ToUpper() + " ";
      }
      return strResult;
    }
    /// <summary>
    /// Wraps a spaced hex payload in an Iridium frame: A5 5A, a length byte, 02, the payload, then
    /// a check byte added by AddIridiumCheckByte.
    /// </summary>
    public static string AddIridiumCover(string str) {
      string strWithoutSpace = str.Trim().Replace(" ", "");
      // The length field is payload bytes + 5. Example: "01 02 03" has six hex characters, so 3 +
      // 4 + 1 = 8 and the frame starts "A5 5A 08 02 01 02 03". From a 251-byte payload on, the sum
      // reaches 256 and the hex field takes three digits. The payload itself goes in as
      // str.Trim(), keeping its own spacing.
      string strNew = string.Format("A5 5A {0} 02 {1}", Convert.ToString((strWithoutSpace.Length / 2 + 4 + 1), 16).PadLeft(2, '0').ToUpper(), str.Trim());
      string str2 = AddIridiumCheckByte(strNew);
      return str2;
    }
    /// <summary>
    /// The source text is set on a fresh AddChecksum before IridiumData is called, and that call's
    /// output is returned.
    /// </summary>
    public static string AddIridiumCheckByte(string str) {
      AddChecksum add = new AddChecksum();
      add.SourceHexStringWithSpace = str;
      return add.IridiumData();
    }
    /// <summary>
    /// Same pattern, using the wireless variant of AddChecksum.
    /// </summary>
    public static string AddWirelessCheckByte(string str) {
      AddChecksum add = new AddChecksum();
      add.SourceHexStringWithSpace = str;
      return add.WirelessData();
    }
    /// <summary>
    /// Returns the Checksum object's verdict for the Iridium format; the input is passed as spaced
    /// hex text, set before the check runs.
    /// </summary>
    public static bool CheckIridiumData(string str) {
      Checksum add = new Checksum();
      add.SourceHexStringWithSpace = str;
      return add.IridiumData();
    }
    /// <summary>
    /// Same pattern, using the wireless check of Checksum.
    /// </summary>
    public static bool CheckWirelessData(string str) {
      Checksum add = new Checksum();
      add.SourceHexStringWithSpace = str;
      return add.WirelessData();
    }
    /// <summary>
    /// One Checksum object serves both tests; because || short-circuits, the Iridium test runs only
    /// when the wireless test returns false.
    /// </summary>
    public static bool CheckWirelessOrIridiumData(string str) {
      Checksum add = new Checksum();
      add.SourceHexStringWithSpace = str;
      return add.WirelessData() || add.IridiumData();
    }
  }
}
