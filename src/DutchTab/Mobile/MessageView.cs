using AlneNex.Windows.Controls.Mobile;

namespace AlneNex.DutchTab.Mobile
{
	/// <summary>
	/// List row that shows one message, such as the placeholder of an empty list.
	/// </summary>
	internal class MessageView : BaseView
	{
		public MessageView(string message)
			: base(message)
		{
		}
	}
}
