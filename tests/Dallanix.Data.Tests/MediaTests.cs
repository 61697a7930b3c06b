/*
 * Tests that gallery uploads move files from the temp upload folder into the S3 folder and keep
 * the gallery's Media list in step, and that receipt media for an expense is found either in the
 * media folder or through S3Util. Each test points the folder settings at new folders through
 * NewFolder, then lays out files under a company id subfolder before calling the code under test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Util;
using Core.Util.AWSHelpers;
using Dallanix.Data.Extensions;
using Xunit;

namespace Dallanix.Data.Tests
{
    public class MediaTests
    {
        /// <summary>
        /// Makes a folder under TestServices.Folder, named from the setting plus a GUID so each
        /// call gets its own, and points that app setting at it. The trailing slash matters because
        /// the tests build paths by plain string concatenation, as in temp + "7/documents".
        /// </summary>
        static string NewFolder(string setting)
        {
            string folder = Path.Combine(TestServices.Folder, setting + System.Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            TestServices.SetAppSetting(setting, folder);
            return folder;
        }

        [Fact]
        public void UploadAttachmentSavesNewFilesAndRemovesMarkedOnes()
        {
            string temp = NewFolder("TempUploadFolder"), s3 = NewFolder("S3Folder");
            Directory.CreateDirectory(temp + "7/documents");
            File.WriteAllText(temp + "7/documents/new.png", "png");
            File.WriteAllText(temp + "7/documents/left.tmp", "x");
            Directory.CreateDirectory(s3 + "7/documents");
            File.WriteAllText(s3 + "7/documents/old.pdf", "pdf");
            var old = new Media { Url = "old.pdf" };
            var gallery = new Gallery { Id = 3, Media = new List<Media> { old } };
            var company = new Company { Id = 7 };

            // Three entries: new.png with its original name and image type, a second entry for the
            // same new.png, and old.pdf marked for removal. Company Id 7 selects the 7/documents
            // subfolder in both folders.
            gallery.UploadAttachment(new List<FileUploadHelper.UploadedFileInfo>
            {
                new FileUploadHelper.UploadedFileInfo { FileName = "new.png", OriginalName = "Receipt.png", MediaType = MediaTypes.Image },
                new FileUploadHelper.UploadedFileInfo { FileName = "new.png", OriginalName = "again" },
                new FileUploadHelper.UploadedFileInfo { FileName = "old.pdf", DoRemove = true }
            }, "g", company);

            // One Media row remains. The repeated new.png is not added twice and old.pdf leaves
            // the list. Description comes from the first entry's OriginalName, GalleryId from the
            // gallery and CompanyId from the company.
            var added = Assert.Single(gallery.Media);
            Assert.Equal(("new.png", "Receipt.png", 1, 3L, 7L, false, true),
                (added.Url, added.Description, added.MediaType, added.GalleryId.Value, added.CompanyId, added.IsDeleted, added.IsDisplay));
            Assert.Equal("png", File.ReadAllText(s3 + "7/documents/new.png"));
            Assert.False(File.Exists(s3 + "7/documents/old.pdf"));
            // The temp folder ends up empty, so left.tmp is cleared too, although no entry named
            // it.
            Assert.Empty(Directory.GetFiles(temp + "7/documents"));

            // The single-file form adds a Url only once.
            gallery.UploadAttachment(new Media { Url = "a.jpg", MediaType = 1 }, "g", 7);
            gallery.UploadAttachment(new Media { Url = "a.jpg", MediaType = 1 }, "g", 7);
            Assert.Equal(new[] { "new.png", "a.jpg" }, gallery.Media.Select(m => m.Url));

            // With no gallery yet, a new one is made: the files are still saved.
            File.WriteAllText(temp + "7/documents/first.png", "1");
            ((Gallery)null).UploadAttachment(new List<FileUploadHelper.UploadedFileInfo> { new FileUploadHelper.UploadedFileInfo { FileName = "first.png" } }, "g", company);
            Assert.Equal("1", File.ReadAllText(s3 + "7/documents/first.png"));
            ((Gallery)null).UploadAttachment(new Media { Url = "b.jpg" }, "g", 7);
        }

        /// <summary>
        /// The rows cover both branches for a file that exists, then a missing file, an empty name
        /// and a null name. The last three all expect no image, no thumbnail and MediaTypes.Unknow.
        /// </summary>
        [Theory]
        [InlineData(true, "r.jpg", "m/expense/images/r.jpg", "m/expense/images/thumbs/r.jpg", MediaTypes.Image)]
        [InlineData(false, "r.jpg", "m/expense/images/r.jpg", "m/expense/images/thumbs/r.jpg", MediaTypes.Image)]
        [InlineData(false, "gone.pdf", null, null, MediaTypes.Unknow)]
        [InlineData(true, "", null, null, MediaTypes.Unknow)]
        [InlineData(false, null, null, null, MediaTypes.Unknow)]
        public void ExpenseMediaLooksInMediaFolderOrS3(bool isDebug, string image, string url, string thumb, MediaTypes type)
        {
            // The debug branch reads the MediaFolder setting, the other asks S3 for the key.
            string folder = NewFolder(isDebug ? "MediaFolder" : "S3Folder");
            Directory.CreateDirectory(folder + "9/expense/images");
            File.WriteAllText(folder + "9/expense/images/r.jpg", "jpg");

            // The file sits under the company id 9 folder. The expected Image, though, is the
            // given prefix m/ plus expense/images/ and the file name, with thumbs/ added for the
            // thumbnail and no company id in either.
            var media = new ExpenseList { ReceiptImage = image }.ExpenseMedia(new Company { Id = 9 }, "m/", new S3Util(), isDebug);

            Assert.Equal((url, thumb, type), (media.Image, media.Thumbnail, media.MediaType));
        }
    }
}
