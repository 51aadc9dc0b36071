/*
 * Response returning a user's profile (virtual ID, mobile number, name parts, birth date, gender,
 * email, Aadhaar number and GCM token) with a code and message, matching UpiRegisterUserRequest
 * without its PIN, device and security fields.
 */
namespace PrineRo.Model.PublicService.Response
{
    public class UpiUserDetailsResponse
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string VirtualId { get; set; }
        public string MobileNumber { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string DateOfBirth { get; set; }
        public string Gender { get; set; }
        public string Email { get; set; }
        public string AadhaarNumber { get; set; }
        public string GcmToken { get; set; }
    }
}
