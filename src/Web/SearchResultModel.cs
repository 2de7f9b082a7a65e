/*
 * Pairs a list of result items with a separate total item count.
 */
using System.Collections.Generic;

namespace Zalrivel.Utils.Web;

public class SearchResultModel<TModel>
{
	public int TotalItems { get; set; }
	public IList<TModel> Results { get; set; }
}
