/*
 * Lets the user replace the umpire in Profile.ThisUmp for the current game with one picked from
 * the umpire list or typed in as a new umpire, or edit the details of a negative-id umpire held in
 * cnu. The constructor fills the labels and entries from Profile and loads the list. ListSelected
 * and UNEntered record the choice in SubUmp and SubUmpName and set the button text, whose first
 * letter BtnSubsclicked reads to choose between substituting and updating. BtnSubsclicked then
 * edits the shared Profile arrays and their counters and closes the modal page, and both buttons
 * clear Profile.ThisSubs before closing.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;

namespace ObservAsst
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UmpSubst : ContentPage
    {
        /// <summary>
        /// SubUmp is the replacement's id, where 0 means a typed umpire that has no id yet; found
        /// is a 0/1 flag shared by the search loops in BtnSubsclicked and reset before each one.
        /// </summary>
        private int SubUmp, found;
        /// <summary>
        /// Name of the replacement, taken from the picked list row or from the UN entry.
        /// </summary>
        private string SubUmpName;
        public UmpSubst()
        {
            InitializeComponent();
            
            // The \n breaks split the title into three lines: date and time, grade and teams, then
            // ground.
            lblTitle.Text = Profile.ThisDate + " - " + Profile.ThisTime + " \n" + Profile.ThisGrade + " : " + Profile.ThisHome + " V " + Profile.ThisAway + "\nat " + Profile.ThisGround;
            lblcut.Text = Profile.ThisUmpType +" "+ Profile.ThisUmpTitle + " - " + Profile.ThisUmpName;
            BtnSubstUmp.Text = "Subst " + Profile.ThisUmpTitle;

            lblHead2.Text = "Substitute " + Profile.ThisUmpTitle; 
            // A negative ThisUmp is looked up among the umpires in cnu, so the entries open with
            // that umpire's details for editing; any other id leaves them empty for typing a new
            // umpire.
            if (Profile.ThisUmp < 0)
            {
                UN.Text = "";
                UP1.Text = "";
                UP2.Text = "";
                UE.Text = "";
                // Only the first ThisNcnu slots of cnu are searched; if none matches, the entries
                // stay empty.
                for (var i = 0; i < Profile.ThisNcnu; i++)
                {
                    if (Profile.cnu[i].UmpId == Profile.ThisUmp)
                    {
                        UN.Text = Profile.cnu[i].UmpName;
                        UP1.Text = Profile.cnu[i].UmpPhone1;
                        UP2.Text = Profile.cnu[i].UmpPhone2;
                        UE.Text = Profile.cnu[i].UmpEmail;
                        break;
                    }
                };
            }
            else
            {
                UN.Text = "";
                UP1.Text = "";
                UP2.Text = "";
                UE.Text = "";
            };
            NewUmpFrame.IsVisible = true;
            UmpList.IsVisible = true;
            lblcun.Text = "Substitute " + Profile.ThisUmpTitle + " " +Profile.ThisUmpName;
            // The button stays hidden until ListSelected or UNEntered records a choice, and SubUmp
            // starts at 0.
            BtnSubstUmp.IsVisible = false;
            SubUmp = 0;
            RefreshGroups();
        }

        //Load the Umpires into the ListView
        public void RefreshGroups()
        {
            // Copies the first ThisNum entries of cu into a fresh list and binds it, so slots
            // beyond the count are not shown.
            List<UmpList> lu = new List<UmpList>();
            for (int i = 0; i < Profile.ThisNum; i++)
            {
                lu.Add(Profile.cu[i]);
            }

            this.UmpList.ItemsSource = lu;
        }

        private void ListSelected(System.Object sender, SelectedItemChangedEventArgs e)
        {
            // Picking a row chooses an existing umpire, hides the entry frame and gives the button
            // a text starting with S, so BtnSubsclicked substitutes.
            UmpList U = (UmpList)e.SelectedItem;
            SubUmp = U.UmpId; 
            SubUmpName = U.UmpName;
            
            BtnSubstUmp.IsVisible = true;
            NewUmpFrame.IsVisible = false;
            BtnSubstUmp.Text = "Subst with " + SubUmpName;
            lblcun.Text = "Substitute " + Profile.ThisUmpName + " with " + SubUmpName; 
        }

        public async void BtnCancelclicked(object sender, EventArgs e)
        {
            
            // Cancelling touches none of the Profile arrays; it only clears ThisSubs and closes
            // the page.
            Profile.ThisSubs = false;
            await Navigation.PopModalAsync();
        }

        //Umpire Form Entry changed
        private void UNEntered(System.Object sender, TextChangedEventArgs e)
        {

            // Runs on each change to the name entry. For a negative current umpire the text edits
            // that umpire, so SubUmp keeps its id and the button reads Update, which
            // BtnSubsclicked treats as an edit. Otherwise the name is a new umpire marked by
            // SubUmp = 0, and the list stays visible so a later pick can override it.
            BtnSubstUmp.IsVisible = true;
            
            if (Profile.ThisUmp < 0)
            {
                UmpList.IsVisible = false;
                SubUmp = Profile.ThisUmp;
                SubUmpName = UN.Text;
                BtnSubstUmp.Text = "Update " + SubUmpName;
                lblcun.Text = "Update " + Profile.ThisUmpName + " with " + SubUmpName;

            }
            else
            {
                SubUmp = 0;
                SubUmpName = UN.Text;
                UmpList.IsVisible = true;
                BtnSubstUmp.Text = "Subst with " + SubUmpName;
                lblcun.Text = "Substitute " + Profile.ThisUmpName + " with " + SubUmpName;
            };

            
        }

        //Umpire Substitution Event
        public async void BtnSubsclicked(object sender, EventArgs e)
        {
            // The first letter of the button text picks the mode: S replaces the umpire, anything
            // else only rewrites the details of the negative-id umpire.
            if (BtnSubstUmp.Text.Substring(0, 1) == "S")
            {
                // Replacing an umpire who is held in cnu: drop it from cnu, then repoint its
                // pending add in cau to the replacement, or, if none is pending, queue an add for
                // the replacement and a delete for the old id.
                if (Profile.ThisUmp < 0)
                {
                    for (int i = 0; i < Profile.ThisNcnu; i++)
                    {
                        if (Profile.ThisUmp == Profile.cnu[i].UmpId)
                        {
                            // Shifts later entries down one slot over the match and shrinks the
                            // count; with ThisNcnu 3 and a match at index 1, cnu[1] = cnu[2] and
                            // ThisNcnu becomes 2.
                            for (int j = i; j < Profile.ThisNcnu - 1; j++)
                            {
                                Profile.cnu[j] = Profile.cnu[j + 1];
                            }
                            Profile.ThisNcnu--;
                            break;
                        }
                    }
                    //Check if newly addedUmpire Exists, if so replace, if not then update records
                    found = 0;
                    for (var i = 0; i < Profile.ThisNcau; i++)
                    {
                        if (Profile.ThisUmp == Profile.cau[i].UmpId)
                        {
                            Profile.cau[i].UmpId = SubUmp;
                            Profile.cau[i].UmpName = SubUmpName;
                            found = 1;
                            break;
                        }
                    };
                    if (found == 0)
                    {
                        Profile.cau[Profile.ThisNcau] = new NewAddUmp
                        {
                            GamId = Profile.ThisGame,
                            UmpName = SubUmpName,
                            UmpId = SubUmp,
                            UmpType = Profile.ThisUmpType,
                            UmpTypeAbbrev = Profile.ThisUmpTypeAbbrev,
                            RepType = Profile.ThisRepType
                        };
                        Profile.ThisNcau++;
                        Profile.cdu[Profile.ThisNcdu] = new NewDelUmp
                        {
                            UmpId = Profile.ThisUmp
                        };
                        Profile.ThisNcdu++;
                    };
                    // Because of the break, only the first cx row whose UmpNo matches is
                    // rewritten.
                    for (int k = 0; k < Profile.ThisNcx; k++)
                    {
                        if (Profile.ThisUmp == Profile.cx[k].UmpNo)
                        {
                            Profile.cx[k].UmpName = SubUmpName;
                            Profile.cx[k].UmpNo = SubUmp;
                            break;
                        }
                    }
                }
                else if (SubUmp == 0)
                {
                    //Add New Umpire
                    Profile.ThisNewUmpI--;
                    // The typed umpire's id is ThisNewUmpI after the decrement; if it held -2, the
                    // new umpire gets -3 and is appended to cnu with the entry values.
                    SubUmp = Profile.ThisNewUmpI;
                    Profile.cnu[Profile.ThisNcnu] = new UmpList
                    {
                        UmpId = SubUmp,
                        UmpName = UN.Text,
                        UmpPhone1 = UP1.Text,
                        UmpPhone2 = UP2.Text,
                        UmpEmail = UE.Text
                    };
                    Profile.ThisNcnu++;

                    // A pending add for the current umpire is repointed to the new one; without
                    // one, an add for the new id is queued.
                    found = 0;
                    for (var i = 0; i < Profile.ThisNcau; i++)
                    {
                        if (Profile.ThisUmp == Profile.cau[i].UmpId)
                        {
                            Profile.cau[i].UmpName = UN.Text;
                            Profile.cau[i].UmpId = SubUmp;
                            found = 1;
                            break;
                        }
                    };
                    if (found == 0)
                    {
                        Profile.cau[Profile.ThisNcau] = new NewAddUmp
                        {
                            GamId = Profile.ThisGame,
                            UmpName = UN.Text,
                            UmpId = SubUmp,
                            UmpType = Profile.ThisUmpType,
                            UmpTypeAbbrev = Profile.ThisUmpTypeAbbrev,
                            RepType = Profile.ThisRepType
                        };
                        Profile.ThisNcau++;
                    };
                    // The new id was just taken from ThisNewUmpI, so a matching pending delete is
                    // only found if that id was reused; otherwise a delete for the current umpire
                    // is queued, unless its pending add was repointed above.
                    int repointed = found;
                    found = 0;
                    for (var i = 0; i < Profile.ThisNcdu; i++)
                    {
                        if (SubUmp == Profile.cdu[i].UmpId)
                        {
                            for (int j = i; j < Profile.ThisNcdu - 1; j++)
                            {
                                Profile.cdu[j] = Profile.cdu[j + 1];
                            }
                            Profile.ThisNcdu--;
                            found = 1;
                            break;
                        }
                    };
                    if (found == 0 && repointed == 0)
                    {
                        Profile.cdu[Profile.ThisNcdu] = new NewDelUmp
                        {
                            UmpId = Profile.ThisUmp
                        };
                        Profile.ThisNcdu++;
                    };
                    for (int k = 0; k < Profile.ThisNcx; k++)
                    {
                        if (Profile.ThisUmp == Profile.cx[k].UmpNo)
                        {
                            Profile.cx[k].UmpName = UN.Text;
                            Profile.cx[k].UmpNo = SubUmp;
                            break;
                        }
                    }
                }
                else
                {
                    // Picking an existing umpire: the game's row in cx takes the new id and name.
                    for (int i = 0; i < Profile.ThisNcx; i++)
                    {
                        if (Profile.ThisUmp == Profile.cx[i].UmpNo)
                        {
                            Profile.cx[i].UmpName = SubUmpName;
                            Profile.cx[i].UmpNo = SubUmp;
                            break;
                        }
                    };
                    // An add and a delete are queued only when the old id appears in cxz;
                    // otherwise only cx and ca change.
                    found = 0;
                    for (int i = 0; i < Profile.ThisNcxz; i++)
                    {
                        if (Profile.ThisUmp == Profile.cxz[i].UmpId)
                        {
                            found = 1;
                            break;
                        }
                    };
                    if (found != 0)
                    {
                        Profile.cau[Profile.ThisNcau] = new NewAddUmp
                        {
                            GamId = Profile.ThisGame,
                            UmpName = SubUmpName,
                            UmpId = SubUmp,
                            UmpType = Profile.ThisUmpType,
                            UmpTypeAbbrev = Profile.ThisUmpTypeAbbrev,
                            RepType = Profile.ThisRepType
                        };
                        Profile.ThisNcau++;
                        Profile.cdu[Profile.ThisNcdu] = new NewDelUmp
                        {
                            UmpId = Profile.ThisUmp
                        };
                        Profile.ThisNcdu++;
                    }
                }
                // Every ca entry for the old id, not just the first, takes the replacement id, and
                // this runs after each of the three substitution cases.
                for (int i = 0; i < Profile.ThisNca; i++)
                {
                    if (Profile.ThisUmp == Profile.ca[i].UmpId)
                    {
                        Profile.ca[i].UmpId = SubUmp;
                    }
                }
            }
            else
            {
                // UNEntered sets the Update text together with SubUmp = ThisUmp, so here the
                // matching cnu entry takes all four entry values while cau and cx take only the
                // new name.
                for (int i = 0; i < Profile.ThisNcnu; i++)
                {
                    if (SubUmp == Profile.cnu[i].UmpId)
                    {
                        Profile.cnu[i].UmpName = UN.Text;
                        Profile.cnu[i].UmpPhone1 = UP1.Text;
                        Profile.cnu[i].UmpPhone2 = UP2.Text;
                        Profile.cnu[i].UmpEmail = UE.Text;
                        break;
                    }
                }

                for (int i = 0; i < Profile.ThisNcau; i++)
                {
                    if (Profile.ThisUmp == Profile.cau[i].UmpId)
                    {
                        Profile.cau[i].UmpName = UN.Text;
                        break;
                    }
                }

                for (int i = 0; i < Profile.ThisNcx; i++)
                {
                    if (Profile.ThisUmp == Profile.cx[i].UmpNo)
                    {
                        Profile.cx[i].UmpName = UN.Text;
                        break;
                    }
                }
            }
            // The button text has not changed since the first test, so the message matches the
            // branch that ran.
            if (BtnSubstUmp.Text.Substring(0, 1) == "S")
            {
                await DisplayAlert(Profile.ThisUmpTitle + " Substitution", Profile.ThisUmpTitle + " has been substituted", "ok");
            }
            else
            {
                await DisplayAlert(Profile.ThisUmpTitle + " Substitution", "New "+ Profile.ThisUmpTitle +" details has been updated", "ok");
            };
            // ThisSubs is cleared only after the alert is dismissed, then the page is closed.
            Profile.ThisSubs = false;
            await Navigation.PopModalAsync();
        }
    }
}
