/*
 * Holds the help text the app shows for each screen as public static strings, and gives shared
 * code a lazily created cross-platform image cropping service. HelpText only stores data: each
 * field is built once by string concatenation when the type is first used, and a caller reads the
 * field for the screen it is showing. CrossXMethod resolves IXCrossCropImage through the
 * Xamarin.Forms DependencyService the first time Current is read and returns that stored result on
 * later reads. The two classes share no state. The only order that matters is that the platform
 * must register its implementation before Current is first read.
 */
using System;
using System.Runtime.CompilerServices;
namespace PrineRo.Helpers
{
    /// <summary>
    /// Declares only static members, so an instance carries no data of its own. Callers read the
    /// strings through the type name, for example HelpText.Login_Help, and each one is shown as a
    /// block of text with its own line breaks.
    /// </summary>
    public class HelpText
    {
        /// <summary>
        /// The constructor is empty and does not affect the strings. The runtime sets the static
        /// fields itself the first time any of them is read, whether or not an instance is ever
        /// created.
        /// </summary>
        public HelpText()
        {
        }
        /// <summary>
        /// Holds nine numbered registration steps, with two Environment.NewLine values between each
        /// pair so a blank line separates the items. These are fields rather than const because
        /// Environment.NewLine is read at run time: it is "\n" on Unix-like platforms and "\r\n" on
        /// Windows, so each separator becomes "\n\n" or "\r\n\r\n". From item six on, the separator
        /// sits at the start of the next piece instead of the end of the previous one, which gives
        /// the same text. The field is public and not readonly, so any code can replace it for the
        /// rest of the process.
        /// </summary>
        public static string Registration_help = "1. First Name: Enter your First Name here." + Environment.NewLine
            + Environment.NewLine + "2. Middle Name:  Enter your Second Name here." + Environment.NewLine
            + Environment.NewLine + "3. Last Name: Enter your Last Name here." + Environment.NewLine
            + Environment.NewLine + "4. Date of Birth: Enter your Birth DOB here." + Environment.NewLine
            + Environment.NewLine + "5. Gender: Enter your Gender here." + Environment.NewLine
            + Environment.NewLine + "6. Email Id: Enter your email address which is active.You may receive mails on the same."
            + Environment.NewLine + Environment.NewLine + "7. Virtual ID: Create a Virtual Payment Address (VPA). In case selected VPA is already registered by other user Application will prompt you error and suggest other VPA. You can select from the suggested VPAs or can create new."
            + Environment.NewLine + Environment.NewLine + "8. Aadhaar Number: Please enter your Aadhaar Number."
            + Environment.NewLine + Environment.NewLine + "9. Accept terms &amp; Conditions: Before completing registration process kindly go through the terms and conditions "
            + "in order to know the service in a better way. We may keep updating Terms &amp; Conditions.";

        /// <summary>
        /// Holds three numbered login items with blank lines between them. Only the first break
        /// uses Environment.NewLine. The second is a literal "\n\n", so it stays two line feeds on
        /// every platform, while the first becomes "\r\n\r\n" on Windows.
        /// </summary>
        public static string Login_Help =
            "1. Enter 6 Digit Login Password." + Environment.NewLine + Environment.NewLine
            + "2. You also have option of generating Login Password in case you forgot it. This can be done by selecting the option Forgot Password on the Login Page itself. By selecting you are required to answer the QnAs which were set by you at the time of registration.\n\n"
            + "3. In case you Forgot QnA, you can select the option forgot QnA. This can be done by entering Email OTP &amp; SMS OTP which will be received on your registered email &amp; mobile number respectively.";

