// Stand-in for the bank's UPI server: device binding, keys/token, registration, login, login PIN, security question, profile, FAQ.
using Newtonsoft.Json.Linq;

namespace UpiServer;

public static partial class Handlers
{
    public static JObject InitializeDevice(JObject b)
    {
        var r = F(b);
        if (OldVersion(r.AppVersion)) return Fail("This version of the app is no longer supported. Please Update the app from Play Store");
        var d = new Device { Guid = Guid.NewGuid().ToString(), DeviceId = r.DeviceId, Imei = r.Imei, AppVersion = r.AppVersion, CreatedAt = DateTime.Now };
        S.Devices.Add(d);
        return Ok(d.Guid).With("VmnNumber", S.LongCode);
    }

    static bool OldVersion(string v)
    {
        var s = v?.Replace("A_", "").Trim();
        return Version.TryParse(s, out var have) && Version.TryParse(S.MinAppVersion, out var min) && have < min;
    }

    // the number that sent the binding SMS (POST /sms/send) with this GUID
    public static JObject GetMobileNumber(JObject b)
    {
        var r = F(b);
        var d = S.Devices.FirstOrDefault(x => x.Guid == r.DeviceBindingGuid?.Trim());
        if (d == null) return Fail("Invalid device binding request. Please try again");
        if (d.Mobile == null) return Fail("SMS from your mobile number has not been received. Please try again");
        if (S.CustomerOf(d.Mobile) is { } c) c.ResetAllowedUntil = DateTime.Now.AddMinutes(15);   // a fresh SIM check allows a login PIN reset
        return Ok(d.Mobile);
    }

    public static JObject ValidateDeviceRegistration(JObject b)
    {
        var r = F(b);
        var d = S.Devices.LastOrDefault(x => x.Mobile != null && x.DeviceId == r.DeviceId);
        return d == null ? Fail("Device is not registered") : Ok(d.Mobile);
    }

    public static JObject GetUpiListKeys(JObject b)
    {
        var r = F(b);
        if (string.Equals(r.RequestType, "ListKeys", StringComparison.OrdinalIgnoreCase) || r.RequestType == "0")
            return Ok(Crypto.ListKeysXml(S, S.NewTxnId()));
        var mobile = State.Mobile(r.MobileNumber);
        var devices = S.Devices.Where(d => d.Mobile == mobile && mobile != null).ToList();
        if (devices.Count == 0) return Fail("Device is not verified for this mobile number");
        if (string.IsNullOrEmpty(r.Challenge)) return Fail("Challenge is missing");
        var token = Crypto.Token(r.Challenge, r.DeviceId, r.MobileNumber?.Trim());
        var dev = devices.LastOrDefault(d => d.DeviceId == r.DeviceId) ?? devices.Last();
        (dev.Challenge, dev.Token) = (r.Challenge, token);
        return Ok(token);
    }

    public static JObject ValidateUserRegistration(JObject b) =>
        S.CustomerOf(State.Mobile(F(b).MobileNumber)) != null ? Ok("User is registered") : Fail("User is not registered");

    public static JObject RegisterUser(JObject b)
    {
        var r = F(b);
        var mobile = State.Mobile(r.MobileNumber);
        if (mobile == null) return Fail("Mobile number is missing");
        if (S.CustomerOf(mobile) != null) return Fail("You are already registered with us. Please login", code: "001");
        if (!S.Devices.Any(d => d.Mobile == mobile)) return Fail("Your mobile number is not verified on this device. Please verify your device again");
        var vpa = Nz(r.VirtualId, mobile[2..] + Handle);
        if (!VpaRx.IsMatch(vpa)) return Fail("Invalid Virtual ID");
        if (S.Vpas.Any(v => v.Address.Equals(vpa, StringComparison.OrdinalIgnoreCase) && v.Mobile != mobile))
            return Fail("This Virtual ID is already registered with another mobile number", code: "002");
        if (string.IsNullOrWhiteSpace(r.PspPin)) return Fail("Login PIN is missing");
        if (!int.TryParse(r.SecurityQuestionId, out var qid) || S.SecurityQuestions.All(q => q.Id != qid)) return Fail("Please select a security question");
        if (string.IsNullOrWhiteSpace(r.SecurityAnswer)) return Fail("Please enter your answer");
        S.Customers.Add(new Customer
        {
            Mobile = mobile, FirstName = Nz(r.FirstName), MiddleName = Nz(r.MiddleName), LastName = Nz(r.LastName), DateOfBirth = Nz(r.DateOfBirth),
            Gender = Nz(r.Gender), Email = Nz(r.Email), AadhaarNumber = Nz(r.AadhaarNumber), GcmToken = r.GcmToken, LoginPin = r.PspPin,
            SecurityQuestionId = qid, SecurityAnswer = r.SecurityAnswer.Trim(), Vpa = vpa, AppOs = r.AppOs, AppVersion = r.AppVersion,
            DeviceId = r.DeviceId, Imei = r.Imei, RegisteredAt = DateTime.Now
        });
        if (S.VpaOf(vpa) == null) S.Vpas.Add(new Vpa { Address = vpa, Mobile = mobile });
        return Ok("Registration successful.");
    }

    public static JObject ValidateLogin(JObject b)
    {
        var r = F(b);
        if (OldVersion(r.AppVersion)) return Fail("This version of the app is no longer supported. Please Update the app from Play Store");
        var c = S.CustomerOf(State.Mobile(r.MobileNumber));
        if (c == null) return Fail("You are not registered with us. Please register first");
        var vpa = Nz(r.VirtualId);
        if (vpa != "" && !vpa.Contains('@')) vpa += Handle;
        if (vpa != "" && !S.OwnsVpa(c.Mobile, vpa)) return Fail("Invalid Virtual ID");
        if (c.LoginTries >= 5) return Fail("Your Login PIN is blocked. Please reset it with Forgot Login PIN");
        if (r.PspPin != c.LoginPin)
            return ++c.LoginTries >= 5 ? Fail("Your Login PIN is blocked. Please reset it with Forgot Login PIN") : Fail("Invalid Login PIN. Please try again");
        c.LoginTries = 0;
        return Ok("Login successful");
    }

