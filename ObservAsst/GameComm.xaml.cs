/*
 * Records a comment on the umpire chosen on the Game page, working entirely through the shared
 * Profile fields. The constructor fills the header from the current game, clears the chosen group,
 * finds the umpire type's quick groups and lists its comment groups. Picking a group (by quick
 * button or list) or a comment type lists the predetermined comments that match both. Tapping one
 * copies its text into the editor, and Save appends it to Profile.ca. The page also offers other
 * ways out: a goal or behind link for goal umpires, the identify and view pages that replace it,
 * and a substitution page that it waits on.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObservAsst
{
    /// <summary>
    /// Records a comment on the umpire tapped on the Game page. The Game page polls ThisCommCh,
    /// so every way out of this page sets it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameComm : ContentPage
    {
        // The umpire type's quick groups 1 to 4: GroupId (-1 for none) and CommentGroup.
        public static int key1, key2, key3, key4;
        public static string cp1, cp2, cp3, cp4;
        /// <summary>
        /// The default type matches the first-letter rule in BtnTypeclicked: "Neutral" gives "N",
        /// lowered to "n".
        /// </summary>
        private string CommType = "Neutral";
        private string CommTypeAbbrev = "n";

        public GameComm()
        {
            InitializeComponent();
            lblTitle.Text = Profile.ThisDate + " - " + Profile.ThisTime + " \n" + Profile.ThisGrade + " : " +
                            Profile.ThisHome + " V " + Profile.ThisAway + "\nat " + Profile.ThisGround;
            lblUmp.Text = Profile.ThisUmpType + " " + Profile.ThisUmpTitle + " - " + Profile.ThisUmpName;
            lblIdent.Text = Profile.ThisDirect + Profile.ThisIdent;
            lblQtr.Text = Profile.ThisPeriodNameAbbrev + Profile.ThisPeriod.ToString();
            lblTime.Text = Profile.ThisCTime;
            // Until a group is chosen, the comment list stays empty, and a saved comment keeps
            // GroupId 0 and an empty GroupName.
            Profile.ThisGroupId = 0;
            Profile.ThisGroup = "";
            key1 = QuickGroup("1", out cp1);
            key2 = QuickGroup("2", out cp2);
            key3 = QuickGroup("3", out cp3);
            key4 = QuickGroup("4", out cp4);
            ShowQuick(BtnQ1, key1, cp1);
            ShowQuick(BtnQ2, key2, cp2);
            ShowQuick(BtnQ3, key3, cp3);
            ShowQuick(BtnQ4, key4, cp4);
            var groups = new List<PredefinedGroup>();
            // ThisNcpg is the count of filled entries in cpg, so the loop stops there rather than
            // at the array's length.
            for (int i = 0; i < Profile.ThisNcpg; i++)
            {
                if (Profile.cpg[i].UmpireType == Profile.ThisUmpTypeAbbrev)
                {
                    groups.Add(Profile.cpg[i]);
                }
            }
            GroupList.ItemsSource = groups;
            // The goal and behind links appear only for a goal umpire ("g") when scoring and
            // linking are both on and the first-half side is known.
            LinkSection.IsVisible = Profile.ThisUmpTypeAbbrev == "g" && Profile.ThisScore && Profile.ThisLink && Profile.ThisGUmp12 != "";
            lblType.Text = CommType;
        }

        /// <summary>
        /// Returns the first group of this umpire type with the given quick number, so a duplicate
        /// number later in cpg is never used. When none matches, it gives -1 and an empty name, and
        /// ShowQuick then hides the button.
        /// </summary>
        private int QuickGroup(string quick, out string name)
        {
            for (int i = 0; i < Profile.ThisNcpg; i++)
            {
                if (Profile.cpg[i].UmpireType == Profile.ThisUmpTypeAbbrev && Profile.cpg[i].QuickGroup == quick)
                {
                    name = Profile.cpg[i].CommentGroup;
                    return Profile.cpg[i].GroupId;
                }
            }
            name = "";
            return -1;
        }

        private void ShowQuick(Button button, int key, string name)
        {
            button.Text = name;
            button.IsVisible = key >= 0;
        }

        private void ChooseGroup(int groupId, string group)
        {
            Profile.ThisGroupId = groupId;
            Profile.ThisGroup = group;
            lblGroup.Text = group;
            RefreshPComments();
        }

        void BtnQuickclicked(object sender, EventArgs e)
        {
            // At most one test matches, because each button is a distinct sender.
            if (sender == BtnQ1) ChooseGroup(key1, cp1);
            if (sender == BtnQ2) ChooseGroup(key2, cp2);
            if (sender == BtnQ3) ChooseGroup(key3, cp3);
            if (sender == BtnQ4) ChooseGroup(key4, cp4);
        }

        void GroupTapped(object sender, ItemTappedEventArgs e)
        {
            var group = e.Item as PredefinedGroup;
            ChooseGroup(group.GroupId, group.CommentGroup);
        }

        void BtnTypeclicked(object sender, EventArgs e)
        {
            // The button's own text becomes the comment type, so the button labels must begin with
            // the letter used as CommentDisposition in cpc.
            CommType = ((Button)sender).Text;
            // Internal comments are "z"; the others take their first letter.
            CommTypeAbbrev = CommType == "Internal" ? "z" : CommType.Substring(0, 1).ToLower();
            lblType.Text = CommType;
            RefreshPComments();
        }

        private void RefreshPComments()
        {
            var pcs = new List<PredeterminedComment>();
            for (int i = 0; i < Profile.ThisNcpc; i++)
            {
                // A predetermined comment is listed only when both its group and its disposition
                // letter match the current choice, so changing either one re-filters the list.
                if (Profile.cpc[i].GroupId == Profile.ThisGroupId && Profile.cpc[i].CommentDisposition == CommTypeAbbrev)
                {
                    pcs.Add(Profile.cpc[i]);
                }
            }
            PCommList.ItemsSource = pcs;
        }

        void PCommentTapped(object sender, ItemTappedEventArgs e)
        {
            // Overwrites anything already typed in the editor.
            XComment.Text = (e.Item as PredeterminedComment).PComment;
        }

        async void BtnSaveclicked(object sender, EventArgs e)
        {
            // Only null or empty text is rejected; text made only of spaces is saved.
            if (string.IsNullOrEmpty(XComment.Text))
            {
                await DisplayAlert("Error", "Invalid Comment, Please provide a comment", "Ok");
                return;
            }
            // The comment goes in at index ThisNca with a one-based id. For example, with ThisNca
            // at 5, it is stored in ca[5] with CommentId 6, and ThisNca becomes 6.
            Profile.ca[Profile.ThisNca] = new Comments
            {
                CommentId = Profile.ThisNca + 1,
                GameId = Profile.ThisGame,
                UmpId = Profile.ThisUmp,
                Period = Profile.ThisPeriod,
                CTime = Profile.ThisCTime,
                CommentType = CommType,
                CommentTypeAbbrev = CommTypeAbbrev,
                GroupId = Profile.ThisGroupId,
                GroupName = Profile.ThisGroup,
                Comment = XComment.Text
            };
            Profile.ThisNca++;
            Profile.ThisCommentsChanged = "Y";
            Profile.ThisCommCh = true;
            await Navigation.PopModalAsync();
        }

        // The goal umpire's end belongs to a side for each half; Game.UmpListtapped adds the score.
        private async void LinkScore(string score)
        {
            // With 4 periods, 4 / 2 = 2, so periods 1 and 2 use ThisGUmp12 and periods 3 and 4 use
            // ThisGUmp34. The instruction then reads as that side followed by " Goal" or "
            // Behind".
            string side = Profile.ThisPeriod <= Profile.NumPeriodsPerGame / 2 ? Profile.ThisGUmp12 : Profile.ThisGUmp34;
            Profile.ThisInstruction = side + " " + score;
            Profile.ThisCommCh = true;
            await Navigation.PopModalAsync();
        }

        void BtnGoalclicked(object sender, EventArgs e)
        {
            LinkScore("Goal");
        }

        void BtnBehindclicked(object sender, EventArgs e)
        {
            LinkScore("Behind");
        }

        // AddIdentify and ViewComments take this page's place and set ThisCommCh when they close;
        // a closed page navigates no more, so the main page's navigation opens them.
        async void BtnIdentifyclicked(object sender, EventArgs e)
        {
            await ReplaceWith(new AddIdentify());
        }

        async void BtnViewclicked(object sender, EventArgs e)
        {
            await ReplaceWith(new ViewComments());
        }

        private async System.Threading.Tasks.Task ReplaceWith(Page page)
        {
            INavigation navigation = Application.Current.MainPage.Navigation;
            // This page is popped before the new page is pushed, so the new page ends up on top of
            // whatever lay beneath this one.
            await navigation.PopModalAsync();
            await navigation.PushModalAsync(page);
        }

        void BtnSubstclicked(object sender, EventArgs e)
        {
            // ThisSubs is raised before UmpSubst opens. The timer checks it every 500 ms and keeps
            // polling while it is true. Once it is false, the timer flags the comments as changed,
            // closes this page and stops by returning false.
            Profile.ThisSubs = true;
            Navigation.PushModalAsync(new UmpSubst());
            Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
            {
                if (Profile.ThisSubs)
                {
                    return true;
                }
                Profile.ThisCommentsChanged = "Y";
                Profile.ThisCommCh = true;
                Navigation.PopModalAsync();
                return false;
            });
        }

        async void BtnCancelclicked(object sender, EventArgs e)
        {
            Profile.ThisCommCh = true;
            await Navigation.PopModalAsync();
        }

        protected override bool OnBackButtonPressed()
        {
            Profile.ThisCommCh = true;
            // Returning true marks the back press as handled, so the page closes only through this
            // pop, after ThisCommCh is set.
            Navigation.PopModalAsync();
            return true;
        }
    }
}
