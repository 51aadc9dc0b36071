namespace PrineRo.Views {
    using PrineRo.Components;
    using ImageCircle.Forms.Plugin.Abstractions;
    using Xamarin.Forms;

    public partial class SYRIVIK_HomeMenu {
        // Controls created by the code-built InitializeComponent.
        private StackLayout mainMenuStack, Manageaconut, BalEnq, tranHistory, sendMoney, colMoney, payApprov, scnNpay, Qrgenration, myQR, addAcc, mangBeni, mandate, mycomplaint, security, ChngUPIPIN;
        private CircleImage img;
        private Label FirstNameLabel, virtualIDlabel, lbl_date;
        private BadgeView aprovecount;
    }
}
