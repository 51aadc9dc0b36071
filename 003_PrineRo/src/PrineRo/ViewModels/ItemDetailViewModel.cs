using PrineRo.Models;

namespace PrineRo.ViewModels
{
    // Template item page: shows one Item (empty by default).
    public class ItemDetailViewModel
    {
        public Item Item { get; set; }
        public string Title => Item?.Text;
        public string Text => Item?.Text;
        public string Description => Item?.Description;

        public ItemDetailViewModel(Item item = null) { Item = item ?? new Item(); }
    }
}
