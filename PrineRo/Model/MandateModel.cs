/*
 * Supplies one shared static list of three titles, ACTIVE, PENDING and COMPLETED in that order, as
 * an ObservableCollection, so changes to it reach every reader.
 */
namespace PrineRo.Model
{
    public class MandateModel
    {
		public string Title { get; set; }
		
		public static System.Collections.ObjectModel.ObservableCollection<MandateModel> All = new System.Collections.ObjectModel.ObservableCollection<MandateModel>
		  {
			  new MandateModel() { Title = "ACTIVE"},

				 new MandateModel() { Title = "PENDING" },

				 new MandateModel() { Title = "COMPLETED" }

		  };
	}
}
