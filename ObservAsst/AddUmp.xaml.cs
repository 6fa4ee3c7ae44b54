/*
 * Lets the user attach an umpire to the current game, either by picking one from the umpire list
 * or by entering a new one, together with an umpire type and a report type. The page keeps no
 * state of its own: every choice is written straight into static Profile fields, and SetButton
 * re-checks them after each choice to decide whether the Add button is shown and what it says. The
 * Add button's caption also records the mode, since text starting with "Add New" means the
 * new-umpire form is in use. On add, the umpire is appended to the shared Profile arrays and the
 * modal page closes; every exit path sets Profile.ThisUmpCh.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ObservAsst.Interfaces;

namespace ObservAsst
    {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddUmp : ContentPage
        {
        public AddUmp()
            {
            InitializeComponent();

            // The heading is built from the game fields in Profile, in the form
            // date-time-grade-home V away at ground.
            lblTitle.Text = Profile.ThisDate + "-" + Profile.ThisTime + "-" + Profile.ThisGrade + "-" + Profile.ThisHome + " V " + Profile.ThisAway + " at " + Profile.ThisGround;
            lblHead2.Text = "Add " + Profile.ThisUmpTitle;

            List<UmpList> u = new List<UmpList>();
            int i = Profile.ThisNum;

            // Only the first Profile.ThisNum entries of Profile.cu are in use, so only those are
            // copied into the list's items.
            for (i = 0; i < Profile.ThisNum; i++)
                {
                u.Add(Profile.cu[i]);
                }

            UmpList.ItemsSource = u;

            BtnAdd.IsVisible = false;

            // Zero means no umpire is selected; SetButton keeps the Add button hidden in list mode
            // until a selection sets a non-zero id.
            Profile.ThisUmp = 0;

            lblUmpType.Text = "";
            lblRepType.Text = "";
            Profile.ThisRepType = "";
            NewUmpFrame.IsVisible = false;
            UmpList.IsVisible = true;

            // Senior is the default report type, so only the umpire type and, in list mode, an
            // umpire must still be chosen.
            lblRepType.Text = "Senior";
            Profile.ThisRepType = "Senior";

            // Up to seven umpire-type buttons are filled from Profile.cpt, one per entry below
            // Profile.ThisNcpt; the rest are hidden, so with ThisNcpt of 3 only BtnT1 to BtnT3 are
            // shown.
            if (Profile.ThisNcpt > 0)
                {
                BtnT1.Text = Profile.cpt[0].ThisUmpTypeL;
                BtnT1.IsVisible = true;
                }
            else
                {
                BtnT1.IsVisible = false;
                }

            if (Profile.ThisNcpt > 1)
                {
                BtnT2.Text = Profile.cpt[1].ThisUmpTypeL;
                BtnT2.IsVisible = true;
                }
            else
                {
                BtnT2.IsVisible = false;
                }

            if (Profile.ThisNcpt > 2)
                {
                BtnT3.Text = Profile.cpt[2].ThisUmpTypeL;
                BtnT3.IsVisible = true;
                }
            else
                {
                BtnT3.IsVisible = false;
                }

            if (Profile.ThisNcpt > 3)
                {
                BtnT4.Text = Profile.cpt[3].ThisUmpTypeL;
                BtnT4.IsVisible = true;
                }
            else
                {
                BtnT4.IsVisible = false;
                }

            if (Profile.ThisNcpt > 4)
                {
                BtnT5.Text = Profile.cpt[4].ThisUmpTypeL;
                BtnT5.IsVisible = true;
                }
            else
                {
                BtnT5.IsVisible = false;
                }

            if (Profile.ThisNcpt > 5)
                {
                BtnT6.Text = Profile.cpt[5].ThisUmpTypeL;
                BtnT6.IsVisible = true;
                }
            else
                {
                BtnT6.IsVisible = false;
                }

            if (Profile.ThisNcpt > 6)
                {
                BtnT7.Text = Profile.cpt[6].ThisUmpTypeL;
                BtnT7.IsVisible = true;
                }
            else
                {
                BtnT7.IsVisible = false;
                }

            SetButton();
            }

        /// <summary>
        /// Each report-type handler stores the same text in the label and in Profile.ThisRepType,
        /// then refreshes the Add button.
        /// </summary>
        void BtnRegclicked(object sender, EventArgs e)
            {
            lblRepType.Text = "Regular";
            Profile.ThisRepType = "Regular";
            SetButton();
            }

        void BtnSenclicked(object sender, EventArgs e)
            {
            lblRepType.Text = "Senior";
            Profile.ThisRepType = "Senior";
            SetButton();
            }

        void BtnSenEclicked(object sender, EventArgs e)
            {
            lblRepType.Text = "Senior Enhanced";
            Profile.ThisRepType = "Senior Enhanced";
            SetButton();
            }

        void BtnRunclicked(object sender, EventArgs e)
            {
            lblRepType.Text = "Running";
            Profile.ThisRepType = "Running";
            SetButton();
            }

        void BtnEnhclicked(object sender, EventArgs e)
            {
            lblRepType.Text = "Enhanced";
            Profile.ThisRepType = "Enhanced";
            SetButton();
            }

        /// <summary>
        /// Each type button stores the long type name for display and for Profile.ThisUmpType, and
        /// the short form as ThisUmpTypeAbbrev; button N reads Profile.cpt[N-1], matching how the
        /// constructor labelled it.
        /// </summary>
        void BtnT1clicked(object sender, EventArgs e)
            {
            lblUmpType.Text = Profile.cpt[0].ThisUmpTypeL;
            Profile.ThisUmpType = Profile.cpt[0].ThisUmpTypeL;
            Profile.ThisUmpTypeAbbrev = Profile.cpt[0].ThisUmpType;
            SetButton();
            }

        void BtnT2clicked(object sender, EventArgs e)
            {
            lblUmpType.Text = Profile.cpt[1].ThisUmpTypeL;
            Profile.ThisUmpType = Profile.cpt[1].ThisUmpTypeL;
            Profile.ThisUmpTypeAbbrev = Profile.cpt[1].ThisUmpType;
            SetButton();
            }

        void BtnT3clicked(object sender, EventArgs e)
            {
            lblUmpType.Text = Profile.cpt[2].ThisUmpTypeL;
            Profile.ThisUmpType = Profile.cpt[2].ThisUmpTypeL;
            Profile.ThisUmpTypeAbbrev = Profile.cpt[2].ThisUmpType;
            SetButton();
            }

        void BtnT4clicked(object sender, EventArgs e)
            {
            lblUmpType.Text = Profile.cpt[3].ThisUmpTypeL;
            Profile.ThisUmpType = Profile.cpt[3].ThisUmpTypeL;
            Profile.ThisUmpTypeAbbrev = Profile.cpt[3].ThisUmpType;
            SetButton();
            }

        void BtnT5clicked(object sender, EventArgs e)
            {
            lblUmpType.Text = Profile.cpt[4].ThisUmpTypeL;
            Profile.ThisUmpType = Profile.cpt[4].ThisUmpTypeL;
            Profile.ThisUmpTypeAbbrev = Profile.cpt[4].ThisUmpType;
            SetButton();
            }

        void BtnT6clicked(object sender, EventArgs e)
            {
            lblUmpType.Text = Profile.cpt[5].ThisUmpTypeL;
            Profile.ThisUmpType = Profile.cpt[5].ThisUmpTypeL;
            Profile.ThisUmpTypeAbbrev = Profile.cpt[5].ThisUmpType;
            SetButton();
            }

        void BtnT7clicked(object sender, EventArgs e)
            {
            lblUmpType.Text = Profile.cpt[6].ThisUmpTypeL;
            Profile.ThisUmpType = Profile.cpt[6].ThisUmpTypeL;
            Profile.ThisUmpTypeAbbrev = Profile.cpt[6].ThisUmpType;
            SetButton();
            }

        async void BtnCancelclicked(object sender, EventArgs e)
            {
            Profile.ThisUmpCh = true;
            await Navigation.PopModalAsync();
            }

        void BtnAddclicked(object sender, EventArgs e)
            {
            // The caption decides the mode: BtnAddNewUmpclicked sets it to start with "Add New",
            // and this check needs the caption to be at least seven characters long.
            if (BtnAdd.Text.Substring(0, 7) == "Add New")
                {
                if (UN.Text == "")
                    {
                    DisplayAlert("Error", "Invalid New " + Profile.ThisUmpTitle + ", Please provide at least an " + Profile.ThisUmpTitle + " name", "Ok");
                    return;
                    }

                // New umpires get ids counted down from Profile.ThisNewUmpI, so if it is 0 the
                // first new umpire gets -1 and the next -2, and each new id differs from earlier
                // ones and from zero.
                Profile.ThisNewUmpI--;

                Profile.ThisUmp = Profile.ThisNewUmpI;

                Profile.ThisUmpName = UN.Text;
                Profile.ThisUmpPhone1 = UP1.Text;
                Profile.ThisUmpPhone2 = UP2.Text;
                Profile.ThisUmpEmail = UE.Text;

                Profile.cnu[Profile.ThisNcnu] = new UmpList()
                    {
                    UmpId = Profile.ThisNewUmpI,
                    UmpName = Profile.ThisUmpName,
                    UmpPhone1 = Profile.ThisUmpPhone1,
                    UmpPhone2 = Profile.ThisUmpPhone2,
                    UmpEmail = Profile.ThisUmpEmail
                    };

                // The new umpire goes into both the new-umpire array at ThisNcnu and the main
                // umpire array at ThisNum, and both counts are bumped so later pages see it.
                Profile.cu[Profile.ThisNum] = Profile.cnu[Profile.ThisNcnu];
                Profile.ThisNcnu++;
                Profile.ThisNum++;
                }

            // This step runs in both modes: the umpire is appended to Profile.cx at ThisNcx, using
            // whatever id and name the list selection or the new form left in Profile.
            Profile.cx[Profile.ThisNcx] = new Umpire()
                {
                UmpNo = Profile.ThisUmp,
                UmpName = Profile.ThisUmpName,
                UmpType = Profile.ThisUmpType,
                UmpTypeabbrev = Profile.ThisUmpTypeAbbrev,
                UmpIdent = "",
                RepType = Profile.ThisRepType,
                But1c = "Predet"
                };

            Profile.ThisNcx++;

            // A matching record tying the umpire to the current game is appended to Profile.cau at
            // ThisNcau.
            Profile.cau[Profile.ThisNcau] = new NewAddUmp()
                {
                GamId = Profile.ThisGame,
                UmpId = Profile.ThisUmp,
                UmpName = Profile.ThisUmpName,
                UmpType = Profile.ThisUmpType,
                UmpTypeAbbrev = Profile.ThisUmpTypeAbbrev,
                RepType = Profile.ThisRepType
                };

            Profile.ThisNcau++;

            DependencyService.Get<IFiles>().ShortAlert(Profile.ThisUmpType + " Umpire " + Profile.ThisUmpName + " Added To Game");

            // Marks the game's data as changed and flags Profile.ThisUmpCh before closing, as the
            // cancel and back paths also do.
            Profile.ThisCommentsChanged = "Y";

            Profile.ThisUmpCh = true;

            Navigation.PopModalAsync();
            }

        void BtnAddNewUmpclicked(object sender, EventArgs e)
            {
            NewUmpFrame.IsVisible = true;
            UmpList.IsVisible = false;
            // Switching to the new-umpire form changes the caption to start with "Add New", which
            // moves SetButton and BtnAddclicked into new-umpire mode; the button is hidden, so
            // there is no way back to the list on this page.
            BtnAdd.Text = "Add New " + lblUmpType.Text + " " + Profile.ThisUmpTitle + " to Game";
            BtnAddNewUmp.IsVisible = false;
            }

        void ListSelected(object sender, SelectedItemChangedEventArgs e)
            {
            // The selected UmpList item supplies the id and name that the Add button will later
            // use.
            UmpList snd = e.SelectedItem as UmpList;
            Profile.ThisUmp = snd.UmpId;
            Profile.ThisUmpName = snd.UmpName;
            SetButton();
            }

        void UNEntered(object sender, TextChangedEventArgs e)
            {
            // Keeping Profile.ThisUmpName in step with the entry lets the Add button caption show
            // the name as it is typed.
            Profile.ThisUmpName = UN.Text;
            SetButton();
            }

        public void SetButton()
            {
            string s = BtnAdd.Text;

            // In new-umpire mode no umpire id is needed, because BtnAddclicked assigns one, so
            // only the umpire type and report type are checked.
            if (BtnAdd.Text.Substring(0, 7) == "Add New")
                {
                // Uses the non-short-circuit |, so both conditions are evaluated; neither has side
                // effects, so the result is the same as with ||.
                if (lblUmpType.Text == "" | Profile.ThisRepType == "")
                    {
                    BtnAdd.IsVisible = false;
                    return;
                    }

                BtnAdd.IsVisible = true;
                BtnAdd.Text = "Add New " + lblUmpType.Text + " " + Profile.ThisUmpTitle + " " + Profile.ThisUmpName + " to Game";

                return;
                }

            // In list mode a selected umpire is also required; with type "T", title "Umpire" and
            // name "N" selected, the caption becomes "Add T Umpire N to Game".
            if (lblUmpType.Text == "" | Profile.ThisUmp == 0 | Profile.ThisRepType == "")
                {
                BtnAdd.IsVisible = false;
                return;
                }

            BtnAdd.IsVisible = true;
            BtnAdd.Text = "Add " + lblUmpType.Text + " " + Profile.ThisUmpTitle + " " + Profile.ThisUmpName + " to Game";
            }

        /// <summary>
        /// Closes the modal page itself and returns true, so the platform does not also run its
        /// default back handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
            {
            Profile.ThisUmpCh = true;
            Navigation.PopModalAsync();

            return true;
            }
        }
    }
