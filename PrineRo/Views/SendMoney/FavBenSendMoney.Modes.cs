/*
 * Manages which of the page's five beneficiary entry sections is shown, and fills in the page's
 * data on first display. ShowHideStack maps a mode number to a single visible section and stores
 * that number in index, so other code on the page can tell which section is active. OnAppearing,
 * guarded by the RanOnlyOnce flag, loads the stored UPI ID label, the debit account list and the
 * transaction-type data, then clears the amount.
 */
using System;
using PrineRo.Model.PublicService;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.SecureStorage;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.SendMoney
{
	public partial class FavBenSendMoney : ContentPage
	{
        /// <param name="mode">mode - 0 - Virtual Addr --- 1 - AccIFSC --- 2 - ByMobile --- 3 - ByAdharIIN --- 4 -ByAdhar</param>
        private void ShowHideStack(int mode)
        {
            // Each case shows one section and hides the other four. A mode outside 0 to 4 matches
            // no case, so both index and visibility stay as they were. For example, mode 2 sets
            // index to 2 and leaves only ByMobile visible.
            switch (mode)
            {
                case 0: //Virtual Addr
                    index = 0;
                    VirtualID.IsVisible = true;
                    AccIFSC.IsVisible = false;
                    ByMobile.IsVisible = false;
                    ByAdharIIN.IsVisible = false;
                    ByAdhar.IsVisible = false;
                    break;
                case 1://AccIFSC
                    index = 1;
                    VirtualID.IsVisible = false;
                    AccIFSC.IsVisible = true;
                    ByMobile.IsVisible = false;
                    ByAdharIIN.IsVisible = false;
                    ByAdhar.IsVisible = false;
                    break;
                case 2: //ByMobile
                    index = 2;
                    VirtualID.IsVisible = false;
                    AccIFSC.IsVisible = false;
                    ByMobile.IsVisible = true;
                    ByAdharIIN.IsVisible = false;
                    ByAdhar.IsVisible = false;
                    break;
                case 3: //ByAdharIIN
                    index = 3;
                    VirtualID.IsVisible = false;
                    AccIFSC.IsVisible = false;
                    ByMobile.IsVisible = false;
                    ByAdharIIN.IsVisible = true;
                    ByAdhar.IsVisible = false;
                    break;
                case 4: //ByAdhar
                    index = 4;
                    VirtualID.IsVisible = false;
                    AccIFSC.IsVisible = false;
                    ByMobile.IsVisible = false;
                    ByAdharIIN.IsVisible = false;
                    ByAdhar.IsVisible = true;
                    break;
            }
        }
         protected override void OnAppearing()
        {
            try
            {
                // OnAppearing fires every time the page comes back into view, so clearing the flag
                // keeps later appearances from resetting the amount or reloading the lists.
                if (RanOnlyOnce)
                {
                    RanOnlyOnce = false;
                    upiidtext.Text = "UPI ID: " + CrossSecureStorage.Current.GetValue("VirtaulSetting");
                    AccDebitlist.FinItemSource = _dbViewModel._maskedAccNumbersource;
                    setData(allData.TransactionType);
                    amountEntry.FinEntryText = "";
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
    }
}
