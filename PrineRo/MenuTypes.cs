/// <summary>
/// Values follow declaration order, so inserting a member renumbers the ones after it.
/// </summary>
public enum MenuTypes
{
    Home,
    Profile,
    ManageBeneficiary,
    ManageAccount,
    FavouriteBaneficiary,
    GenerateMPIN,
    ChangeMPIN,
    ChangePSPPIN,
    GenerateQRCode,
    MyComplaints,
    DeleteProfile,
    ReferFriend,
    ContactUs,
    Help,
    Mainmenu,
    MyQRCode

}
