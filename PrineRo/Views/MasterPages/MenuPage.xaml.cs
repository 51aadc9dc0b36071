/*
 * Builds a side-menu page entirely in code: a header image, a profile block with a picture and two
 * text labels, a list of menu rows, and a logout bar stacked top to bottom. Menu rows come from an
 * ObservableCollection of DrawerList items, and MenuListTemplate draws each one by binding to its
 * Name and Image_Icon properties. The list is exposed through Drawer_List, and this page adds no
 * selection handling of its own. Tapping the logout bar asks for confirmation and, on Yes,
 * replaces the application's main page with a new navigation stack rooted at AlreadyRegistered.
 */
using System;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using PrineRo.Helpers;
using PrineRo.Views.Registration;
using Acr.UserDialogs;
using PrineRo.ObvaTro;

namespace PrineRo.Views.MasterPages
{
	public partial class MenuPage : ContentPage
	{
        /// <summary>
        /// Holds the same ListView that is placed in the page layout, so code holding the page can
        /// reach the menu rows and their selection. The constructor assigns it once and never
        /// reassigns it.
        /// </summary>
        public ListView Drawer_List { get; set; }

        public MenuPage()
        {
            // Content is assigned at the end of this constructor, so any content loaded here from
            // XAML is replaced by the code-built layout.
            InitializeComponent();

            Icon="menu.png";
            Title = "menu";
            BackgroundColor = Color.White;


            // Entry order is the order the rows appear in the drawer. Each entry pairs a MenuTypes
            // value with the text and icon string that the row template binds to, and two entries
            // share the same icon string.
            var lst_drawer=new ObservableCollection<DrawerList>()
            {
                new DrawerList
                    {
                        MenuType = MenuTypes.Home,
                        Name= "Home",
                        Image_Icon="\uF015"             
                    },

                 new DrawerList
                    {
                        MenuType = MenuTypes.Profile,
                        Name= "Profile",
                        Image_Icon="\uF007"            
                    },

                new DrawerList
                    {
                        MenuType = MenuTypes.ChangePSPPIN,
                        Name= "Change Login PIN",
                        Image_Icon="\uF21B"        
                    },

                new DrawerList 
                    {
                        MenuType = MenuTypes.GenerateMPIN,
                        Name= "Generate MPIN",
                        Image_Icon="\uF1DA"
                    },


                new DrawerList
                    { 
                        MenuType = MenuTypes.ChangeMPIN,
                        Name= "Change MPIN",
                        Image_Icon="\uF21B"

                    },

                new DrawerList
                    {
                        MenuType = MenuTypes.GenerateQRCode,
                        Name= "Generate QR Code",
                        Image_Icon="\uF1C9"    
                    },

            };


            // RowHeight fixes each row at 50 units, so six entries take about 300 units.
            // SelectedItem starts as null, so no row is highlighted when the page opens.
            ListView lstView = new ListView
            { 
                VerticalOptions=LayoutOptions.Start,
                ItemTemplate = new DataTemplate(typeof(MenuListTemplate)),
                RowHeight = 50,
                ItemsSource=lst_drawer,
                SeparatorColor = Color.Transparent,
                SelectedItem=null,
            };

            Drawer_List = lstView;

            Drawer_List.SeparatorColor = Color.Black;
            Drawer_List.BackgroundColor = Color.Transparent;
            Drawer_List.ItemsSource = lst_drawer;

            Image iv = new Image
            {
                Source= "drawerListImg.png",
                Aspect = Aspect.Fill,

            };
            // The header image fills its stack with Aspect.Fill, so it stretches to the stack's
            // size rather than keeping its proportions.
            StackLayout topImgStack = new StackLayout()
            {
                Padding = new Thickness(0, 0, 0, 0),
                Children=
                {
                    iv
                }
            };

            Image dp = new Image {
                HeightRequest=70,
                Source= "Profilepic.png"
            };
            StackLayout profileImgStack = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Orientation=StackOrientation.Horizontal,
                Spacing=5,
                Children=
                {
                    dp
                }
            };

            Label lbl_email = new Label
            {
                Text = "user@examplepay",
                TextColor = Color.White
            };

