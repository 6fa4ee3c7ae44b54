/*
 * Shows a modal page for editing an umpire's identification text in the current match, with an
 * optional direction arrow in front of the text. For goal umpires it can also record which side
 * the umpire is linked to in Q1. All state lives in static Profile fields. The constructor reads
 * them to fill the labels, and the arrow and text handlers keep ThisDirect and ThisIdent in step
 * with the preview label LComment. Adding writes that preview into the matching Profile.cx rows.
 * When linking applies, EstablishGU then assigns quarter ends to every goal umpire, and the back
 * button applies the link without saving the text.
 */
using System;
using Xamarin.Forms;

namespace ObservAsst
{
    public partial class AddIdentify : ContentPage
    {
        public AddIdentify()
        {
            InitializeComponent();
            lblHead1.Text = "Add/Update " + Profile.ThisUmpTitle + " Identification";
            lblTitle.Text = Profile.ThisDate + " - " + Profile.ThisTime + " \n" + Profile.ThisGrade + " : " +
                            Profile.ThisHome + " V " + Profile.ThisAway + "\nat " + Profile.ThisGround;
            lblUmp.Text = Profile.ThisUmpType + " " + Profile.ThisUmpTitle + " - " + Profile.ThisUmpName;
            XComment.Text = Profile.ThisIdent;
            // The preview is always the direction prefix followed by the text, and every handler
            // rebuilds it the same way, so LComment holds exactly what AddRow saves.
            LComment.Text = Profile.ThisDirect + Profile.ThisIdent;
            // The non-short-circuit & evaluates both sides, and the link buttons show only when
            // linking is on and the current umpire type is "g".
            if (Profile.ThisLink & Profile.ThisUmpTypeAbbrev == "g")
            {
                btnHome.Text = "Link to " + Profile.ThisHome + " in Q1";
                btnAway.Text = "Link to " + Profile.ThisAway + " in Q1";
                LinkSection.IsVisible = true;
            }
            else
            {
                LinkSection.IsVisible = false;
            }

            // Preselects the link side from the stored Q1-2 end: "home" picks the home side, and
            // any other value picks the away side.
            if (Profile.ThisGUmp12 == "home")
            {
                LLink.Text = Profile.ThisHome;
            }
            else
            {
                LLink.Text = Profile.ThisAway;
            }
        }

        public void BtnUpclicked(object sender, EventArgs e)
        {
            // Each arrow carries a trailing space, so "↑ " plus "red cap" previews as "↑ red cap".
            Profile.ThisDirect = "↑ ";
            LComment.Text = Profile.ThisDirect + Profile.ThisIdent;
            Profile.ThisCommentsChanged = "Y";
        }

        public void BtnDownclicked(object sender, EventArgs e)
        {
            Profile.ThisDirect = "↓ ";
            LComment.Text = Profile.ThisDirect + Profile.ThisIdent;
            Profile.ThisCommentsChanged = "Y";
        }

        public void BtnLeftclicked(object sender, EventArgs e)
        {
            Profile.ThisDirect = "← ";
            LComment.Text = Profile.ThisDirect + Profile.ThisIdent;
            Profile.ThisCommentsChanged = "Y";
        }

        public void BtnRightclicked(object sender, EventArgs e)
        {
            Profile.ThisDirect = "→ ";
            LComment.Text = Profile.ThisDirect + Profile.ThisIdent;
            Profile.ThisCommentsChanged = "Y";
        }

        public void BtnCArrowclicked(object sender, EventArgs e)
        {
            // An empty prefix leaves the preview as the bare identification text.
            Profile.ThisDirect = "";
            LComment.Text = Profile.ThisDirect + Profile.ThisIdent;
            Profile.ThisCommentsChanged = "Y";
        }

        async void BtnCancelclicked(object sender, EventArgs e)
        {
            // ThisCommCh is set on every way out of the page: cancel, add and back.
            Profile.ThisCommCh = true;
            await Navigation.PopModalAsync();
        }

