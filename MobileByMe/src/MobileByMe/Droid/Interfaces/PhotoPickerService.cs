/*
 * Android implementation of the photo picker service, registered with the Xamarin.Forms dependency
 * service by the assembly attribute below. Image picking starts an Android activity, from the
 * gallery chooser or the camera, and hands back a task tied to a TaskCompletionSource stored on
 * MainActivity.Instance, so the task finishes only when code holding that source sets a result.
 * The file methods all build their path the same way: the documents folder, then a subfolder
 * (default "AmbientView"), then the file name. Images saved by SavePicture can later be read back
 * as an ImageSource, an EXIF rotation in degrees, or a JPEG thumbnail; ResizeImage works on raw
 * bytes, and the SD card members do nothing useful.
 */
using Android.Content;

using Android.Graphics;
using AndroidX.ExifInterface.Media;

using Android.Media;

using Android.Net;
using Android.OS;
using Android.Provider;

using Comm.Common;

using Java.IO;

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;

using Widgets.Common;

using Path = System.IO.Path;
using Utils = Comm.Common.Utils;
using Stream = System.IO.Stream;
using ExifInterface = AndroidX.ExifInterface.Media.ExifInterface;

[assembly: Xamarin.Forms.Dependency(typeof(MobileByMe.Droid.Interfaces.PhotoPickerService))]
namespace MobileByMe.Droid.Interfaces
{
    public class PhotoPickerService : IPhotoPickerService
    {
        public Task<List<SdCardPhoto>> GetImagesFromSdCard()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always returns the same file name, so each camera capture writes over the previous
        /// temporary image; the folder is created first if it is missing.
        /// </summary>
        public string GetTempImageFilePath()
		{
            var localStorageDirectory = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "AmbientView");

            if (!Directory.Exists(localStorageDirectory))
                Directory.CreateDirectory(localStorageDirectory);

			return Path.Combine(localStorageDirectory, "JPEG_tempAmbientImage.jpg");
		}

        private Java.IO.File CreateImageFile()
		{
			return new Java.IO.File(GetTempImageFilePath());
		}

        
        /// <summary>
        /// Passing false opens a gallery chooser with request code 1000; passing true starts the
        /// camera with request code 1001, and these codes let the activity result handler tell the
        /// two cases apart.
        /// </summary>
        public Task<Stream> GetImageStreamAsync(bool imageSource)
        {
            Intent intent;
            if (!imageSource)
            {
                intent = new Intent();
                intent.SetType("image/*");
                intent.SetAction(Intent.ActionGetContent);
                MainActivity.Instance.StartActivityForResult(Intent.CreateChooser(intent, "Select Picture"), 1000);
            }
            else
            {
                intent = new Intent(MediaStore.ActionImageCapture);

				Java.IO.File imgFile = null;
                try
                {
                    // Only builds a Java.IO.File object for the fixed temporary path; the folder
                    // already exists because GetTempImageFilePath creates it.
                    imgFile = CreateImageFile();
                }
                catch (Java.IO.IOException ex)
				{
					Utils.TraceException(ex);
				}

				if (imgFile != null)
                {
                    // The camera app cannot write to a raw file path, so the file is shared as a
                    // content URI through the FileProvider whose authority is given here; that
                    // authority must match a provider declared in the app manifest.
                    var photoURI = AndroidX.Core.Content.FileProvider.GetUriForFile(Xamarin.Forms.Forms.Context, "com.melveto.view.fileprovider", imgFile);

                    intent.PutExtra(MediaStore.ExtraOutput, photoURI);
                    // The absolute path travels with the intent as an extra, so the code that
                    // handles the result can find the captured file.
                    intent.PutExtra("imageFilePath", imgFile.AbsolutePath);      

                    MainActivity.Instance.StartActivityForResult(intent, 1001);
                }
            }
            
            // The source is created only after the activity has been started, because the result
            // arrives later in a callback. Each call replaces whatever source was stored before.
            MainActivity.Instance.PickImageTaskCompletionSource = new TaskCompletionSource<Stream>();
			
            return MainActivity.Instance.PickImageTaskCompletionSource.Task;
        }

