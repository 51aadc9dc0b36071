/*
 * Carries one expiry in two string forms, both null until set.
 */
namespace PrineRo.Model
{
    public class ExpiryTime
    {
        public string ExpiryOnWord { get; set; } = null;
        public string ExpiryOnNumber { get; set; } = null;
    }
}