        async void BtnAddclicked(object sender, EventArgs e)
        {
            AddRow();
            Profile.ThisCommCh = true;
            if (Profile.ThisLink & Profile.ThisUmpTypeAbbrev == "g")
            {
                EstablishGU();
            }

            await Navigation.PopModalAsync();
        }

        void Btnhomeclicked(object sender, EventArgs e)
        {
            LLink.Text = Profile.ThisHome;
        }

        void Btnawayclicked(object sender, EventArgs e)
        {
            LLink.Text = Profile.ThisAway;
        }

        void Btnnoneclicked(object sender, EventArgs e)
        {
            LLink.Text = "";
        }

        /// <summary>
        /// Copies the preview into each row whose UmpNo matches the current umpire. Non-goal rows
        /// keep the loop going. The first matching goal row also gets its ends set and ends the
        /// scan: a link label equal to the home side gives Q12 "home" and Q34 "away", and anything
        /// else, including none, gives the reverse.
        /// </summary>
        void AddRow()
        {
            for (int i = 0; i < Profile.ThisNcx; i++)
            {
                if (Profile.cx[i].UmpNo == Profile.ThisUmp)
                {
                    Profile.cx[i].UmpIdent = LComment.Text;
                    if (Profile.cx[i].UmpTypeabbrev == "g")
                    {
                        if (LLink.Text == Profile.ThisHome)
                        {
                            Profile.cx[i].UmpQ12 = "home";
                            Profile.cx[i].UmpQ34 = "away";
                        }
                        else
                        {
                            Profile.cx[i].UmpQ12 = "away";
                            Profile.cx[i].UmpQ34 = "home";
                        }

                        Profile.ThisCommentsChanged = "Y";
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Makes the current goal umpire and every other goal umpire face opposite ends. For
        /// example, linking to home gives the current umpire Q12 "home" and the others Q12 "away".
        /// If the label names neither side, other rows are left alone and the alert returns at the
        /// current umpire's row, so no row changes.
        /// </summary>
        void EstablishGU()
        {
            for (int i = 0; i < Profile.ThisNcx; i++)
            {
                if (Profile.cx[i].UmpNo == Profile.ThisUmp && Profile.cx[i].UmpTypeabbrev == "g")
                {
                    if (Profile.ThisHome == LLink.Text)
                    {
                        Profile.cx[i].UmpQ12 = "home";
                        Profile.cx[i].UmpQ34 = "away";
                    }
                    else if (Profile.ThisAway == LLink.Text)
                    {
                        Profile.cx[i].UmpQ12 = "away";
                        Profile.cx[i].UmpQ34 = "home";
                    }
                    else
                    {
                        DisplayAlert("Alert", "Goal umpire to score link is active.  However, there is no link to a side specified in 'Identify'", "Ok");
                        return;
                    }
                }
                // This is a separate check, not an else, and covers the other goal umpires' rows.
                if (Profile.cx[i].UmpNo != Profile.ThisUmp && Profile.cx[i].UmpTypeabbrev == "g")
                {
                    if (Profile.ThisHome == LLink.Text)
                    {
                        Profile.cx[i].UmpQ12 = "away";
                        Profile.cx[i].UmpQ34 = "home";
                    }
                    else if (Profile.ThisAway == LLink.Text)
                    {
                        Profile.cx[i].UmpQ12 = "home";
                        Profile.cx[i].UmpQ34 = "away";
                    }
                }
            }
        }

        /// <summary>
        /// Returning true consumes the hardware back press, and the page pops itself instead.
        /// </summary>
        protected override bool OnBackButtonPressed() // Android Back button override
        {
            Profile.ThisCommCh = true;
            if (Profile.ThisLink & Profile.ThisUmpTypeAbbrev == "g")
            {
                EstablishGU();
            }
            Navigation.PopModalAsync();
            return true;
        }

        /// <summary>
        /// Keeps ThisIdent in step with the editor and refreshes the preview with the current
        /// arrow.
        /// </summary>
        void UpdateIdent(object Sender, TextChangedEventArgs e)
        {
            Profile.ThisIdent = XComment.Text;
            LComment.Text = Profile.ThisDirect + Profile.ThisIdent;
        }
    }
}