    public static JObject UpdateGcmToken(JObject b)
    {
        var r = F(b);
        var c = S.CustomerOf(State.Mobile(r.MobileNumber));
        if (c == null) return Fail("You are not registered with us");
        c.GcmToken = r.GcmToken;
        return Ok("Token updated");
    }

    public static JObject InitializeApplication(JObject b) => Ok("Success").With("AddUrlList", S.Banners);

    public static JObject GetFAQDetails(JObject b) => S.Faqs.Count == 0 ? FailList("No Faqs to Display") : Ok(null, S.Faqs);

    public static JObject GetSecurityQuestions(JObject b) => Ok(null, S.SecurityQuestions);

    public static JObject GetSecurityQuestionsForUser(JObject b)
    {
        var c = S.CustomerOf(State.Mobile(F(b).MobileNumber));
        var q = c == null ? null : S.SecurityQuestions.FirstOrDefault(x => x.Id == c.SecurityQuestionId);
        return q == null ? FailList("Security question is not set for this mobile number") : Ok(null, new[] { q });
    }

    public static JObject ValidateSecurityAnswer(JObject b)
    {
        var r = F(b);
        var c = S.CustomerOf(State.Mobile(r.MobileNumber));
        if (c == null) return Fail("You are not registered with us");
        if (!string.Equals(Nz(r.SecurityAnswer), c.SecurityAnswer, StringComparison.OrdinalIgnoreCase)) return Fail("Incorrect answer. Please try again");
        c.ResetAllowedUntil = DateTime.Now.AddMinutes(15);
        return Ok("Answer verified");
    }

    public static JObject UpdateSecurityQuestion(JObject b)
    {
        var r = F(b);
        var c = S.CustomerOf(State.Mobile(r.MobileNumber));
        if (c == null) return Fail("You are not registered with us");
        if (!int.TryParse(r.SecurityQuestionId, out var qid) || S.SecurityQuestions.All(q => q.Id != qid)) return Fail("Please select a valid security question");
        if (string.IsNullOrWhiteSpace(r.SecurityAnswer)) return Fail("Please enter answer");
        (c.SecurityQuestionId, c.SecurityAnswer) = (qid, r.SecurityAnswer.Trim());
        return Ok("Security question updated successfully!");
    }

    // allowed within 15 minutes of a SIM re-verification (GetMobileNumber) or a right security answer
    public static JObject ResetPspPin(JObject b)
    {
        var r = F(b);
        var c = S.CustomerOf(State.Mobile(r.MobileNumber));
        if (c == null) return Fail("You are not registered with us");
        if (DateTime.Now > c.ResetAllowedUntil) return Fail("Please verify your device again to reset your Login PIN");
        if (string.IsNullOrWhiteSpace(r.NewPspPin)) return Fail("Please enter a new Login PIN");
        (c.LoginPin, c.LoginTries, c.ResetAllowedUntil) = (r.NewPspPin, 0, default);
        return Ok("Login PIN reset successfully. Please login with your new Login PIN");
    }

    public static JObject ChangePspPin(JObject b)
    {
        var r = F(b);
        var c = S.CustomerOf(State.Mobile(r.MobileNumber));
        if (c == null) return Fail("You are not registered with us");
        if (r.OldPspPin != c.LoginPin) return Fail("Your current login pin is incorrect! Enter a correct login pin.");
        if (string.IsNullOrWhiteSpace(r.NewPspPin)) return Fail("Please enter a new Login PIN");
        c.LoginPin = r.NewPspPin;
        return Ok("Login pin changed successfully!");
    }

    public static JObject GetUserProfile(JObject b)
    {
        var r = F(b);
        var c = S.CustomerOf(State.Mobile(r.MobileNumber));
        if (c == null) return Fail("Profile not found");
        return Ok("Success").With("VirtualId", Nz(r.VirtualId, c.Vpa)).With("MobileNumber", c.Mobile).With("FirstName", c.FirstName)
            .With("MiddleName", Nz(c.MiddleName)).With("LastName", c.LastName).With("DateOfBirth", Nz(c.DateOfBirth)).With("Gender", Nz(c.Gender))
            .With("Email", Nz(c.Email)).With("AadhaarNumber", Nz(c.AadhaarNumber)).With("GcmToken", Nz(c.GcmToken));
    }

    // blank (" ") values keep what is stored; the app's fixed DOB and question id 0 are ignored
    public static JObject UpdateUserProfile(JObject b)
    {
        var r = F(b);
        var c = S.CustomerOf(State.Mobile(r.MobileNumber));
        if (c == null) return Fail("You are not registered with us");
        c.FirstName = Nz(r.FirstName, c.FirstName); c.MiddleName = Nz(r.MiddleName, c.MiddleName); c.LastName = Nz(r.LastName, c.LastName);
        c.Email = Nz(r.Email, c.Email); c.Gender = Nz(r.Gender, c.Gender); c.AadhaarNumber = Nz(r.AadhaarNumber, c.AadhaarNumber);
        if (int.TryParse(r.SecurityQuestionId, out var qid) && qid > 0 && !string.IsNullOrWhiteSpace(r.SecurityAnswer))
            (c.SecurityQuestionId, c.SecurityAnswer) = (qid, r.SecurityAnswer.Trim());
        return Ok("Profile updated successfully");
    }
}
