/*
 * Shows a one-match scoreboard page built from the shared static Profile state. The page shows a
 * header, the period status and clock, a goals/behinds/points table per quarter for both sides,
 * and the current totals. A SkiaSharp paint handler rebuilds Profile.wm from the comment records
 * in Profile.ca, keeping a running score and cumulative quarter seconds, then draws it as a
 * stepped line with dark red quarter markers. Sending hides the buttons, captures the screen
 * through the IFiles dependency service, saves the capture as a PNG, restores the buttons, emails
 * the file and pops the modal page.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObservAsst.Interfaces;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Android.Graphics;

namespace ObservAsst
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Scores : ContentPage
    {
        public Scores()
        {
            // Must run before any label is touched, because it creates the named XAML elements
            // used below.
            InitializeComponent();

            Canvas1.BackgroundColor = Xamarin.Forms.Color.Gray;
            
            lblTitle.Text = Profile.ThisDate + " - " + Profile.ThisTime + " \n" + Profile.ThisGrade + " : " + Profile.ThisHome + " V " + Profile.ThisAway + "\nat " + Profile.ThisGround;
            
            lblQtr.Text = Profile.ThisPeriodNameAbbrev + " " + Profile.ThisPeriod;
            // An empty clock and a period flagged "N" both show 0:00 with " Ended" appended, e.g.
            // an abbreviation "Q" and period "3" give "Q 3 Ended".
            if (Profile.ThisCTime == "") //has all periods finished
            { 
                lblTime.Text = "0:00";
                lblQtr.Text = lblQtr.Text + " Ended";
            }
            else if (Profile.ThisQRunning == "N")
            {
                lblTime.Text = "0:00";
                lblQtr.Text = lblQtr.Text + " Ended";
            }
            else
            {
                // Otherwise the stored clock string is shown unchanged.
                lblTime.Text = Profile.ThisCTime;
            }

            lblHome2.Text = Profile.ThisHome;
            lblAway2.Text = Profile.ThisAway;
            // The first qtrscore index picks the side (0 feeds the home labels, 1 the away labels)
            // and the second picks the quarter (0 to 3 for Q1 to Q4); P is shown as stored, not
            // recomputed.
            lblHomeQ1G.Text = Profile.qtrscore[0, 0].G.ToString();
            lblHomeQ1B.Text = Profile.qtrscore[0, 0].B.ToString();
            lblHomeQ1P.Text = Profile.qtrscore[0, 0].P.ToString();
            lblAwayQ1G.Text = Profile.qtrscore[1, 0].G.ToString();
            lblAwayQ1B.Text = Profile.qtrscore[1, 0].B.ToString();
            lblAwayQ1P.Text = Profile.qtrscore[1, 0].P.ToString();
            lblHomeQ2G.Text = Profile.qtrscore[0, 1].G.ToString();
            lblHomeQ2B.Text = Profile.qtrscore[0, 1].B.ToString();
            lblHomeQ2P.Text = Profile.qtrscore[0, 1].P.ToString();
            lblAwayQ2G.Text = Profile.qtrscore[1, 1].G.ToString();
            lblAwayQ2B.Text = Profile.qtrscore[1, 1].B.ToString();
            lblAwayQ2P.Text = Profile.qtrscore[1, 1].P.ToString();
            lblHomeQ3G.Text = Profile.qtrscore[0, 2].G.ToString();
            lblHomeQ3B.Text = Profile.qtrscore[0, 2].B.ToString();
            lblHomeQ3P.Text = Profile.qtrscore[0, 2].P.ToString();
            lblAwayQ3G.Text = Profile.qtrscore[1, 2].G.ToString();
            lblAwayQ3B.Text = Profile.qtrscore[1, 2].B.ToString();
            lblAwayQ3P.Text = Profile.qtrscore[1, 2].P.ToString();
            lblHomeQ4G.Text = Profile.qtrscore[0, 3].G.ToString();
            lblHomeQ4B.Text = Profile.qtrscore[0, 3].B.ToString();
            lblHomeQ4P.Text = Profile.qtrscore[0, 3].P.ToString();
            lblAwayQ4G.Text = Profile.qtrscore[1, 3].G.ToString();
            lblAwayQ4B.Text = Profile.qtrscore[1, 3].B.ToString();
            lblAwayQ4P.Text = Profile.qtrscore[1, 3].P.ToString();
            lblTimeQ1.Text = Profile.QTime1;
            lblTimeQ2.Text = Profile.QTime2;
            lblTimeQ3.Text = Profile.QTime3;
            lblTimeQ4.Text = Profile.QTime4;
            lblHome1.Text = Profile.ThisHome;
            lblAway1.Text = Profile.ThisAway;

            // Totals come from Profile.CScore, separately from the quarter table, so the two can
            // differ if the shared state does.
            RefreshScoreOnScreen();

        }
        private void RefreshScoreOnScreen()
        {
            lblHG.Text = Profile.CScore[0].G.ToString();
            lblHB.Text = Profile.CScore[0].B.ToString();
            // Points are derived as goals times six plus behinds, e.g. 10 goals and 8 behinds show
            // 68.
            lblHP.Text = (Profile.CScore[0].G * 6 + Profile.CScore[0].B).ToString();
            lblAG.Text = Profile.CScore[1].G.ToString();
            lblAB.Text = Profile.CScore[1].B.ToString();
            lblAP.Text = (Profile.CScore[1].G * 6 + Profile.CScore[1].B).ToString();
        }

        private async void BtnSendClicked(object sender, EventArgs e)
        {
            // Both buttons are hidden before the capture so they do not appear in the image; they
            // are shown again once the bitmap has been written.
            btnSend.IsVisible = false;
            btnClose.IsVisible = false;

            //get bit map image without the buttons
            string filePath = Profile.ThisDirectoryMain + "/screenimage.png";
            // Capture returns encoded image bytes that are decoded into an Android Bitmap.
            MemoryStream memory = new MemoryStream(DependencyService.Get<IFiles>().Capture());
            Bitmap bitmap = BitmapFactory.DecodeStream(memory);
            // The previous image is deleted first so the existence check lets it be rewritten; if
            // the file is still there, the write is skipped and the existing file is sent.
            DependencyService.Get<IFiles>().DeleteFile(filePath);

            if (!File.Exists(filePath))
            {
                using (var streamtofile = new FileStream(filePath, FileMode.Create))
                {
                    if (bitmap.Compress(Bitmap.CompressFormat.Png, 50, streamtofile))
                        streamtofile.Flush();
                }
            }
            // Recycle releases the bitmap's native pixel memory before the managed wrapper is
            // disposed.
            bitmap.Recycle();
            bitmap.Dispose();

            btnSend.IsVisible = true;
            btnClose.IsVisible = true;
            // The email is sent with the saved path, then the modal page closes.
            DependencyService.Get<IFiles>().SendPic(Profile.ThisEmail, "Score from Observations", "Score from Observations", filePath, "email");
            await Navigation.PopModalAsync();
        }

        private async void BtnCloseClicked(object sender, EventArgs e)
        {
            // Only the close path sets this shared flag; the send path leaves it unchanged.
            Profile.ThisCommentsChanged = "Y";
            await Navigation.PopModalAsync();
        }


        /// <summary>
        /// Redraws the score worm on every paint, rebuilding Profile.wm from scratch each time.
        /// </summary>
        void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {

            int YScale = 0;
            long XScale = 0;
            var surface = e.Surface;
           var canvas = surface.Canvas;

            //make canvas 40% of view port height
            Canvas1.WidthRequest = Xamarin.Forms.Application.Current.MainPage.Width;
            Canvas1.HeightRequest = Xamarin.Forms.Application.Current.MainPage.Height * 0.4;
            canvas.Clear();

            // Black draws axes and labels, white fills the background, navy draws the worm and
            // dark red the quarter markers; each paint is disposed when the handler returns.
            using var paint = new SKPaint
            {
                Color = SKColors.Black,
                StrokeWidth = 5,
                StrokeCap = SKStrokeCap.Round,
                TextSize = 60,
            };
            using var paintw = new SKPaint
            {
                Color = SKColors.White,
                StrokeWidth = 5,
                StrokeCap = SKStrokeCap.Round,
                TextSize = 60,
            };

            using var paintb = new SKPaint
            {
                Color = SKColors.Navy,
                StrokeWidth = 5,
                  StrokeCap = SKStrokeCap.Round,
                TextSize = 60,
            };
            using var paintr = new SKPaint
            {
                Color = SKColors.DarkRed,
                StrokeWidth = 5,
               StrokeCap = SKStrokeCap.Round,
                TextSize = 60,
            };
            using var paintg = new SKPaint
            {
                Color = SKColors.Green,
                StrokeWidth = 5,
                StrokeCap = SKStrokeCap.Round,
                TextSize = 60,
            };

            //bulid WormMove
            Profile.numwm = 0;
            // cum_qtrtime holds the summed length of the quarters that have ended so far, and
            // run_score is the running total after each scoring record.
            long cum_qtrtime = 0;
            long old_cumtime = 0;
            int run_score = 0;
            int score_max = 0;
            int score_min = 0;
            // Entries are added in the order of Profile.ca; later, the last entry's CumSec is
            // taken as the full time span of the x axis.
            for (int idx = 0; idx < Profile.ThisNca; idx++) //Worm is meanless without all quarters
            {
                string combined = Profile.ca[idx].CommentTypeAbbrev;
                // The snapshot places a scoring record after all earlier quarters, e.g. quarters
                // of 20:00 and 21:30 (2490 s) plus a clock of 5:15 give CumSec 2805.
                old_cumtime = cum_qtrtime;
                switch (combined)
                {
                    case "ahg":
                        run_score = run_score + 6;
                        // "s" marks a scoring step; each recognised code moves run_score by 6 or
                        // 1, and its "r" counterpart applies the opposite sign.
                        Profile.wm[Profile.numwm] = new WormMove() { Period = Profile.ca[idx].Period, CTime = Profile.ca[idx].CTime, CSec = ConvertTimeToSecs(Profile.ca[idx].CTime), CumSec = old_cumtime + ConvertTimeToSecs(Profile.ca[idx].CTime), wtype = "s", RunScore = run_score };
                        Profile.numwm++;
                        break;
                    case "rhg":
                        run_score = run_score - 6;
                        Profile.wm[Profile.numwm] = new WormMove() { Period = Profile.ca[idx].Period, CTime = Profile.ca[idx].CTime, CSec = ConvertTimeToSecs(Profile.ca[idx].CTime), CumSec = old_cumtime + ConvertTimeToSecs(Profile.ca[idx].CTime), wtype = "s", RunScore = run_score };
                        Profile.numwm++;
                        break;
                    case "ahb":
                        run_score = run_score + 1;
                        Profile.wm[Profile.numwm] = new WormMove() { Period = Profile.ca[idx].Period, CTime = Profile.ca[idx].CTime, CSec = ConvertTimeToSecs(Profile.ca[idx].CTime), CumSec = old_cumtime + ConvertTimeToSecs(Profile.ca[idx].CTime), wtype = "s", RunScore = run_score };
                        Profile.numwm++;
                        break;
                    case "rhb":
                        run_score = run_score - 1;
                        Profile.wm[Profile.numwm] = new WormMove() { Period = Profile.ca[idx].Period, CTime = Profile.ca[idx].CTime, CSec = ConvertTimeToSecs(Profile.ca[idx].CTime), CumSec = old_cumtime + ConvertTimeToSecs(Profile.ca[idx].CTime), wtype = "s", RunScore = run_score };
                        Profile.numwm++;
                        break;
                    case "aag":
                        run_score = run_score - 6;
                        Profile.wm[Profile.numwm] = new WormMove() { Period = Profile.ca[idx].Period, CTime = Profile.ca[idx].CTime, CSec = ConvertTimeToSecs(Profile.ca[idx].CTime), CumSec = old_cumtime + ConvertTimeToSecs(Profile.ca[idx].CTime), wtype = "s", RunScore = run_score };
                        Profile.numwm++;
                        break;
                    case "rag":
                        run_score = run_score + 6;
                        Profile.wm[Profile.numwm] = new WormMove() { Period = Profile.ca[idx].Period, CTime = Profile.ca[idx].CTime, CSec = ConvertTimeToSecs(Profile.ca[idx].CTime), CumSec = old_cumtime + ConvertTimeToSecs(Profile.ca[idx].CTime), wtype = "s", RunScore = run_score };
                        Profile.numwm++;
                        break;
                    case "aab":
                        run_score = run_score - 1;
                        Profile.wm[Profile.numwm] = new WormMove() { Period = Profile.ca[idx].Period, CTime = Profile.ca[idx].CTime, CSec = ConvertTimeToSecs(Profile.ca[idx].CTime), CumSec = old_cumtime + ConvertTimeToSecs(Profile.ca[idx].CTime), wtype = "s", RunScore = run_score };
                        Profile.numwm++;
                        break;
                    case "rab":
                        run_score = run_score + 1;
                        Profile.wm[Profile.numwm] = new WormMove() { Period = Profile.ca[idx].Period, CTime = Profile.ca[idx].CTime, CSec = ConvertTimeToSecs(Profile.ca[idx].CTime), CumSec = old_cumtime + ConvertTimeToSecs(Profile.ca[idx].CTime), wtype = "s", RunScore = run_score };
                        Profile.numwm++;
                        break;
                    // For a quarter-end record, the quarter's length is read from Comment as mm:ss
                    // and added to the running total; "q" entries keep the current score.
                    case "qe":
                        cum_qtrtime = cum_qtrtime + ConvertTimeToSecs(Profile.ca[idx].Comment);
                        Profile.wm[Profile.numwm] = new WormMove() { Period = Profile.ca[idx].Period, CTime = Profile.ca[idx].CTime, CSec = ConvertTimeToSecs(Profile.ca[idx].Comment), CumSec = cum_qtrtime, wtype = "q", RunScore = run_score };
                        Profile.numwm++;
                        break;
                }
                // Max and min start at 0, so the plotted range always includes zero.
                if (run_score > score_max)
                {
                    score_max = run_score;
                }
                if (run_score < score_min)
                {
                    score_min = run_score;
                }
            }

            // The scale is the larger extent on either side, e.g. a maximum of 14 and a minimum of
            // -20 give 20; it is forced to 1 when both are zero so the y formula never divides by
            // zero.
            int score_scale;
            if (-score_min > score_max)
            {
                score_scale = -score_min;
            }
            else
            {
                score_scale = score_max;
            }
            if (score_scale == 0)
            {
                score_scale = 1;
            }
            int wide = e.Info.Width;
            int high = e.Info.Height;
            var rect = new SKRect(0, 0, wide, high);
            canvas.DrawRect(rect, paintw);
            // The middle line is a score of zero, and the short ticks at y 50 and high-50 mark
            // plus and minus score_scale, each labelled with that value.
            canvas.DrawLine(0, high / 2, wide, high / 2, paint);
            canvas.DrawLine(wide - 50, 50, wide, 50, paint);
            canvas.DrawLine(wide - 50, high - 50, wide, high - 50, paint);
            canvas.DrawText(Profile.ThisHome, 50, 75, paint);
            canvas.DrawText(Profile.ThisAway, 50, high - 40, paint);
            canvas.DrawText(score_scale.ToString(), wide - 200, 75, paint);
            canvas.DrawText(score_scale.ToString(), wide - 200, high - 40, paint);
            long oldx = 0;
            int oldy = high / 2;
            // X is CumSec*wide/(last CumSec+10) in long arithmetic; the +10 keeps the divisor
            // positive, e.g. a width of 1000, a last entry of 6000 and a point at 3005 give x 500.
            // Y is -(high-100)*RunScore/(2*score_scale)+high/2, so positive scores go up, e.g. a
            // height of 800, a score of 10 and a scale of 20 give y 225. With no entries the loop
            // is skipped and numwm-1 is never indexed.
            for (int idy = 0; idy < Profile.numwm; idy++)
            {
                //  X = ( core axis X) /total time
                XScale = Profile.wm[idy].CumSec * wide / (Profile.wm[Profile.numwm - 1].CumSec + 10);
                // Y = running score scaled into the range 50 to (e.Info.Height-50)
                YScale = -(high - 100) * Profile.wm[idy].RunScore / (2 * score_scale) + high / 2;

                // Quarter entries draw a full-height line and leave the pen position unchanged.
                if (Profile.wm[idy].wtype == "q") //draw only quarter line
                {
                    canvas.DrawLine(XScale, 0, XScale, high, paintr);
                }
                else
                {
                    // A horizontal run at the old score, then a vertical jump to the new one,
                    // gives the stepped shape.
                    canvas.DrawLine(oldx, oldy, XScale, oldy, paintb);
                    canvas.DrawLine(XScale, oldy, XScale, YScale, paintb);
                    oldx = XScale;
                    oldy = YScale;
                }
                
            } // end of for


            // Extends the last score level to the x of the final entry, such as a closing quarter
            // marker; the line has zero length when the last entry is a score or there are none.
            canvas.DrawLine(oldx, oldy, XScale, oldy, paintb);
        }

        /// <summary>
        /// Converts "mm:ss" to seconds, e.g. "12:34" gives 754; null or empty gives 0.
        /// </summary>
        private long ConvertTimeToSecs(string tstring)
        {
            if (tstring == "" || tstring == null)
            {
                return 0;
            }
            // Without a colon IndexOf returns -1 and Substring throws, and non-numeric parts make
            // int.Parse throw.
            int cpos = tstring.IndexOf(":");
            string slen = tstring.Substring(0, cpos);
            string ssub = tstring.Substring(cpos + 1);
            long cum_secs = (int.Parse(slen) * 60) + int.Parse(ssub);
            return cum_secs;
        }

    }
}
