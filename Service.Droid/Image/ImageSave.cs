/*
 * Writes JPEG bytes into an images folder under the public Pictures directory, naming the file
 * from the current time, then broadcasts a media scan request for the new file. Any exception goes
 * to ErrorHandler, and Resolver.OnImageSaveFinish is raised in every case with whether the save
 * succeeded.
 */
using System;
using System.Globalization;
using System.IO;

using Android.Content;
using Android.OS;
using Android.Net;

using Java.IO;

using Domain;
using Domain.BL.Error;
using Domain.BL.Image;

using Xamarin.Forms;

namespace Service.Droid.Image
{
    public class ImageSave : IImageSave
    {
        public void SaveImageToStrage(byte[] image)
        {
            var result = false;

            var storageDir
                = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures)
                    .AbsolutePath + "/images/");
            if (!storageDir.Exists())
            {
                storageDir.Mkdir();
            }

            // The name has seventeen digits down to milliseconds, formatted with a fixed culture
            // so it does not depend on the device locale.
            var fileName
                = $"{DateTime.Now.ToString("yyyyMMddHHmmssfff", new CultureInfo("en-US"))}.jpg";

            var path = System.IO.Path.Combine(storageDir.AbsolutePath, fileName);

            try
            {
                System.IO.File.WriteAllBytes(path, image);

                var mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);

                mediaScanIntent.SetData(Android.Net.Uri.FromFile(new Java.IO.File(path)));

                Forms.Context.SendBroadcast(mediaScanIntent);
                // Set only after both the write and the broadcast have completed without an
                // exception.
                result = true;
            }
            catch (Exception e)
            {
                ErrorHandler.Handle(e);
            }
            finally
            {
                Resolver.OnImageSaveFinish(this, new HandleImageEventArgs(result));
            }
        }
    }
}
