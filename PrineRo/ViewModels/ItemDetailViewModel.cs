namespace PrineRo.ViewModels
{
    // Template item page (ItemDetailPage): title, text and description of one item, empty by default.
    public class ItemDetailViewModel
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
    }
}
