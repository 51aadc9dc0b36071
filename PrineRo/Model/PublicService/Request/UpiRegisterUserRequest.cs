/*
 * Registration request body that gathers the user's identity (name parts, birth date, gender,
 * email, Aadhaar number), device data (device ID, IMEI, OS, app version, GCM token), a PIN, and a
 * chosen security question with its answer.
 */
using Newtonsoft.Json;

namespace PrineRo.Model.PublicService.Request
{
    public class UpiRegisterUserRequest
    {
        [JsonProperty(PropertyName = "VirtualId")]
        public string VirtualId { get; set; }

        [JsonProperty(PropertyName = "MobileNumber")]
        public string MobileNumber { get; set; }

        [JsonProperty(PropertyName = "FirstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// MiddleName stays null when unset, and Newtonsoft's default settings still write it out
        /// as null.
        /// </summary>
        [JsonProperty(PropertyName = "MiddleName")]
        public string MiddleName { get; set; }

        [JsonProperty(PropertyName = "LastName")]
        public string LastName { get; set; }

        /// <summary>
        /// DateOfBirth is a free-form string, and this class checks no format.
        /// </summary>
        [JsonProperty(PropertyName = "DateOfBirth")]
        public string DateOfBirth { get; set; }

        [JsonProperty(PropertyName = "Gender")]
        public string Gender { get; set; }

        [JsonProperty(PropertyName = "Email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "AadhaarNumber")]
        public string AadhaarNumber { get; set; }

        [JsonProperty(PropertyName = "GcmToken")]
        public string GcmToken { get; set; }

        [JsonProperty(PropertyName = "PspPin")]
        public string PspPin { get; set; }

        [JsonProperty(PropertyName = "AppVersion")]
        public string AppVersion { get; set; }

        [JsonProperty(PropertyName = "AppOs")]
        public string AppOs { get; set; }

        [JsonProperty(PropertyName = "DeviceId")]
        public string DeviceId { get; set; }

        [JsonProperty(PropertyName = "Imei")]
        public string Imei { get; set; }

        /// <summary>
        /// SecurityQuestionId is an int, so an unset value serializes as 0 rather than being left
        /// out.
        /// </summary>
        [JsonProperty(PropertyName = "SecurityQuestionId")]
        public int SecurityQuestionId { get; set; }

        [JsonProperty(PropertyName = "SecurityAnswer")]
        public string SecurityAnswer { get; set; }

    }
}
