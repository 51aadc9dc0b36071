/*
 * Part of the home menu page that fills in user details when the page appears. On the first
 * appearance it loads the profile behind a loading dialog, turns the stored login name into a
 * greeting and calls setProfile; on every appearance it refreshes the pending-approval badge.
 * setUserDetails shows a login time from secure storage and records the current time for the next
 * session. State is shared through page fields such as RanOnceFlag, checkAgain and currentTime,
 * the static FinUPIData values and secure-storage keys.
 */
using Acr.UserDialogs;
using PrineRo.Interface;
using PrineRo.ViewModels.MasterPageViewModels;
using PrineRo.ViewModel;
using Plugin.SecureStorage;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.Components;
using PrineRo.Views.MasterPages;
using PrineRo.Models;
using PrineRo.ObvaTro;
using PrineRo.Helpers;

namespace PrineRo.Views
{
    public partial class SYRIVIK_HomeMenu : ContentPage
    {
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            virtualIDlabel.Text = "UPI ID: " + CrossSecureStorage.Current.GetValue("VirtaulSetting");
            check = "1";


            // The flag is cleared before the await, so a second appearance while the profile is
            // still loading does not start another load.
            if (RanOnceFlag)
            {
                RanOnceFlag = false;

                MasterViewModel profileView = new MasterViewModel();

                try
                {
                    UserDialogs.Instance.ShowLoading("Loading details..");

                    await profileView.GetProfile(FinUPIData.VirtualId, FinUPIData.mobileNo);

                    UserDialogs.Instance.HideLoading();

                    FirstNameLabel.Text = CrossSecureStorage.Current.GetValue("loginNameSettings");
                    // The greeting and Settings.UserName are set only when a name is stored;
                    // otherwise the label keeps the empty value it was just given.
                    if (!string.IsNullOrEmpty(FirstNameLabel.Text))
                    {

                        PrineRo.Helpers.Settings.UserName = FirstNameLabel.Text;
                        FirstNameLabel.Text = "Hi " + FirstNameLabel.Text.ToUpper();

                    }

                    setProfile();

                }
                catch (Exception plainException)
                {
                    plainException.ToString();
                    // Hides the dialog so it is not left on screen after a failure; setProfile is
                    // skipped in that case.
                    UserDialogs.Instance.HideLoading();

                }


            }

            try
            {

                UserDialogs.Instance.ShowLoading("Loading..");

                await payeevm.collectApprovalCount();
                UserDialogs.Instance.HideLoading();

                // A null or empty count hides the badge; the "Null" text it is given is never
                // visible.
                if (string.IsNullOrEmpty(PayeeVM.PendingApprovalCount))
                {
                    aprovecount.Text = "Null";
                    aprovecount.IsVisible = false;
                }
                else
                {
                    aprovecount.Text = PayeeVM.PendingApprovalCount;
                    aprovecount.IsVisible = true;
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
            }




        }

        void EditGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            // Passing false pushes the edit page without a transition animation.
            Navigation.PushAsync(new EditProfile(), false);
        }

        protected override bool OnBackButtonPressed()
        {
            // The alert is continued rather than awaited because this override must return at
            // once; CloseApp runs only when the user picks "Yes".
            DisplayAlert(FinUPIData.BankName, "Do you want to exit?", "Yes", "No").ContinueWith((t) =>
            {
                if (t.Result)
                {
                    DependencyService.Get<IPlatFormHelper>().CloseApp();
                }
            });

            // Returning true cancels the default back navigation whatever the user answers.
            return true;
        }

        public void setUserDetails()
        {
            try
            {


                // Only the first call while the checker is "1" records a time; setting it to "2"
                // sends later calls to the else branch, which shows the cached
                // FinUPIData.LastLoginTime.
                if (FinUPIData.onAppearingchecker == "1")
                {
                    FinUPIData.onAppearingchecker = "2";
                    // Format is abbreviated weekday, month, day, year and 24-hour time with
                    // seconds.
                    currentTime = DateTime.Now.ToString("ddd, MMM d, yyyy HH:mm:ss");

                    var countTime = CrossSecureStorage.Current.GetValue("countTime");
                    if (checkAgain == "1")
                    {
                        checkAgain = null;

                        // A countTime of "0" is treated as the first login: the current time is
                        // shown as the current login and countTime becomes "1".
                        if (countTime == "0")
                        {

                            CrossSecureStorage.Current.SetValue("lastloginTime", currentTime);
                            lbl_date.Text = "Current Login Time - " + currentTime;
                            CrossSecureStorage.Current.SetValue("countTime", "1");
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("lastloginTime")))
                            {
                                currentTime = DateTime.Now.ToString("ddd, MMM d, yyyy HH:mm:ss");
                                CrossSecureStorage.Current.SetValue("lastloginTime", currentTime);
                                lbl_date.Text = "Current Login Time - " + currentTime;
                                CrossSecureStorage.Current.SetValue("countTime", "1");
                            }
                            else
                            {
                                // Shows the stored previous time, keeps it in FinUPIData for later
                                // calls, then overwrites storage with now so the next session
                                // shows this one.
                                lbl_date.Text = "Last Login Time - " + CrossSecureStorage.Current.GetValue("lastloginTime");
                                FinUPIData.LastLoginTime = CrossSecureStorage.Current.GetValue("lastloginTime");
                                currentTime = DateTime.Now.ToString("ddd, MMM d, yyyy HH:mm:ss");
                                CrossSecureStorage.Current.SetValue("lastloginTime", currentTime);
                            }
                        }


                    }
                }
                else
                {

                    lbl_date.Text = "Last Login Time - " + FinUPIData.LastLoginTime;



                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
            }







        }



    }
}