            Label lbl_mobileNo = new Label
            {
                Text = "+91-5550100000",
                TextColor = Color.White
            };

            StackLayout profileInfoStack = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Orientation=StackOrientation.Vertical,
                Spacing=5,
                Children=
                {
                    lbl_email,
                    lbl_mobileNo
                }

            };

            // The negative top padding (-60) and margin (-100) pull the profile block upward so it
            // overlaps the header image that precedes it in finalStack.
            StackLayout profileStack = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, -60, 10, 20),
                Margin=new Thickness(0,-100,0,0),
                Children=
                {
                    profileImgStack,
                    profileInfoStack
                }
            };

            Label lbl_logout =new Label
            {
                Text="Logout",
                TextColor = Color.White,
                VerticalTextAlignment=TextAlignment.Center,
                HorizontalTextAlignment=TextAlignment.Center
            };

            // VerticalOptions End asks the layout to place the bar at the end of its slot. With a
            // HeightRequest of 30 and 15 units of top padding, about 15 units are left for the
            // label.
            StackLayout lblLogout = new StackLayout()
            {
                HeightRequest=30,
                Padding = new Thickness(0, 15, 0, 0),
                VerticalOptions=LayoutOptions.End,
                BackgroundColor = Color.FromHex("#C12927"),
                Children=
                {
                    lbl_logout,
                }
            };

            var tap = new TapGestureRecognizer();
            // DisplayAlert returns true only when Yes is chosen, so No or dismissing the alert
            // leaves the current page in place. The loading indicator is shown and hidden with no
            // await between them.
            tap.Tapped += async (s, e) =>
            {
                tap.NumberOfTapsRequired = 1;
                var result = await DisplayAlert(FinUPIData.BankName, "Do you want to logout?",
                                                        "Yes", "No");
                if (result)
                {
                    UserDialogs.Instance.ShowLoading("Logout in progress");
                    // Assigning MainPage drops the current page hierarchy, including this menu,
                    // and starts a fresh navigation stack.
                    App.current.MainPage = new NavigationPage(new AlreadyRegistered());
                    UserDialogs.Instance.HideLoading();
                }
                return;
            };

            lblLogout.GestureRecognizers.Add(tap);

            // Children are laid out top to bottom in the order listed: header, profile block, menu
            // list, then the logout bar.
            StackLayout finalStack = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(0, 20, 0, 0),
                Children=
                {
                    topImgStack,
                    profileStack,
                    Drawer_List,
                    lblLogout
                }
            };

            this.Content = finalStack;

        }
    }

    /// <summary>
    /// Row view for the drawer list, showing an icon and a label side by side. Each row reads Name
    /// and Image_Icon from its binding context, which is the DrawerList item for that row.
    /// </summary>
    public class MenuListTemplate: ViewCell
    {
		public MenuListTemplate()
		{
			var lbl_Name = new Label
			{
				TextColor = Color.Gray,

				FontSize = 16
			};
			lbl_Name.SetBinding(Label.TextProperty,"Name");

			// IconImage from Plugin.Iconize draws the bound icon string as a glyph at size 20 in
			// black, while the label text is gray.
			var img_icons = new Plugin.Iconize.IconImage
			{
				IconSize = 20,
				IconColor = Color.FromHex("#000000")

			};
			img_icons.SetBinding(Plugin.Iconize.IconImage.IconProperty,"Image_Icon");

			var stack = new StackLayout
			{
				HorizontalOptions=LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
				Padding = new Thickness(5, 0, 0, 0),
                Orientation=StackOrientation.Horizontal,
				Spacing=10,
				Children=
				{
					img_icons,lbl_Name
				}
			};

            // The outer row puts a fixed 10-unit spacer before the icon-and-label stack. With 15
            // units of left padding here and 5 inside the inner stack, the icon starts 30 units
            // from the row's left edge.
            var frameStack = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions=LayoutOptions.Center, 
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 5, 15, 5),
                Spacing=0,
                Children=
                {
                    new StackLayout
                    {
                        WidthRequest=10,
                    },
                    stack
                }
            };

			// Setting View is what makes the ListView display this layout for each item.
			View = frameStack;

        }
    }
}
