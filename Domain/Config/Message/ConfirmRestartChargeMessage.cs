/*
 * Alert with no title saying that purchased items will now be applied.
 */
using Domain.BL.Charge;

namespace Domain.Config.Message
{
	/// <summary>
	/// 課金確定確認メッセージ
	/// </summary>
	public class ConfirmRestartChargeMessage : IAlertMessage
	{
		public string Title
		{
			get { return string.Empty; }
		}

		public string Accept
		{
			get
			{
				return "OK";
			}
		}

		public string Message { get; } = "購入済みのアイテムを反映します。";

		public ConfirmRestartChargeMessage(string chargeId, Product product)
		{
			// Appends the product title and charge id on separate lines after the base text.
			// product must not be null, since its Title is read.
			Message += $"{System.Environment.NewLine}[{product.Title}]{System.Environment.NewLine}(購入ID:{chargeId})";
		}
	}
}