        /// <summary>
        /// Holds items numbered 1 to 10 for the home-screen tiles, with a short nested list of
        /// payment modes under item 1. Every break, including those inside the nested list, is two
        /// Environment.NewLine values, so each entry is its own paragraph. The last item ends
        /// without a trailing break.
        /// </summary>
        public static string Main_menu_Help = "1. Send Money: You can send money to any bank customer through five payment modes:" + Environment.NewLine + Environment.NewLine
            + "1) Virtual Payment Address (VPA)" + Environment.NewLine + Environment.NewLine + "2) Account Nnumber & IFSC"
            + Environment.NewLine + Environment.NewLine
            + "2. Collect Money: If you want to collect money from any person, you can send collect request by entering his/her Virtual Address."
            + Environment.NewLine + Environment.NewLine + "3. Scan & Pay: You can scan QR Code at any shopping centre and pay your bill."
            + Environment.NewLine + Environment.NewLine + "4. Pay Bill: You can pay your electricity, phone bills on your finger tips."
            + Environment.NewLine + Environment.NewLine
            + "5. Approve Payment: It allows you to approve your collect request sent to you by others. You can either accept or reject the request. Please ensure you accept or reject the request before its expiry. It’s min &amp; max validity period is 1day & 45days respectively which is set by the payee."
            + Environment.NewLine + Environment.NewLine + "6. Balance Enquiry: It allows you to check available balance in your account."
            + Environment.NewLine + Environment.NewLine
            + "7. Add Bank Account:  Add your any Bank Accoounts and start doing transactions. Without adding a Bank Account you cannot transact with Delta UPI."
            + Environment.NewLine + Environment.NewLine
            + "8. Mobile Banking Registration: If you are not a customer of new Mobile Banking then you can opt for this option. You would require to enter last six digits of your debit card and expiry date along with the OTP which will be sent to your registered mobile number."
            + Environment.NewLine + Environment.NewLine
            + "9. Transaction History: It allows you to check all transactions made by you through the application. You can also log a complaint against any transaction in case of any issue. The status of the logged complaint can be check with the option My Complaints in the Side/Sandwich Menu."
            + Environment.NewLine + Environment.NewLine
            + "10. Notification Bell: Here you will receive notificationn & alerts  of offers, collect requests, password expiry alerts etc.";

        /// <summary>
        /// Holds the send-money guide. It lists the steps shared by all payment modes, then one
        /// numbered block per mode with lettered fields, then amount, words and remarks. Up to "11.
        /// Response Message:" the entries are separated by blank lines. After that heading the
        /// breaks are single: one Environment.NewLine before the success and failure lines, then
        /// literal "\n" between the failure messages and their explanations, so that part reads as
        /// one tightly spaced block.
        /// </summary>
        public static string Sendmoney_Help =
            "1. Choose Payment Mode: select a payment mode from the 5 modes given in the drop down." + Environment.NewLine + Environment.NewLine
            + "2. Account to Debit: Select an account from which you want to send money." + Environment.NewLine + Environment.NewLine
            + "3. If selected payment mode by Virtual ID" + Environment.NewLine + Environment.NewLine
            + "a) Beneficiary Virtual Address: Enter the full Virtual Payment Address (VPA) of the beneficiary." + Environment.NewLine + Environment.NewLine
            + "b) Name: It will get populated automatically once you enter Beneficiary’s VPA and click on Amount feild." + Environment.NewLine + Environment.NewLine
            + "Please note: If VPA is incorrect Name will not populate and “beneficiary not present” error will be shown."
            + Environment.NewLine + Environment.NewLine
            + "4. If selected payment mode by Account No. &amp; IFSC" + Environment.NewLine + Environment.NewLine
            + "a) Beneficiary Account Number: Enter correct account number." + Environment.NewLine + Environment.NewLine
            + "b) Re-Enter Beneficiary Account Number : Re-Enter correct account number." + Environment.NewLine + Environment.NewLine
            + "c) IFSC: Enter 11 digits alphanumeric IFSC." + Environment.NewLine + Environment.NewLine
            + "5. If selected payment mode by Mobile No. &amp; MMID" + Environment.NewLine + Environment.NewLine
            + "a) Beneficiary Account Number: Enter correct mobile number starting with 91." + Environment.NewLine + Environment.NewLine
            + "b) Re-Enter Beneficiary Account Number : Re-Enter correct mobile number starting with 91." + Environment.NewLine + Environment.NewLine
            + "c) MMID: Enter 7 digits numeric MMID of the beneficiary account." + Environment.NewLine + Environment.NewLine
            + "6. If selected payment mode by Aadhaar No." + Environment.NewLine + Environment.NewLine
            + "a) Beneficiary Aadhar Number: Enter correct aadhar number." + Environment.NewLine + Environment.NewLine
            + "b) Re-Enter Beneficiary Aadhar Number : Enter correct account number." + Environment.NewLine + Environment.NewLine
            + "7. If selected payment mode by Aadhar No. &amp; IIN" + Environment.NewLine + Environment.NewLine
            + "a) Beneficiary Aadhar Number: Enter correct aadhar number." + Environment.NewLine + Environment.NewLine
            + "b) Re-Enter Beneficiary Aadhar Number: Enter correct account number." + Environment.NewLine + Environment.NewLine
            + "c) IIN No.: Enter 6 digits numeric IIN No. of the beneficiary bank." + Environment.NewLine + Environment.NewLine
            + "8. Amount: Enter correct amount which you want to send to the beneficiary. Amount will be accepted upto two decimal points."
            + Environment.NewLine + Environment.NewLine + "9. Amount in Words: It will get populated automatically once you enter amount in figures and clicked remarks."
            + Environment.NewLine + Environment.NewLine + "10. Remarks: You can enter remarks for you reference, special characters won’t be allowed in the remark feild."
            + Environment.NewLine + Environment.NewLine + "11. Response Message:" + Environment.NewLine +
            "If Successful: “Amount sent successfully with ref no. 123XXX.”" + Environment.NewLine +
            "Failure: " + Environment.NewLine + "“Debit has been failed with ref no. 123XXX. Kindly contact to your nearest branch”\n" +
            "This message popsup when Debit Account is  freezed/Dormant/closed/Inactive/others.\n" +
            "Credit has been failed with ref no. 123XXX. Kindly contact to your nearest branch.\n" + 
            "This message pops up when Credit Account is  freezed/Dormant/closed/Inactive/others. In this case amount gets debited from the customer account but credit gets failed. Auto reversal will takes place and customer account get the credit back.";

