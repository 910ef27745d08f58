using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
	/// <summary>
	/// Result of a token search: the tourist found, whether identity was checked and which sales
	/// assistant handled it.
	/// </summary>
	public interface ITokenSearchResult
	{
		/// <summary>
		/// Gets or sets the tourist.
		/// </summary>
		/// <value>The tourist.</value>
		ITouristDetails Tourist { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether tourist is checked.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if tourist is checked; otherwise, <c>false</c>.
		/// </value>
		bool IsIdentityChecked { get; set; }

		/// <summary>
		/// Gets or sets the sales assistant code.
		/// </summary>
		/// <value>The sales assistant code.</value>
		string SalesAssistantCode { get; set; }
	}
}
