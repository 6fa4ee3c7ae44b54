using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObservAsst {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UpdateComment : ContentPage {
		public UpdateComment() {
			InitializeComponent();

			lblTitle.Text = Profile.ThisDate + " - " +
							Profile.ThisTime + " \n" +
							Profile.ThisGrade + " : " +
							Profile.ThisHome + " V " +
							Profile.ThisAway + "\nat " +
							Profile.ThisGround;

			lblUmp.Text = Profile.ThisUmpType + " Umpire - " + Profile.ThisUmpName;

			CPeriod.Text = Profile.ThisPeriod1;
			CTime.Text = Profile.ThisCTime1;
			XComment.Text = Profile.ThisComment;
			// The umpire list stays hidden until Move is pressed, so a stray tap cannot move the
			// comment.
			UmpListSL.IsVisible = false;
			var list = new List<Umpire>();

            for (int i = 0; i < Profile.ThisNcx; i++) {
                // All umpires other than the one the comment was added to
                if (Profile.cx[i].UmpNo != Profile.ThisUmp) {
                    // Some comment types can only be moved to another umpire of the same type
                    string abbrev = Profile.ThisCommTypeAbbrev;
                    // Only comments of type g, n, w or b are limited to an umpire of the same
                    // type. Every other type lists all umpires except the comment's current one.
                    if (abbrev == "g" || abbrev == "n" || abbrev == "w" || abbrev == "b") {
                        // For these comment types, the umpire must have the same type as the current umpire
                        if (Profile.ThisUmpTypeAbbrev == Profile.cx[i].UmpTypeabbrev) {
                            // This umpire is compatible
                            list.Add(Profile.cx[i]);
                        }
                    } else {
                        // Other comments can be moved to any other umpire
                        list.Add(Profile.cx[i]);
                    }
                }
			}
			UmpList.ItemsSource = list;
		}


		async void BtnCancelclicked(object sender, EventArgs e) {
			await Navigation.PopModalAsync();
		}

		async void BtnUpdateclicked(object sender, EventArgs e) {

			if (!int.TryParse(CPeriod.Text, out _)) {
				await DisplayAlert("Error", "Invalid " + Profile.ThisPeriodName + ", Please provide a number", "Ok");
				return;
			}
			UpdComment();
			await Navigation.PopModalAsync();
		}

		void UpdComment() {
			int i;
			for (i = 0; i < Profile.ThisNca; i++) {
				if (Profile.ca[i].CommentId == Profile.ThisCommentId) {
					// CPeriod is a free-text editor; the Update button has checked it is a number.
					Profile.ca[i].Period = int.Parse(CPeriod.Text);
					Profile.ca[i].CTime = CTime.Text;
					Profile.ca[i].GroupId = Profile.ThisGroupId;
					Profile.ca[i].GroupName = Profile.ThisGroup;
					Profile.ThisComment = XComment.Text;
					Profile.ca[i].Comment = Profile.ThisComment;
					Profile.ThisCommentsChanged = "Y";
					break;
				}
			}
		}

		void BtnDeleteclicked(object sender, EventArgs e) {
			int i, j;
			for (i = 0; i < Profile.ThisNca; i++) {
				if (Profile.ThisCommentId == Profile.ca[i].CommentId) {
					// Shifts the later comments down one slot so ca stays contiguous up to
					// ThisNca, each taking its new position + 1 as id, as new ids are made. The old
					// last slot keeps a duplicate reference, but it lies beyond the new count.
					for (j = i; j < Profile.ThisNca - 1; j++) {
						Profile.ca[j] = Profile.ca[j + 1];
						Profile.ca[j].CommentId = j + 1;
					}
					Profile.ThisNca--;
					DependencyService.Get<Interfaces.IFiles>().ShortAlert("Comment deleted");
					Profile.ThisCommentsChanged = "Y";
					Navigation.PopModalAsync();
					return;
				}
			}
		}


		void BtnMoveclicked(object sender, EventArgs e) {
			// Hiding Delete, Update and Move leaves Cancel and the umpire list as the only ways
			// off the page while moving.
			btnDelete.IsVisible = false;
			btnUpdate.IsVisible = false;
			btnMove.IsVisible = false;
			UmpListSL.IsVisible = true;

		}

		void UmpListTapped(object sender, ItemTappedEventArgs e) {
			var s = e.Item as Umpire;
			Profile.ThisNewUmp = s.UmpNo;
			for (int i = 0; i < Profile.ThisNca; i++) {
				if (Profile.ca[i].CommentId == Profile.ThisCommentId) {
					// Only UmpId changes. Period, time and text keep their saved values, and
					// unsaved edits in the editors are dropped.
					Profile.ca[i].UmpId = Profile.ThisNewUmp;
					DependencyService.Get<Interfaces.IFiles>().ShortAlert("Comment Moved to " + s.UmpName);
					Profile.ThisCommentsChanged = "Y";
					Navigation.PopModalAsync();
					return;
				}
			}
			// Reached only when no comment in ca matches ThisCommentId.
			DependencyService.Get<Interfaces.IFiles>().ShortAlert("Logic Error - Comment Not Moved");
			Navigation.PopModalAsync();
		}
	}
}