        /// <summary>
        /// Holds the collect-request guide: six numbered items plus an unnumbered note placed after
        /// the payer-name item. Every break is two Environment.NewLine values, and the text ends
        /// with no trailing break.
        /// </summary>
        public static string Reqmoney_Help =
            "1. Account to Credit: Select an account in which you want to collect/receive money." + Environment.NewLine + Environment.NewLine
            + "2. Virtual Address: Enter a VPA from which you want to collect money (Collect request can be made only through Virtual Payment Address)."
            + Environment.NewLine + Environment.NewLine
            + "3. Payer Name: It will get populated automatically once you enter a valid payer’s VPA and click on Amount feild."
            + Environment.NewLine + Environment.NewLine
            + "Please note: If payer’s VPA is incorrect Name will not populate and “virtual address not present” error will be shown."
            + Environment.NewLine + Environment.NewLine + "4. Amount: Enter correct amount which you want to send to the beneficiary. Amount will be accepted upto two decimal points."
            + Environment.NewLine + Environment.NewLine + "5. Amount in Words: It will get populated automatically once you enter amount in figures and clicked remarks."
            + Environment.NewLine + Environment.NewLine + "6. Remarks: You can enter remarks for you reference, special characters won’t be allowed in the remark feild.";

        /// <summary>
        /// Holds two numbered items for choosing the account and the virtual ID, with one blank
        /// line between them.
        /// </summary>
        public static string Select_Bank_ac_Help =
            "1. Select Bank Account: It allows you to select Bank Account which you wish to add." + Environment.NewLine + Environment.NewLine
            + "2. Select Virtual ID: Here you can either create new VPA or use the default VPA for the selected account.";

        /// <summary>
        /// Holds a single numbered sentence with no line breaks.
        /// </summary>
        public static string Add_Bank_ac_Help =
            "1. Select Your Bank Name of the account which you wish to add.";

        /// <summary>
        /// Holds two numbered items for the complaints screen, with a blank line between them.
        /// </summary>
        public static string My_Complaints_Help =
            "1. It allows you to check the status of the logged complaint of the transaction made by you through the application." +
            Environment.NewLine + Environment.NewLine + "2. You can log a complaint with option Transaction History available on the Home Page in the tiles.";

        /// <summary>
        /// Holds three unnumbered "label: text" lines for the change-password form, one per input,
        /// with blank lines between them.
        /// </summary>
        public static string Change_app_Pwd_Help =
            "Current password: Enter current application password" + Environment.NewLine + Environment.NewLine
            + "New password: Enter new application password which should not be same as previous three passwords "
            + Environment.NewLine + Environment.NewLine + "Confirm password: Re-enter new password";

        /// <summary>
        /// Holds one plain sentence with no breaks for the settings screen.
        /// </summary>
        public static string Settings_Help =
            "You can directly perform operations listed in the settings.";

        /// <summary>
        /// Holds one plain sentence with no breaks for the security-question update screen.
        /// </summary>
        public static string Update_Qan_Help =
            "You can Update Security Questions and Answers";

