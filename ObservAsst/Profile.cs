/*
 * Keeps the program's shared state in static members that any code can read or write without an
 * instance, so each value lives for the whole process and a change made in one place is seen
 * everywhere. Scalar properties hold single strings, counts, flags, times and a timer, while
 * fixed-size arrays hold records alongside separate integer counts. Apart from allocating the
 * arrays and setting two counters to zero, nothing here assigns or resets a value, so callers must
 * set a member before relying on it and keep every index inside its array's length.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

namespace ObservAsst
{
    /// <summary>
    /// Before any assignment, string members are null, int members 0, bool members false, DateTime
    /// members DateTime.MinValue and TimeSpan members TimeSpan.Zero.
    /// </summary>
    public static class Profile
    {
        public static string ThisFirstTime { get; set; }
        public static string ThisInstruction { get; set; }
        public static bool ThisTimeOnStarted { get; set; }
        public static bool ThisSubs { get; set; }
        public static bool ThisLock { get; set; }
        public static bool ThisComm { get; set; }
        public static string ThisCommC { get; set; }
        public static bool ThisSAlone { get; set; }
        public static string ThisSAloneC { get; set; }
        public static string ThisGUmp12 { get; set; }
        public static string ThisGUmp34 { get; set; }
        public static string ThisLockS { get; set; }
        public static bool ThisScore { get; set; }
        public static string ThisScoreC { get; set; }
        public static bool ThisLink { get; set; }
        public static string ThisLinkC { get; set; }
        public static bool ThisCommCh { get; set; }
        public static bool ThisUmpCh { get; set; }
        public static bool ThisMasterReload { get; set; }
        public static string ThisIEReloaded { get; set; }
        public static string ThisIEGameExported { get; set; }
        public static bool ThisImpExpFinished { get; set; }
        /// <summary>
        /// A public field rather than a property, so it can be passed by ref; the explicit 0 equals
        /// the default.
        /// </summary>
        public static int ThisNimlist=0;
        public static string ThisObservationIndexRecord { get; set; }
        public static string ThisWhenObserved { get; set; }
        public static int ThisNumChecks { get; set; }
        public static string ThisRepType { get; set; }
        public static string ThisIdent { get; set; }
        public static string ThisDirect { get; set; }
        public static string ThisPhoneContext { get; set; }
        public static string ThisDirectoryMain { get; set; }
        public static int ThisNewUmp { get; set; }
        public static int ThisNewUmpI { get; set; }
        public static string ThisPeriodName { get; set; }
        public static string ThisPeriodNameAbbrev { get; set; }
        public static int NumPeriodsPerGame { get; set; }
        public static string OneDriveId { get; set; }
        public static string ThisUmpsLoaded { get; set; }
        public static int ThisUpToHere { get; set; }
        public static string ThisDirectoryExport { get; set; }
        public static string ThisDirectoryImport { get; set; }
        public static int ThisGame { get; set; }
        public static string ThisDate { get; set; }
        public static string ThisTime { get; set; }
        public static string ThisGrade { get; set; }
        public static string ThisHome { get; set; }
        public static string ThisAway { get; set; }
        public static string ThisGround { get; set; }
        public static string ThisCommType { get; set; }
        public static string ThisCommTypeAbbrev { get; set; }
        public static string ThisComment { get; set; }
        public static string ThisGameRecord { get; set; }
        public static int ThisCommentId { get; set; }
        /// <summary>
        /// A System.Threading.Timer calls its callback on a thread-pool thread, so a callback that
        /// reads or writes these static members does so off the UI thread.
        /// </summary>
        public static System.Threading.Timer ThisClockTime { get; set; }
        public static int ThisPeriod { get; set; }
        public static string ThisCTime { get; set; }
        public static int ThisGroupId { get; set; }
        public static string ThisGroup { get; set; }
        public static string ThisCat { get; set; }
        public static string ThisQPrefix { get; set; }
        public static string ThisPCCat { get; set; }
        public static int ThisUmp { get; set; }
        public static string ThisUmpName { get; set; }
        public static string ThisUmpType { get; set; }
        public static string ThisUmpTypeAbbrev { get; set; }
        public static string ThisQRunning { get; set; }
        /// <summary>
        /// ThisOrigTime, ThisNewTime and ThisTimeSpan are independent properties; nothing here
        /// derives the span from the two times, so code that changes one must update the others
        /// itself.
        /// </summary>
        public static DateTime ThisOrigTime { get; set; }
        public static DateTime ThisNewTime { get; set; }
        public static TimeSpan ThisTimeSpan { get; set; }
        public static TimeSpan ThisTOTimeSpan { get; set; }
        /// <summary>
        /// The same holds for ThisTOTime, ThisTONewTime, ThisTOTimeSpan and ThisSaveTOTime: no code
        /// here links them.
        /// </summary>
        public static DateTime ThisTOTime { get; set; }
        public static DateTime ThisTONewTime { get; set; }
        public static string ThisRestart { get; set; }
        public static string ThisChangedComment { get; set; }
        public static string ThisUmpPhone1 { get; set; }
        public static string ThisUmpPhone2 { get; set; }
        public static string ThisUmpEmail { get; set; }
        public static string ThisGameStatus { get; set; }
        public static string ThisEmail { get; set; }
        public static string ThisNextRefreshSwitch { get; set; }
        public static string ThisNextRefresh { get; set; }
        public static string ThisCommPrefix { get; set; }
        public static string ThisGameFile { get; set; }
        public static string ThisGameFileOut { get; set; }
        public static string ThisFileCont { get; set; }
        public static string ThisCommentsChanged { get; set; }
        public static string ThisPeriod1 { get; set; }
        public static string ThisPeriod2 { get; set; }
        public static string ThisCTime1 { get; set; }
        public static string ThisObserver { get; set; }
        public static string ThisContact { get; set; }
        public static int ThisNcpg{ get; set; }//Number of Comments Per Game
        public static int ThisNcx { get; set; } //Number of Comments for the current report
        public static int ThisNcg { get; set; }     //Number of Games
        public static int ThisNca { get; set; }     //Number of Comments
        public static int ThisNum { get; set; }     //Umpire number
        public static int ThisNcpc { get; set; }    //Number of Current Comments during save  
        public static int ThisNcnu { get; set; }    //Number of New UmpTypes to add to the database
        public static int ThisNcdu { get; set; }    //Number of Deleted UmpTypes to delete from the database
        public static int ThisNcau { get; set; }    //Number of New Added UmpTypes to add to the database
        public static int ThisNcgx { get; set; }    //Number of Games in the Future
        public static int ThisNie { get; set; }     //Number of Games in the Import/Export file
        public static int ThisNcxz { get; set; }    //Number of UmpTypes to delete from the database
        public static bool ThisTimeOn { get; set; } //Umpire was announced - clock is on
        public static string ThisTimeOnC { get; set; } //Time on for periods
        public static int ThisPeriodTime { get; set; } //time length for periods and time outs
        public static bool ThisTimeStopped { get; set; } //clock timer is stopped
        public static string ThisFileContents { get; set; } //contents of game file
        public static DateTime ThisSaveTOTime { get; set; } //time of TO start
        public static string ThisUmpSelected { get; set; }
        public static string ThisMaxPeriod { get; set; }
        public static string ThisUmpTitle { get; set; }
        public static string ThisLeague { get; set; }   //first line of Game File 
        public static int ThisNcpt { get; set; }    //Number of Comments Per Period
       
        /// <summary>
        /// Four separate time strings numbered 1 to 4, matching in count the four columns of
        /// qtrscore and the Tot1 to Tot4 fields of VTotals.
        /// </summary>
        public static string QTime1 { get; set; }
        public static string QTime2 { get; set; }
        public static string QTime3 { get; set; }
        public static string QTime4 { get; set; }
        /// <summary>
        /// cx has indices 0 to 11; index 12 or above throws IndexOutOfRangeException, as with every
        /// fixed-size array here.
        /// </summary>
        public static Umpire[] cx = new Umpire[12];
        /// <summary>
        /// Same length as cx, so an index valid in one is valid in the other.
        /// </summary>
        public static Umpire[] cxps = new Umpire[12];
        /// <summary>
        /// Room for 200 games, the same as ie below, so a full list in either fits the other.
        /// </summary>
        public static Games[] cg = new Games[200];
        /// <summary>
        /// Room for 600 entries, the same capacity as wm.
        /// </summary>
        public static Comments[] ca = new Comments[600];
        public static UmpList[] cu = new UmpList[2000];
        /// <summary>
        /// cpg and cpc start with all 80 and 400 slots null, since PredefinedGroup and
        /// PredeterminedComment are classes; each slot must be given a new object before its
        /// properties are set.
        /// </summary>
        public static PredefinedGroup[] cpg = new PredefinedGroup[80];
        public static PredeterminedComment[] cpc = new PredeterminedComment[400];
        /// <summary>
        /// These four lists each hold up to 50 entries; cnu uses UmpList like cu but is a separate
        /// array.
        /// </summary>
        public static UmpList[] cnu = new UmpList[50]; //New UmpTypes to add to the database
        public static NewDelUmp[] cdu = new NewDelUmp[50]; //Deleted UmpTypes to delete in the database
        public static NewAddUmp[] cau = new NewAddUmp[50]; //Added Umpires to add to the database
        public static NewDelUmp[] cxz = new NewDelUmp[50]; //UmpTypes to delete from the database
        /// <summary>
        /// cgx and cxx both hold 40 games, a fifth of cg's 200.
        /// </summary>
        public static Games[] cgx = new Games[40]; //Games List from Future
        public static Games[] cxx = new Games[40];
        public static Games[] ie = new Games[200]; //Import/Export file games
        /// <summary>
        /// A public field, distinct from the ThisNcgx property; writing one leaves the other
        /// unchanged.
        /// </summary>
        public static int ThisNcxx = 0; //Number of Games in the Future

        /// <summary>
        /// imlist and imn both have 100 slots, so index i lines up between them; imn entries start
        /// at 0 and imlist entries at null.
        /// </summary>
        public static string[] imlist = new string[100]; //Import list
        public static int[] imn = new int[100]; //Import numeric list
        public static ProfType[] cpt = new ProfType[7];
        /// <summary>
        /// A rectangular array indexed as qtrscore[row, column], with row 0 to 1 and column 0 to 3;
        /// its row count matches CScore's length of 2.
        /// </summary>
        public static AScores[,] qtrscore = new AScores[2, 4];
        public static AScores[] CScore= new AScores[2];
        /// <summary>
        /// 600 WormMove slots, null until assigned; numwm is a separate property that this class
        /// does not tie to the array's length.
        /// </summary>
        public static WormMove[] wm= new WormMove[600];
        public static int numwm {get;set;}
    }
}
