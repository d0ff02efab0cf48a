/*
 * Wraps the deserialized "footer" list of button settings and enumerates it directly. ComparerTo
 * reports whether a given button differs from the stored button with the same order number.
 * Enumeration and comparison both read Infomation, so it must be set before either is used.
 */
using System.Collections.Generic;
using System.Collections;
using Newtonsoft.Json;
using System.Linq;
using Core.Extensions;
using Core.Json;

namespace Domain.BL.Footer
{
	[JsonObject]
	public class FooterButtonSettings : IEnumerable<FooterButtonSetting>
	{
		[JsonProperty ("footer")]
		public List<FooterButtonSetting> Infomation { get; set; }

		/// <summary>
		/// Returns true (changed) at the first field that differs: the enabled flag, the file name
		/// and timestamp of each of the three images, the action type, the URL or the callback
		/// script.
		/// </summary>
		public bool ComparerTo(FooterButtonSetting comparison){
			// Single throws InvalidOperationException when zero or several stored buttons share
			// the order, and the catch reports that as changed. For example, two stored buttons
			// with Order 2 compared against an Order 2 button give true.
			try {
				//フッター順番
				var item =Infomation.Where(x => x.Order == comparison.Order).Single();
				//使用不使用
				if (item.Enabled != comparison.Enabled ){
					return true;
				}
				//フッター画像
				if (!item.FooterButtonImage.ImageFileName.Equals(comparison.FooterButtonImage.ImageFileName)){
					return true;
				}
				if (!item.FooterButtonImage.LastModify.Equals(comparison.FooterButtonImage.LastModify)){
					return true;
				}
				//フッターアクティブ画像
				if (!item.FooterActiveButtonImage.ImageFileName.Equals(comparison.FooterActiveButtonImage.ImageFileName)){
					return true;
				}
				if (!item.FooterActiveButtonImage.LastModify.Equals(comparison.FooterActiveButtonImage.LastModify)){
					return true;
				}
				//フッター非アクティブ画像
				if (!item.FooterInActiveButtonImage.ImageFileName.Equals(comparison.FooterInActiveButtonImage.ImageFileName)){
					return true;
				}
				if (!item.FooterInActiveButtonImage.LastModify.Equals(comparison.FooterInActiveButtonImage.LastModify)){
					return true;
				}
				//アクションタイプ
				if (!item.FooterButtonAction.ActionType.Equals(comparison.FooterButtonAction.ActionType)){
					return true;
				}
				//URL
				if (!item.FooterButtonAction.Url.Equals(comparison.FooterButtonAction.Url)){
					return true;
				}
				//コールバック
				if (!item.FooterButtonAction.CallbackScript.Equals(comparison.FooterButtonAction.CallbackScript)){
					return true;
				}
			} catch (System.InvalidOperationException) {
				//同じ順番のボタンが一つでない場合は変更あり
				return true;
			}

			return	false;
		}

		public IEnumerator<FooterButtonSetting> GetEnumerator (){
			return Infomation.GetEnumerator ();
		}

		IEnumerator IEnumerable.GetEnumerator (){
			return Infomation.GetEnumerator ();
		}
	}
}