        /// <summary>
        /// Holds the change-UPI-PIN guide, in this order: two numbered steps, lettered sub-items
        /// for the old and new PIN, an "Info!" heading with two lettered audience notes, a closing
        /// note and a worked example. Every part is separated by two Environment.NewLine values.
        /// </summary>
        public static string Change_mpin_Help =
            "1.Select your Bank Account for which you want to change the UPI PIN." + Environment.NewLine + Environment.NewLine
            + "2. After selecting Bank Account you will be redirected to next page, where you have to enter the following:" + Environment.NewLine + Environment.NewLine
            + "a) Old UPI PIN" + Environment.NewLine + Environment.NewLine
            + "b) New UPI PIN" + Environment.NewLine + Environment.NewLine
            + "Info!" + Environment.NewLine + Environment.NewLine
            + "a. For Omega Customers:" + Environment.NewLine + Environment.NewLine
            + "UPI PIN will be same for both new Mobile Banking and UPI. If changed on one of the platforms, same will be changed for other platform."
            + Environment.NewLine + Environment.NewLine + "b. For Non-Customers:" + Environment.NewLine + Environment.NewLine
            + "It may be different for Non-Customers." + Environment.NewLine + Environment.NewLine
            + "Please Note: When UPI PIN is changed by selecting one account, then it will be changed for all the accounts of that particular Bank."
            + Environment.NewLine + Environment.NewLine + "For Instance: Let’s assume you have added three Accounts with Alpha Cooperative and two Accounts with Yes Bank. Now, if you have opted to change UPI PIN of a Bank account with Alpha Cooperative then the same will be changed for other two accounts with Alpha Cooperative. However, for changing UPI PIN of Yes Bank you have to select one of the two accounts of Yes Bank separately.";

        /// <summary>
        /// Holds the set/generate-UPI-PIN guide. It uses the same layout as Change_mpin_Help, but
        /// has four numbered steps before the "Info!" block and letters its two audience notes c
        /// and d. Every break is two Environment.NewLine values.
        /// </summary>
        public static string Set_gen_mpin_Help =
            "1. Last six digits of Debit Card No.: Here you have to enter only last six digits of your debit card which is attached with your account."
            + Environment.NewLine + Environment.NewLine + "2. Expiry Date: Enter expiry date of the debit card entered." + Environment.NewLine + Environment.NewLine
            + "3. Select Your Account: Please enter the account no. With which the above debit card is attached." + Environment.NewLine + Environment.NewLine
            + "4. Then after selecting send you will be redirected to next page on which you have to enter OTP which would be received on you registered mobile number and set pin UPI PIN of your choice." + Environment.NewLine + Environment.NewLine
            + "Info!" + Environment.NewLine + Environment.NewLine
            + "c. For Omega Customers:" + Environment.NewLine + Environment.NewLine
            + "UPI PIN will be same for both new Mobile Banking and UPI. If changed on one of the platforms, same will be changed for other platform."
            + Environment.NewLine + Environment.NewLine + "d. For Non-Customers:" + Environment.NewLine + Environment.NewLine
            + "It may be different for Non-Customers." + Environment.NewLine + Environment.NewLine
            + "Please Note: When UPI PIN is generated by selecting one account, then it will be changed for all the accounts of that particular Bank."
            + Environment.NewLine + Environment.NewLine + "For Instance: Let’s assume you have added three Accounts with Alpha Cooperative and two Accounts with Yes Bank. Now, if you have opted to generate UPI PIN of a Bank account with Alpha Cooperative then the same will be generated for other two accounts with Gamma Cooperative. However, for generating UPI PIN of Yes Bank you have to select one of the two accounts of Yes Bank separately.";

        /// <summary>
        /// Holds a single numbered sentence for the multi-recipient send screen, with no breaks.
        /// </summary>
        public static string Sdmc_Help =
            "1. It allows you to send money to multiple user in single debit.";

        /// <summary>
        /// Holds one unnumbered instruction line for the account step of the multi-recipient send
        /// screen.
        /// </summary>
        public static string Sdmc_acc_Help =
            "Select account and add remark for transaction here.";