        /// <summary>
        /// Copies the stream to the file in 16 KB chunks until Read returns 0. FileMode.Create
        /// truncates any existing file with the same name. The caller's stream is not disposed
        /// here. There is no await, so the method runs synchronously and returns a completed task.
        /// </summary>
        public async Task SavePicture(string name, Stream data, string location = "AmbientView", double imageRotation = -1)
        {
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            var localStorageDirectory = Path.Combine(documentsPath, location);

            if (!Directory.Exists(localStorageDirectory))
                Directory.CreateDirectory(localStorageDirectory);

			string imageFilePath = Path.Combine(localStorageDirectory, name);
			byte[] bytes = new byte[16384];
			
			using (FileStream fs = new FileStream(imageFilePath, FileMode.Create))
			{
				int count;
				while ((count = data.Read(bytes, 0, bytes.Length)) > 0)
				{
					fs.Write(bytes, 0, count);
				}
			}
        }

        public Xamarin.Forms.ImageSource GetPicture(string name, string location = "AmbientView")
        {
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            var localStorageDirectory = Path.Combine(documentsPath, location);
            var fullPath = Path.Combine(localStorageDirectory, name);

            return Xamarin.Forms.ImageSource.FromFile(fullPath);
        }

        /// <summary>
        /// The file must exist, since the EXIF data is read straight from the path built from the
        /// documents folder, location and name.
        /// </summary>
        public int GetImageRotationMetadata(string name, string location = "AmbientView")
        {
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            var localStorageDirectory = Path.Combine(documentsPath, location);
            
            var fullPath = Path.Combine(localStorageDirectory, name);


            ExifInterface exif = new ExifInterface(fullPath);

            // Defaults to 1, the normal orientation, when the tag is missing; that value maps to 0
            // degrees.
            var x = exif.GetAttributeInt(ExifInterface.TagOrientation, 1);

            var result = ExifToDegrees(x);

            return result;
        }

        public byte[] GetThumbnail(string name, float width, float height, string location = "AmbientView")
        {
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            var fullPath = Path.Combine(documentsPath, location, name);

            // ExtractThumbnail scales and center-crops the decoded bitmap to exactly the given
            // size; the floats are truncated, so 120.9 becomes 120.
            Bitmap thumbnail = ThumbnailUtils.ExtractThumbnail(BitmapFactory.DecodeFile(fullPath), (int)width, (int)height);
            if (thumbnail == null)
                return null;

            var ms = new MemoryStream();
            // The thumbnail is encoded as JPEG at quality 90; the memory stream is only read with
            // ToArray.
            thumbnail.Compress(Bitmap.CompressFormat.Jpeg, 90, ms);
            return ms.ToArray();
        }

        /// <summary>
        /// Maps the EXIF orientation to a clockwise rotation: 6 gives 90, 3 gives 180 and 8 gives
        /// 270. Every other value, including 1 and the mirrored orientations, gives 0.
        /// </summary>
        private static Int32 ExifToDegrees(int exifOrientation)
        {
            var result = 0;
            switch (exifOrientation)
            {
                case 6:
                    result = 90;
                    break;
                case 3:
                    result = 180;
                    break;
                case 8:
                    result = 270;
                    break;
            }

            return result;
        }


        public bool IsSdCardMounted()
        {
            return false;
        }

        public byte[] ResizeImage(byte[] imageData, float width, float height)
        {
            Bitmap bitmap;
            Bitmap scaled;

            bitmap = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length);
            // The bitmap is stretched to the exact width and height with no aspect correction, and
            // filtering is off. For example, a 400x300 image with a target of 100x100 comes out
            // square.
            scaled = Bitmap.CreateScaledBitmap(bitmap, (int)width, (int)height, false);

            using (var ms = new MemoryStream())
            {
                // Re-encodes as JPEG at quality 100, whatever format the input bytes were in.
                scaled.Compress(Bitmap.CompressFormat.Jpeg, 100, ms);
                return ms.ToArray();
            }
        }

        public byte[] GetPictureBytes(string filePath)
        {
            throw new NotSupportedException();
        }
    }
}
