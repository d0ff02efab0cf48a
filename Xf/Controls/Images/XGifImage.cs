using System;

using Xamarin.Forms;
using FFImageLoading.Forms;
using System.Threading.Tasks;
using System.Threading;
using System.IO;

namespace Xf.Controls.Images
{
	public class XGifImage : Image
	{
		ImageSource image;
		//gif image is use this
		public Action<byte[]> Start { set; get; }

		/// <summary>
		/// initialize this control with imageName
		/// </summary>
		/// <param name="imageName">Image name.</param>
		public XGifImage(string imageName)
		{
			//set image source
			image = Xf.Resources.ResourceLoader.Image(imageName);
		}

		/// <summary>
		/// Run animation
		/// </summary>
		public async void StartAnimation() {
			//if image is null then quit this method
			if (image == null)
				return;
			byte[] imageByte;

			//imageSource => image byte[]
			imageByte = await GetByteFromImageSource (image);
			//if Stsrt prepared then run this
			if (Start != null)
				Start (imageByte);
		}

		/// <summary>
		/// From imageSource generate images'byte[]
		/// </summary>
		/// <returns>The byte from image source.</returns>
		/// <param name="imageSource">Image source.</param>
		/// <param name="ct">Ct.</param>
		private async Task<byte[]> GetByteFromImageSource(ImageSource imageSource, CancellationToken ct = default(CancellationToken))
		{
			try{
				using var stream = await ((imageSource as StreamImageSource).Stream(ct));
				byte[] buffer = new byte[1024 * 32];
				using (var ms = new MemoryStream())
				{
					while (true)
					{
						//stream => byte array
						var read = stream.Read(buffer, 0, buffer.Length);
						if (read <= 0)
							break;
						ms.Write(buffer, 0, read);
					}

					return ms.ToArray();
				}
			}
			catch{
				throw;
			}
		}
	}
}