        /// <summary>
        /// Holds five unnumbered entries for balance enquiry: a mode followed by its selection
        /// entry, twice, then the account selection. The second entry starts with a space, so after
        /// its blank line that paragraph begins one character in.
        /// </summary>
        public static string Balenq_Help =
            "By Virtual ID: You can select the virtual id as a balance enquiry mode to check the account balance."
            + Environment.NewLine + Environment.NewLine +
            " Select Virtual ID: If virtual ID is selected as the balance enquiry mode then all the virtual ID’s created will be populated and you have to select one of the virtual ID. " + Environment.NewLine + Environment.NewLine
            + "By Bank Name: You can select the Bank name as balance enquiry mode to check the account balance." + Environment.NewLine + Environment.NewLine
            + "Select Bank Name: If bank name is select as the balance enquiry mode then bank names will be listed and you have to select from the list."
            + Environment.NewLine + Environment.NewLine +
            "Select Bank Account: List of bank accounts will be populated, please select one of the bank account.";

        /// <summary>
        /// Holds four numbered items for transaction history, each separated by a blank line. The
        /// last one points the reader to the complaints screen.
        /// </summary>
        public static string Trans_hist_Help =
            "1. It allows you check the transactions made by you through the Application." + Environment.NewLine + Environment.NewLine
            + "2. You can search the transactions with amount and by date." + Environment.NewLine + Environment.NewLine
            + "3. It also allows you to log complaints for the transactions which is not executed properly and has any kind of Issue." + Environment.NewLine + Environment.NewLine
            + "4. You can check the status of the logged complaint with option My Complaints available on the Side/Sandwich Menu.";

        /// <summary>
        /// Holds one "Field: text" paragraph per profile field, in on-screen order, with blank
        /// lines between them. Each entry states whether that field can be edited.
        /// </summary>
        public static string Update_profile_Help =
            "First Name: You can edit your First Name which will be updated after clicking the update profile."
            + Environment.NewLine + Environment.NewLine
            + "Middle Name: You can edit your Middle Name which will be updated after clicking the update profile." + Environment.NewLine + Environment.NewLine
            + "Last Name: You can edit your Last Name which will be updated after clicking the update profile." + Environment.NewLine + Environment.NewLine
            + "Mobile Number: Mobile number is not editable." + Environment.NewLine + Environment.NewLine
            + "Email ID: You can edit your Email ID which will be updated after clicking the update profile." + Environment.NewLine + Environment.NewLine
            + "Virtual ID: Virtual ID is not editable." + Environment.NewLine + Environment.NewLine
            + "Date of Birth: You can edit your Date of Birth which will be updated after clicking the update profile." + Environment.NewLine + Environment.NewLine
            + "Gender: You can edit your Gender which will be updated after clicking the update profile.";

        /// <summary>
        /// Holds three numbered items for account management, with blank lines between them.
        /// </summary>
        public static string Manage_acc_Help =
            "1. You can change your default account." + Environment.NewLine + Environment.NewLine
            + "2. You can change the status of Account from Active to Inactive and vice-versa." + Environment.NewLine + Environment.NewLine
            + "3. It allows you to send/copy the details of beneficiary.";

        /// <summary>
        /// Holds two numbered items for repeating favourite transactions, with a blank line between
        /// them.
        /// </summary>
        public static string Fav_bene_Help =
            "1. It allows you to repeat your previous/favourite transactions with lesser time." + Environment.NewLine + Environment.NewLine
            + "2. You can change the amount and repeat your past transactions.";

        /// <summary>
        /// Holds one unnumbered two-sentence entry with no breaks for the beneficiary management
        /// screen.
        /// </summary>
        public static string Manage_benef_Help =
            "It allows you to Add/Delete Beneficiary. You can also send/copy the details of beneficiary.";

        /// <summary>
        /// Holds a single numbered sentence with no breaks for the registered and non-registered
        /// account list.
        /// </summary>
        public static string Reg_or_nreg_Help =
            "1. List of registered new Mobile Banking Accounts or List of non-registered new Mobile Banking Accounts.";

        /// <summary>
        /// Holds a single numbered sentence with no breaks for the feedback screen.
        /// </summary>
        public static string Feedback_Help =
            "1. It allows you to give feedback for the Application.";

        /// <summary>
        /// Holds three numbered items for approving collect requests, with blank lines between
        /// them. The third states that a request stays pending only until it expires.
        /// </summary>
        public static string Approve_collect_req_Help =
            "1. This allows you to approve collect request received by you on the Application." + Environment.NewLine + Environment.NewLine
            + "2. You can either accept or reject the request." + Environment.NewLine + Environment.NewLine
            + "3. The received request will be remain pending until you accept or reject. Also, please note you have to accept/reject the request with in its expiry. However, once the request is expired it won’t be available in the pending list.";

