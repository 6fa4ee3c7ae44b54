/*
 * Builds a summary page that counts the current umpire's entries in Profile.ca by type and period
 * for up to four groups, with row and column totals. The constructor first fills the header labels
 * from Profile. It then handles groups 4 down to 1 independently of each other. A negative
 * GameComm key hides all 28 cells of that group. Otherwise GetCount returns a 4 by 5 string grid
 * whose rows 1 to 3 and columns 1 to 4 hold counts, and the constructor copies those into labels
 * and adds the totals. The close button pops the page off the modal stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObservAsst
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewTotals :ContentPage
    {
        /// <summary>
        /// Everything on the page is computed once here from the static Profile and GameComm state,
        /// so the page shows a snapshot taken when it is created.
        /// </summary>
        public ViewTotals()
        {
            InitializeComponent();

            // The embedded newlines split the header into three lines: date and time, then grade
            // and the two sides, then the ground.
            lblTitle.Text = Profile.ThisDate + " - " + Profile.ThisTime + " \n" + Profile.ThisGrade + " : " +
                Profile.ThisHome + " V " + Profile.ThisAway + "\nat " + Profile.ThisGround;
            lblUmp.Text = Profile.ThisUmpType + " Umpire - " + Profile.ThisUmpName;
            int[,] counter = new int[5, 5];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    counter[i, j] = 0;
                }
            }

            // A negative key marks a group slot with no data, and its row of cells is hidden
            // rather than filled with zeros.
            if (GameComm.key4 < 0)
            {
                // Each group has four label rows (g, n, w, t), and each row has a caption cell 0,
                // a cell h, four period cells 1 to 4 and a total cell 5, so 28 controls are hidden
                // per group.
                g4g0.IsVisible = false;
                g4gh.IsVisible = false;
                g4g1.IsVisible = false;
                g4g2.IsVisible = false;
                g4g3.IsVisible = false;
                g4g4.IsVisible = false;
                g4g5.IsVisible = false;
                g4n0.IsVisible = false;
                g4nh.IsVisible = false;
                g4n1.IsVisible = false;
                g4n2.IsVisible = false;
                g4n3.IsVisible = false;
                g4n4.IsVisible = false;
                g4n5.IsVisible = false;
                g4w0.IsVisible = false;
                g4wh.IsVisible = false;
                g4w1.IsVisible = false;
                g4w2.IsVisible = false;
                g4w3.IsVisible = false;
                g4w4.IsVisible = false;
                g4w5.IsVisible = false;
                g4t0.IsVisible = false;
                g4th.IsVisible = false;
                g4t1.IsVisible = false;
                g4t2.IsVisible = false;
                g4t3.IsVisible = false;
                g4t4.IsVisible = false;
                g4t5.IsVisible = false;
            }
            else
            {
                string[,] s2 = new String[4, 5];
                // Only rows 1 to 3 and columns 1 to 4 of the grid are filled; row 0 and column 0
                // stay null and are never read here.
                s2 = GetCount(Profile.ThisUmp, GameComm.key4);

                // Cell 0 of the top row takes the group's caption from GameComm.cp4, the field
                // that pairs with key4.
                g4g0.Text = GameComm.cp4;
                // Row 1 of the grid holds the "g" counts for periods 1 to 4.
                g4g1.Text = s2[1, 1];
                g4g2.Text = s2[1, 2];
                g4g3.Text = s2[1, 3];
                g4g4.Text = s2[1, 4];
                // The row total parses each count string back to a number; adding Int16 values
                // promotes them to int, so the sum cannot wrap at 32767.
                g4g5.Text = (Convert.ToInt16(s2[1, 1]) + Convert.ToInt16(s2[1, 2]) + Convert.ToInt16(s2[1, 3]) + Convert.ToInt16(s2[1, 4])).ToString();
                // Row 2 holds every entry whose abbreviation is neither "g" nor "w".
                g4n1.Text = s2[2, 1];
                g4n2.Text = s2[2, 2];
                g4n3.Text = s2[2, 3];
                g4n4.Text = s2[2, 4];
                g4n5.Text = (Convert.ToInt16(s2[2, 1]) + Convert.ToInt16(s2[2, 2]) + Convert.ToInt16(s2[2, 3]) + Convert.ToInt16(s2[2, 4])).ToString();
                // Row 3 holds the "w" counts.
                g4w1.Text = s2[3, 1];
                g4w2.Text = s2[3, 2];
                g4w3.Text = s2[3, 3];
                g4w4.Text = s2[3, 4];
                g4w5.Text = (Convert.ToInt16(s2[3, 1]) + Convert.ToInt16(s2[3, 2]) + Convert.ToInt16(s2[3, 3]) + Convert.ToInt16(s2[3, 4])).ToString();
                // Column totals add the three type rows for one period, so g4t1 is the total for
                // period 1 across all types.
                g4t1.Text = (Convert.ToInt16(s2[1, 1]) + Convert.ToInt16(s2[2, 1]) + Convert.ToInt16(s2[3, 1])).ToString();
                g4t2.Text = (Convert.ToInt16(s2[1, 2]) + Convert.ToInt16(s2[2, 2]) + Convert.ToInt16(s2[3, 2])).ToString();
                g4t3.Text = (Convert.ToInt16(s2[1, 3]) + Convert.ToInt16(s2[2, 3]) + Convert.ToInt16(s2[3, 3])).ToString();
                g4t4.Text = (Convert.ToInt16(s2[1, 4]) + Convert.ToInt16(s2[2, 4]) + Convert.ToInt16(s2[3, 4])).ToString();
                // The grand total reads back the three row-total labels set above, so it must run
                // after them; it equals the sum of the four column totals too.
                g4t5.Text = (Convert.ToInt16(g4g5.Text) + Convert.ToInt16(g4n5.Text) + Convert.ToInt16(g4w5.Text)).ToString();
            }

            // Group 3 repeats the group 4 layout with its own key, caption and g3 controls.
            if (GameComm.key3 < 0)
            {
                g3g0.IsVisible = false;
                g3gh.IsVisible = false;
                g3g1.IsVisible = false;
                g3g2.IsVisible = false;
                g3g3.IsVisible = false;
                g3g4.IsVisible = false;
                g3g5.IsVisible = false;
                g3n0.IsVisible = false;
                g3nh.IsVisible = false;
                g3n1.IsVisible = false;
                g3n2.IsVisible = false;
                g3n3.IsVisible = false;
                g3n4.IsVisible = false;
                g3n5.IsVisible = false;
                g3w0.IsVisible = false;
                g3wh.IsVisible = false;
                g3w1.IsVisible = false;
                g3w2.IsVisible = false;
                g3w3.IsVisible = false;
                g3w4.IsVisible = false;
                g3w5.IsVisible = false;
                g3t0.IsVisible = false;
                g3th.IsVisible = false;
                g3t1.IsVisible = false;
                g3t2.IsVisible = false;
                g3t3.IsVisible = false;
                g3t4.IsVisible = false;
                g3t5.IsVisible = false;
            }
            else
            {
                string[,] s3 = new String[4, 5];
                s3 = GetCount(Profile.ThisUmp, GameComm.key3);

                // The caption comes from GameComm.cp3, matching key3.
                g3g0.Text = GameComm.cp3;
                g3g1.Text = s3[1, 1];
                g3g2.Text = s3[1, 2];
                g3g3.Text = s3[1, 3];
                g3g4.Text = s3[1, 4];
                g3g5.Text = (Convert.ToInt16(s3[1, 1]) + Convert.ToInt16(s3[1, 2]) + Convert.ToInt16(s3[1, 3]) + Convert.ToInt16(s3[1, 4])).ToString();
                g3n1.Text = s3[2, 1];
                g3n2.Text = s3[2, 2];
                g3n3.Text = s3[2, 3];
                g3n4.Text = s3[2, 4];
                g3n5.Text = (Convert.ToInt16(s3[2, 1]) + Convert.ToInt16(s3[2, 2]) + Convert.ToInt16(s3[2, 3]) + Convert.ToInt16(s3[2, 4])).ToString();
                g3w1.Text = s3[3, 1];
                g3w2.Text = s3[3, 2];
                g3w3.Text = s3[3, 3];
                g3w4.Text = s3[3, 4];
                g3w5.Text = (Convert.ToInt16(s3[3, 1]) + Convert.ToInt16(s3[3, 2]) + Convert.ToInt16(s3[3, 3]) + Convert.ToInt16(s3[3, 4])).ToString();
                g3t1.Text = (Convert.ToInt16(s3[1, 1]) + Convert.ToInt16(s3[2, 1]) + Convert.ToInt16(s3[3, 1])).ToString();
                g3t2.Text = (Convert.ToInt16(s3[1, 2]) + Convert.ToInt16(s3[2, 2]) + Convert.ToInt16(s3[3, 2])).ToString();
                g3t3.Text = (Convert.ToInt16(s3[1, 3]) + Convert.ToInt16(s3[2, 3]) + Convert.ToInt16(s3[3, 3])).ToString();
                g3t4.Text = (Convert.ToInt16(s3[1, 4]) + Convert.ToInt16(s3[2, 4]) + Convert.ToInt16(s3[3, 4])).ToString();
                g3t5.Text = (Convert.ToInt16(g3g5.Text) + Convert.ToInt16(g3n5.Text) + Convert.ToInt16(g3w5.Text)).ToString();
            }

            // Group 2 repeats the layout with key2 and its g2 controls, including the local grid
            // name s2 that the group 4 branch also uses in its own scope.
            if (GameComm.key2 < 0)
            {
                g2g0.IsVisible = false;
                g2gh.IsVisible = false;
                g2g1.IsVisible = false;
                g2g2.IsVisible = false;
                g2g3.IsVisible = false;
                g2g4.IsVisible = false;
                g2g5.IsVisible = false;
                g2n0.IsVisible = false;
                g2nh.IsVisible = false;
                g2n1.IsVisible = false;
                g2n2.IsVisible = false;
                g2n3.IsVisible = false;
                g2n4.IsVisible = false;
                g2n5.IsVisible = false;
                g2w0.IsVisible = false;
                g2wh.IsVisible = false;
                g2w1.IsVisible = false;
                g2w2.IsVisible = false;
                g2w3.IsVisible = false;
                g2w4.IsVisible = false;
                g2w5.IsVisible = false;
                g2t0.IsVisible = false;
                g2th.IsVisible = false;
                g2t1.IsVisible = false;
                g2t2.IsVisible = false;
                g2t3.IsVisible = false;
                g2t4.IsVisible = false;
                g2t5.IsVisible = false;
            }
            else
            {
                string[,] s2 = new String[4, 5];
                s2 = GetCount(Profile.ThisUmp, GameComm.key2);

                // The caption comes from GameComm.cp2.
                g2g0.Text = GameComm.cp2;
                g2g1.Text = s2[1, 1];
                g2g2.Text = s2[1, 2];
                g2g3.Text = s2[1, 3];
                g2g4.Text = s2[1, 4];
                g2g5.Text = (Convert.ToInt16(s2[1, 1]) + Convert.ToInt16(s2[1, 2]) + Convert.ToInt16(s2[1, 3]) + Convert.ToInt16(s2[1, 4])).ToString();
                g2n1.Text = s2[2, 1];
                g2n2.Text = s2[2, 2];
                g2n3.Text = s2[2, 3];
                g2n4.Text = s2[2, 4];
                g2n5.Text = (Convert.ToInt16(s2[2, 1]) + Convert.ToInt16(s2[2, 2]) + Convert.ToInt16(s2[2, 3]) + Convert.ToInt16(s2[2, 4])).ToString();
                g2w1.Text = s2[3, 1];
                g2w2.Text = s2[3, 2];
                g2w3.Text = s2[3, 3];
                g2w4.Text = s2[3, 4];
                g2w5.Text = (Convert.ToInt16(s2[3, 1]) + Convert.ToInt16(s2[3, 2]) + Convert.ToInt16(s2[3, 3]) + Convert.ToInt16(s2[3, 4])).ToString();
                g2t1.Text = (Convert.ToInt16(s2[1, 1]) + Convert.ToInt16(s2[2, 1]) + Convert.ToInt16(s2[3, 1])).ToString();
                g2t2.Text = (Convert.ToInt16(s2[1, 2]) + Convert.ToInt16(s2[2, 2]) + Convert.ToInt16(s2[3, 2])).ToString();
                g2t3.Text = (Convert.ToInt16(s2[1, 3]) + Convert.ToInt16(s2[2, 3]) + Convert.ToInt16(s2[3, 3])).ToString();
                g2t4.Text = (Convert.ToInt16(s2[1, 4]) + Convert.ToInt16(s2[2, 4]) + Convert.ToInt16(s2[3, 4])).ToString();
                g2t5.Text = (Convert.ToInt16(g2g5.Text) + Convert.ToInt16(g2n5.Text) + Convert.ToInt16(g2w5.Text)).ToString();
            }

            // Group 1 repeats the layout with key1 and its g1 controls.
            if (GameComm.key1 < 0)
            {
                g1g0.IsVisible = false;
                g1gh.IsVisible = false;
                g1g1.IsVisible = false;
                g1g2.IsVisible = false;
                g1g3.IsVisible = false;
                g1g4.IsVisible = false;
                g1g5.IsVisible = false;
                g1n0.IsVisible = false;
                g1nh.IsVisible = false;
                g1n1.IsVisible = false;
                g1n2.IsVisible = false;
                g1n3.IsVisible = false;
                g1n4.IsVisible = false;
                g1n5.IsVisible = false;
                g1w0.IsVisible = false;
                g1wh.IsVisible = false;
                g1w1.IsVisible = false;
                g1w2.IsVisible = false;
                g1w3.IsVisible = false;
                g1w4.IsVisible = false;
                g1w5.IsVisible = false;
                g1t0.IsVisible = false;
                g1th.IsVisible = false;
                g1t1.IsVisible = false;
                g1t2.IsVisible = false;
                g1t3.IsVisible = false;
                g1t4.IsVisible = false;
                g1t5.IsVisible = false;
            }
            else
            {
                string[,] s1 = new String[4, 5];
                s1 = GetCount(Profile.ThisUmp, GameComm.key1);

                // The caption comes from GameComm.cp1.
                g1g0.Text = GameComm.cp1;
                g1g1.Text = s1[1, 1];
                g1g2.Text = s1[1, 2];
                g1g3.Text = s1[1, 3];
                g1g4.Text = s1[1, 4];
                g1g5.Text = (Convert.ToInt16(s1[1, 1]) + Convert.ToInt16(s1[1, 2]) + Convert.ToInt16(s1[1, 3]) + Convert.ToInt16(s1[1, 4])).ToString();
                g1n1.Text = s1[2, 1];
                g1n2.Text = s1[2, 2];
                g1n3.Text = s1[2, 3];
                g1n4.Text = s1[2, 4];
                g1n5.Text = (Convert.ToInt16(s1[2, 1]) + Convert.ToInt16(s1[2, 2]) + Convert.ToInt16(s1[2, 3]) + Convert.ToInt16(s1[2, 4])).ToString();
                g1w1.Text = s1[3, 1];
                g1w2.Text = s1[3, 2];
                g1w3.Text = s1[3, 3];
                g1w4.Text = s1[3, 4];
                g1w5.Text = (Convert.ToInt16(s1[3, 1]) + Convert.ToInt16(s1[3, 2]) + Convert.ToInt16(s1[3, 3]) + Convert.ToInt16(s1[3, 4])).ToString();
                g1t1.Text = (Convert.ToInt16(s1[1, 1]) + Convert.ToInt16(s1[2, 1]) + Convert.ToInt16(s1[3, 1])).ToString();
                g1t2.Text = (Convert.ToInt16(s1[1, 2]) + Convert.ToInt16(s1[2, 2]) + Convert.ToInt16(s1[3, 2])).ToString();
                g1t3.Text = (Convert.ToInt16(s1[1, 3]) + Convert.ToInt16(s1[2, 3]) + Convert.ToInt16(s1[3, 3])).ToString();
                g1t4.Text = (Convert.ToInt16(s1[1, 4]) + Convert.ToInt16(s1[2, 4]) + Convert.ToInt16(s1[3, 4])).ToString();
                // Worked example: with g entries in periods 1, 1 and 3 and one w entry in period
                // 2, g1g5 is 3, g1n5 is 0 and g1w5 is 1, so g1t5 is 4, which matches the column
                // totals 2, 1, 1 and 0.
                g1t5.Text = (Convert.ToInt16(g1g5.Text) + Convert.ToInt16(g1n5.Text) + Convert.ToInt16(g1w5.Text)).ToString();
            }
        }

        /// <summary>
        /// Because the handler is async void, nothing awaits it, and any exception from the pop is
        /// raised on the UI context instead of being returned to the caller.
        /// </summary>
        private async void BtnCloseClicked(object sender, EventArgs e)
        {
            // Closing removes the top page of the modal stack, so the page has to be shown with a
            // modal push.
            await Navigation.PopModalAsync();
        }

        /// <summary>
        /// Counts the entries in Profile.ca that match both the umpire id and the group id. Counts
        /// go by type into rows 1 ("g"), 2 (other) and 3 ("w") and by Period into columns 1 to 4,
        /// and the result comes back as strings.
        /// </summary>
        private string[,] GetCount(int ump, int grp)
        {

            // New int arrays already start at zero in C#, so the reset loop that follows only
            // spells that out.
            int[,] counter = new int[4, 5];
            string[,] sret = new string[4, 5];
            for (int j = 1; j < 5; j++)
            {
                for (int i = 1; i < 4; i++)
                {
                    counter[i, j] = 0;
                }
            }

            // Only the first Profile.ThisNca entries of Profile.ca are scanned, so that count has
            // to match the number of entries in use.
            for (int i = 0; i < Profile.ThisNca; i++)
            {
                // An entry must match both ids; entries for other umpires or groups are skipped.
                if (Profile.ca[i].UmpId == ump && Profile.ca[i].GroupId == grp)
                {
                    // The check is an exact, case-sensitive string comparison, so "G" or " g"
                    // falls through to the "other" row.
                    if (Profile.ca[i].CommentTypeAbbrev == "g")
                    {
                        // Period is used directly as the column index: a period of 0 is counted in
                        // column 0, which is never copied out, and a period above 4 or below 0
                        // throws IndexOutOfRangeException.
                        counter[1, Profile.ca[i].Period] += 1;

                    }
                    else
                    {
                        // Tested only after "g" fails, so each entry lands in exactly one row.
                        if (Profile.ca[i].CommentTypeAbbrev == "w")
                        {
                            counter[3, Profile.ca[i].Period] += 1;

                        }
                        else
                        {
                            // Any other abbreviation, including null, is counted here.
                            counter[2, Profile.ca[i].Period] += 1;

                        }
                    }
                }
            }

            // Only rows 1 to 3 and columns 1 to 4 are converted, which leaves row 0 and column 0
            // of the result null.
            for (int j = 1; j < 5; j++)
            {
                for (int i = 1; i < 4; i++)
                {
                    sret[i, j] = counter[i, j].ToString();
                }
            }
            // Every cell the constructor reads is a non-negative integer string, so the
            // Convert.ToInt16 calls there parse it without error as long as a count stays within
            // the Int16 range.
            return sret;
        }
    }
}
