/*
 * Attaches files to a gallery and resolves the URLs of an expense's receipt image. Both
 * UploadAttachment overloads create a Gallery in memory when none is passed and add a Media row
 * only when no media in the gallery has the same Url. The list overload also removes existing
 * media flagged for removal, then saves new files and deletes removed ones under the company's
 * "documents" prefix through FileUploadHelper. ExpenseMedia checks that the receipt exists, on
 * local disk in debug mode or through the S3 helper otherwise, before giving image and thumbnail
 * URLs.
 */
using Dallanix.Data.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.IO;
using Core.Util;

namespace Dallanix.Data.Extensions
{
    public static class MediaExtensions
    {
        public static void UploadAttachment(this Gallery _gallery, Media _fileInfo, string _galleryName, long _companyId)
        {
            if (_gallery == null)
            {
                _gallery = new Gallery() { Name = _galleryName, Description = LblAccountingHubShared.Attachment, Media = new List<Media>() };
            }

            // An attachment whose Url is already in the gallery is skipped, so repeated calls add
            // no duplicate media.
            var prevMedia = _gallery.Media.Where(media => media.Url == _fileInfo.Url).FirstOrDefault();
            if (prevMedia == null)
            {
                _gallery.Media.Add(new Media()
                {
                    Url = _fileInfo.Url,
                    MediaType = _fileInfo.MediaType,
                    IsDeleted = false,
                    IsDisplay = true,
                    GalleryId = _gallery.Id,
                    Description = _fileInfo.Description,
                    CreatedOn = DateTime.Now,
                    CompanyId = _companyId
                });
            }
        }

        public static void UploadAttachment(this Gallery _gallery, List<Core.Util.FileUploadHelper.UploadedFileInfo> _fileInfo, string _galleryName, Company _currentCompany)
        {
            var _filesToUpload = new List<Core.Util.FileUploadHelper.UploadedFileInfo>();
            var _filesToDelete = new List<Core.Util.FileUploadHelper.UploadedFileInfo>();
            if (_gallery == null)
            {
                _gallery = new Gallery() { Name = _galleryName, Description = LblAccountingHubShared.Attachment, Media = new List<Media>() };
            }

            _fileInfo.ForEach(file =>
            {
                // Files are matched to media by FileName against Url; an unmatched file is added
                // and queued for upload whatever its DoRemove flag is.
                var prevMedia = _gallery.Media.Where(media => media.Url == file.FileName).FirstOrDefault();
                if (prevMedia == null)
                {
                    _gallery.Media.Add(new Media()
                    {
                        Url = file.FileName,
                        MediaType = (int)file.MediaType,
                        IsDeleted = false,
                        IsDisplay = true,
                        Description = file.OriginalName,
                        GalleryId = _gallery.Id,
                        CreatedOn = DateTime.Now,
                        CompanyId = _currentCompany.Id
                    });

                    _filesToUpload.Add(file);
                }
                else
                {
                    // DoRemove matters only for files already in the gallery; a matched file
                    // without the flag changes nothing.
                    if (file.DoRemove == true)
                    {
                        _gallery.Media.Remove(prevMedia);
                        _filesToDelete.Add(file);
                    }
                }
            });

            var fileUploadSettings = new FileUploadHelper.FileUploadSettings();
            // For company 42 the prefix is "42/documents/", and the same string is used when
            // clearing temp files.
            fileUploadSettings.PathPrefix = _currentCompany.Id.ToString() + "/documents/";
            fileUploadSettings.SubPaths.Add("", new FileUploadHelper.UploadConfiguration());
            // Files are saved first, then removed files deleted, then the company's temp files
            // cleared, once the gallery's Media list is updated.
            FileUploadHelper.SaveUploadedFile(_filesToUpload, fileUploadSettings);
            FileUploadHelper.DeleteUploadedFile(_filesToDelete, fileUploadSettings);
            FileUploadHelper.ClearTempFiles(_currentCompany.Id.ToString() + "/documents/");
        }

        public static ExpenseMedia ExpenseMedia(this ExpenseList _expense, Company _currentCompany, string _mediaPath, Core.Util.AWSHelpers.S3Util _util, bool _isDebug)
        {
            var returnData = new ExpenseMedia();
            // Without debug mode this is the storage key checked through the S3 helper; in debug
            // mode the MediaFolder app setting is put in front for a local File.Exists check.
            var imgPath = _currentCompany.Id.ToString() + "/expense/images/";
            if(_isDebug)
            {
                imgPath = System.Configuration.ConfigurationManager.AppSettings["MediaFolder"] + imgPath;
            }
            var imgUrl = _mediaPath + "expense/images/";
            var thumbUrl = imgUrl + "thumbs/";
            if (_isDebug)
            {
                // For company 42 and receipt "r.jpg", a found file gives Image = _mediaPath +
                // "expense/images/r.jpg" and Thumbnail = _mediaPath +
                // "expense/images/thumbs/r.jpg"; the thumbnail's own existence is not checked.
                returnData.Image = _expense.ReceiptImage != null && _expense.ReceiptImage != string.Empty && File.Exists(imgPath + _expense.ReceiptImage) ? imgUrl + _expense.ReceiptImage : null;
                returnData.Thumbnail = _expense.ReceiptImage != null && _expense.ReceiptImage != string.Empty && File.Exists(imgPath + _expense.ReceiptImage) ? thumbUrl + _expense.ReceiptImage : null;
            } else
            {
                returnData.Image = _expense.ReceiptImage != null && _expense.ReceiptImage != string.Empty && _util.CheckFileExists(imgPath + _expense.ReceiptImage) ? imgUrl + _expense.ReceiptImage : null;
                returnData.Thumbnail = _expense.ReceiptImage != null && _expense.ReceiptImage != string.Empty && _util.CheckFileExists(imgPath + _expense.ReceiptImage) ? thumbUrl + _expense.ReceiptImage : null;
            }
            // MediaType is derived from the file name whenever ReceiptImage is not null, even if
            // the file was not found or the name is empty.
            returnData.MediaType = _expense.ReceiptImage != null ? FileUploadHelper.getMediaType(_expense.ReceiptImage) : MediaTypes.Unknow;
            return returnData;
        }
    }
}