        /// <summary>
        /// Holds the mobile-banking registration guide: six numbered steps, then the same "Info!"
        /// block layout used in Change_mpin_Help. The break before the closing example is a literal
        /// "\n\n" rather than Environment.NewLine, so that one gap is two line feeds on every
        /// platform.
        /// </summary>
        public static string Req_mob_Help =
            "1. Choose your Bank Name: Select a Bank for which you want to do new Mobile Banking Registration." + Environment.NewLine + Environment.NewLine
            + "2. Choose your account: Choose one account from the drop down." + Environment.NewLine + Environment.NewLine
            + "3. Last six digits of Debit Card No.: Here you have to enter only last six digits of your debit card which is attached with your account."
            + Environment.NewLine + Environment.NewLine
            + "4. Expiry Date: Enter expiry date of the debit card entered." + Environment.NewLine + Environment.NewLine
            + "5. Select Your Account: Please enter the account no. With which the above debit card is attached." + Environment.NewLine + Environment.NewLine
            + "6. Then after selecting send you will be redirected to next page on which you have to enter OTP which would be received on you registered mobile number and set pin UPI PIN of your choice."
            + Environment.NewLine + Environment.NewLine
            + "Info!" + Environment.NewLine + Environment.NewLine
            + "a. For Omega Customers:" + Environment.NewLine + Environment.NewLine
            + "UPI PIN will be same for both new Mobile Banking and UPI. If changed on one of the platforms, same will be changed for other platform."
            + Environment.NewLine + Environment.NewLine + "b. For Non-Customers:" + Environment.NewLine + Environment.NewLine
            + "It may be different for Non-Customers." + Environment.NewLine + Environment.NewLine
            + "Please Note: When UPI PIN is generated by selecting one account, then it will be changed for all the accounts of that particular Bank."
            + "\n\n" +
            "For Instance: Let’s assume you have added three Accounts with Alpha Cooperative and two Accounts with Beta Cooperative. Now, if you have opted to generate UPI PIN of a Bank account with Gamma Cooperative then the same will be generated for other two accounts with Alpha Cooperative. However, for generating UPI PIN of Yes Bank you have to select one of the two accounts of Yes Bank separately.";

    }
    /// <summary>
    /// Gives shared code one IXCrossCropImage instance, found through the Xamarin.Forms
    /// DependencyService, so callers do not each do the lookup. Callers use CrossXMethod.Current
    /// and never call CreateMedia directly.
    /// </summary>
    public class CrossXMethod
    {
        /// <summary>
        /// CreateMedia does not run until Current is first read. PublicationOnly lets several
        /// threads that race on that first read each run CreateMedia. The first result to finish is
        /// stored and handed to all of them, and the other results are discarded. If CreateMedia
        /// throws, the exception is not cached, so the next read of Current runs the lookup again.
        /// </summary>
        private static readonly Lazy<IXCrossCropImage> Implementation = new Lazy<IXCrossCropImage>(CreateMedia, System.Threading.LazyThreadSafetyMode.PublicationOnly);

        /// <summary>
        /// After the first lookup completes, every read returns the same stored result. If
        /// DependencyService.Get finds no registration, it returns null. Lazy stores that null like
        /// any other value, so later reads keep returning null even if an implementation is
        /// registered afterwards. Read this only after the platform project has registered its
        /// implementation.
        /// </summary>
        public static IXCrossCropImage Current
        {
            get { return Implementation.Value; }
        }

        /// <summary>
        /// This is the value factory passed to Implementation, and it runs at most once per racing
        /// thread, only until a result has been published. GlobalInstance asks DependencyService
        /// for its single shared instance of the registered type rather than a new object per call.
        /// That matches Lazy holding one instance for the whole process.
        /// </summary>
        private static IXCrossCropImage CreateMedia()
        {
            return Xamarin.Forms.DependencyService.Get<IXCrossCropImage>(
                                    Xamarin.Forms.DependencyFetchTarget.GlobalInstance);

        }

        /// <summary>
        /// Builds a NotImplementedException but does not throw it; the caller writes throw
        /// NotImplementedInReferenceAssembly(). The message tells the developer to reference the
        /// package from the main application project, so that the platform-specific implementation
        /// is linked instead of this portable one. It is internal, so only code in this assembly
        /// can call it.
        /// </summary>
        internal static Exception NotImplementedInReferenceAssembly()
        {
            return new NotImplementedException("This functionality is not implemented in the portable version of this assembly.  " +
                                               "You should reference the NuGet package from your main application project in order " +
                                               "to reference the platform-specific implementation.");
        }

    }
}
