/*
 * Shows one transaction history entry in a popup page by putting it in a one-item list and binding
 * that list to the page's list view.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.DataService;
using PrineRo;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Extensions;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComplaintDetails : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Holds only the entry given to the constructor; ItemsSource takes a collection.
        /// </summary>
        List<TransHistory> histlist = new List<TransHistory>();
        public ComplaintDetails(TransHistory histroyitem)
        {
            // Must run before comliantList is used, because the XAML load creates that control.
            InitializeComponent();
            histlist.Add(histroyitem);
            comliantList.ItemsSource = histlist;
        }

        public void SendComplaint(object sender, System.EventArgs e)
        {
         
        }

    }
}
