namespace PrineRo.Helpers
{
    // FontAwesome glyphs used through x:Static.
    public static class FAIcons
    {
        public const string ChevronDown = "\uf078", ExclamationTriangle = "\uf071";
    }
}
