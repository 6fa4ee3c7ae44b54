/*
 * Shows the comments recorded for the current umpire, read from the shared Profile arrays and
 * filtered by umpire id and, for internal comments, by a toggle. Tapping a comment copies its
 * fields into Profile and opens UpdateComment to edit it. Both close paths set Profile.ThisCommCh
 * before popping the page. The email action builds a plain-text report from the game header, the
 * game clock state and every non-internal comment for the umpire, then looks up the umpire's
 * address in Profile.cu and passes it to the platform mail service.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObservAsst
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ViewComments : ContentPage
	{
		public ViewComments ()
		{
			InitializeComponent ();
			lblTitle.Text = Profile.ThisDate + " - " + Profile.ThisTime + " \n" +Profile.ThisGrade + " : " + Profile.ThisHome + " V " + Profile.ThisAway + "\nat " + Profile.ThisGround;
			lblUmp.Text = Profile.ThisUmpType + " Umpire - " + Profile.ThisUmpName;
            RefreshComments();
            // This runs after the first refresh; CommentTapped later replaces the value with the
            // tapped comment's id.
            Profile.ThisCommentId = -1;
		}
        async void BtnCloseClicked(object sender, EventArgs e)
        {
            // The flag is set before popping, and OnBackButtonPressed does the same, so either way
            // of leaving marks ThisCommCh.
            Profile.ThisCommCh = true;
            await Navigation.PopModalAsync();

        }
        void BtnTotalsClicked(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new ViewTotals());
        }
        void BtnRefreshclicked(object sender, EventArgs e)
        {
            RefreshComments();
        }
        /// <summary>
        /// Scans the first ThisNca entries of Profile.ca and binds a new list each call. Comments
        /// whose abbreviation is "z" are shown only while chkInt is on. For example, with three
        /// comments for this umpire, one of them "z", two rows show when the toggle is off and
        /// three when it is on.
        /// </summary>
        private void RefreshComments()
        {
            List<Comments> cList = new List<Comments>();
            for (int c = 0; c < Profile.ThisNca; c++)
            {
                if (Profile.ca[c].UmpId == Profile.ThisUmp)
                {
                    if (Profile.ca[c].CommentTypeAbbrev == "z")
                    { // is internal comment
                        if (chkInt.IsToggled)
                        {
                            cList.Add(Profile.ca[c]);
                        }
                    }
                    else
                    {
                        cList.Add(Profile.ca[c]);
                    }
                }
            }
            CommList.ItemsSource = cList;
        }
        private void CommentTapped(object sender, ItemTappedEventArgs e)
        {
            Comments it = e.Item as Comments;
            // UpdateComment reads the selected comment from these Profile fields, so they must be
            // set before the push.
            Profile.ThisCommentId = it.CommentId;
            Profile.ThisPeriod1 = it.Period.ToString();
            Profile.ThisCTime1 = it.CTime;
            Profile.ThisCommType = it.CommentType;
            Profile.ThisCommTypeAbbrev = it.CommentTypeAbbrev;
            Profile.ThisComment = it.Comment;
            Profile.ThisGroupId = it.GroupId;
            Profile.ThisGroup = it.GroupName;
            // The push is not awaited, so the refresh below runs as soon as the push starts, not
            // after the edit is saved. The Refresh button re-reads the list afterwards.
            Navigation.PushModalAsync(new UpdateComment());
            RefreshComments();
        }
        protected override bool OnBackButtonPressed()
        {
            Profile.ThisCommCh = true;
            // Returning true stops the default back handling, so this page pops itself.
            Navigation.PopModalAsync();
            return true;
        }
        protected void Chk1Checked(object sender, EventArgs e)
        {
            RefreshComments();
            Profile.ThisCommentId = -1;
        }
        async void BtnEmailclicked(object sender, EventArgs e)
        {
            var action = await DisplayActionSheet("Are you sure you want to email these comments to the umpire?", "Yes", "No");
            if (action == "Yes")
            {
                // collect line 1 - 4
                string msg;
                string CRLF = "\r\n";
                msg = "The following is a partial extract of progressive unedited comments by the sender of this email.  It is designed for immediate short term feedback and may contain accidental errors and misspelling.  The receiver should wait for the formal report before acting." + CRLF + CRLF;
                msg = msg + Profile.ThisDate + " - " + Profile.ThisTime + CRLF + Profile.ThisGrade + CRLF + Profile.ThisHome + " V " + Profile.ThisAway + CRLF + "at " + Profile.ThisGround;
                msg = msg + CRLF + CRLF + Profile.ThisUmpType + " " + Profile.ThisUmpTitle + " - " + Profile.ThisUmpName;
                msg = msg + CRLF + CRLF + "Time in Game when Emailed: ";
                // When ThisQRunning is "N", period 0 gives "Game Not Started" and a period at or
                // above ThisMaxPeriod gives "Game Ended". Otherwise it gives, for example, "Q 2
                // Ended" for abbreviation "Q" and period 2. While the clock runs, the line looks
                // like "Q2 07:35". short.Parse throws if ThisMaxPeriod is not numeric.
                if (Profile.ThisQRunning == "N")
                {
                    if (Profile.ThisPeriod == 0)
                        msg = msg + "Game Not Started";
                    else
                        if (Profile.ThisPeriod >= short.Parse(Profile.ThisMaxPeriod))
                        msg = msg + "Game Ended";
                    else
                        msg = msg + Profile.ThisPeriodNameAbbrev + " " + Profile.ThisPeriod.ToString() + " Ended";
                }
                else
                {
                    msg = msg + Profile.ThisPeriodNameAbbrev + Profile.ThisPeriod.ToString() + " " + Profile.ThisTimeSpan.ToString(@"mm\:ss");
                }
                msg = msg + CRLF + CRLF;
                // collect comments
                for (int c = 0; c < Profile.ThisNca; c++)
                {
                    // Internal "z" comments are always left out of the email, whatever the chkInt
                    // setting.
                    if (Profile.ca[c].UmpId == Profile.ThisUmp && Profile.ca[c].CommentTypeAbbrev != "z")  // not internal comment
                    {
                        string p2 = "";
                        p2 = p2 + Profile.ThisPeriodNameAbbrev + Profile.ca[c].Period.ToString() + " " + Profile.ca[c].CTime + " - " + Profile.ca[c].CommentType + " - " + Profile.ca[c].GroupName + CRLF;
                        p2 = p2 + Profile.ca[c].Comment + CRLF + CRLF;
                        msg = msg + p2;
                    }
                }
                if (Profile.ThisObserver != "")
                {
                    msg = msg + CRLF + CRLF + "Observer:  " + Profile.ThisObserver + "  " + Profile.ThisContact;
                }
                string email = "";
                    // Takes the first matching entry among the first ThisNum of Profile.cu. If
                    // none match, email stays empty.
                    for (int u = 0; u < Profile.ThisNum; u++)
                    {
                        if (Profile.cu[u].UmpId == Profile.ThisUmp)
                        {
                            email = Profile.cu[u].UmpEmail;
                            break;
                        }
                    }
                // The alert does not stop the send: SendMail is still called, with an empty
                // recipient.
                if (email == "") {
                    DependencyService.Get<Interfaces.IFiles>().ShortAlert("Cannot find target email, add into email client");
                }
                string LTo = email;
                string LSubj;
                string LBod;
                LSubj = "Progress Report for " + Profile.ThisUmpType + " " + Profile.ThisUmpTitle + " - " + Profile.ThisUmpName;
                LBod = msg;
                DependencyService.Get<Interfaces.IFiles>().SendMail(LTo, LSubj, LBod);
            }
            else
            {
                // Any answer other than "Yes" ends up here.
                DependencyService.Get<Interfaces.IFiles>().ShortAlert("Comments not emailed");
            }
        }
    }
}
