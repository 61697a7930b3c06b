/*
 * Extracts hash tags from free text and keeps the CompanyTag and DocumentReference rows of a
 * document in line with them through the passed InvoicingEntities context. CreateUpdateHashTags
 * calls GetHashTags, lowercases the result, then deletes and inserts rows so the stored tags match
 * the text. AddSystemTags replaces system tags on an expense, and AddDocumentReferences replaces a
 * document's references. Each write path ends with its own SaveChanges, so removals and inserts
 * are committed together.
 */
using Dallanix;
using Dallanix.Data.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Text.RegularExpressions;

namespace Dallanix.Data.Extensions
{
    public static class HashTagExtensions
    {
        public static List<string> GetHashTags(this string _text)
        {
            // The lookbehind keeps the '#' out of the match, so "pay #rent and #q1_taxes" yields
            // "rent" and "q1_taxes".
            var regex = new Regex(@"(?<=#)\w+");

            var matches = regex.Matches(_text)
            .Cast<Match>()
            .Where(m => m.Success)
            .Select(m => m.Value)
            .ToList();

            // Any single match over 255 characters rejects the whole text with a
            // FlowDataException, and no tags are returned.
            if (matches.Where(t => t.Length > 255).Count() > 0)
            {
                throw new FlowDataException("A hash tag cannot be longer than 255 characters");
            }

            // Case and duplicates are kept here; text without tags gives an empty list, not null.
            return matches;
        }

        public static void AddSystemTags(this ExpenseList _expense, List<SystemTagsModel> _tags, InvoicingEntities _context)
        {
            // Only system-tag rows for this expense whose Tag equals a key in _tags are deleted;
            // other system tags on the expense stay, and the key filter runs in memory after
            // loading.
            _context.CompanyTag.Where(ct => ct.DocumentId == _expense.Id && ct.DocumentType == DocumentTypes.Expense && ct.IsSystemTag)
                               .ToList()
                               .Where(a => _tags.Where(b => b.Key == a.Tag).Count() > 0)
                               .ToList()
                               .ForEach(ct =>
                               {
                                   _context.CompanyTag.Remove(ct);
                               });

            var cTags = new List<Data.CompanyTag>();
            // Every entry adds a row, with its Value as ReferenceDocumentId, so duplicate keys in
            // _tags add duplicate rows.
            foreach (var t in _tags)
            {
                var cTag = new Data.CompanyTag()
                {
                    CompanyId = _expense.CompanyId,
                    Tag = t.Key,
                    DocumentId = _expense.Id,
                    DocumentType = DocumentTypes.Expense,
                    IsSystemTag = true,
                    ReferenceDocumentId = t.Value
                };
                _context.CompanyTag.Add(cTag);
                cTags.Add(cTag);
            }

            _context.SaveChanges();
        }

        public static void AddDocumentReferences(this List<DocumentReference> _references, long _documentId, string _documentSerial, DocumentTypes _documentType, long _companyId, InvoicingEntities _context, DocumentReferenceTypes? _documentReferenceType = null)
        {
            // The loop below stamps every passed reference with _documentId and _documentType,
            // so if any references are passed, all existing rows for this document are removed,
            // and an empty list removes none.
            _context.DocumentReference.Where(ct => ct.DocumentId == _documentId && ct.DocumentType == _documentType)
                               .ToList()
                               .Where(a => _references.Count > 0)
                               .ToList()
                               .ForEach(ct =>
                               {
                                   _context.DocumentReference.Remove(ct);
                               });

            var addRefs = new List<DocumentReference>();
            _references.ForEach(dref =>
            {
                dref.DocumentId = _documentId;
                dref.DocumentType = _documentType;
                dref.CompanyId = _companyId;
                dref.DocumentSerial = _documentSerial;
                // A null reference type falls back to DocumentReferenceTypes.Normal.
                dref.Type = _documentReferenceType == null ? DocumentReferenceTypes.Normal : _documentReferenceType.Value;

            });
            // The caller's own objects, now stamped with document, company and serial, are
            // inserted, not copies.
            _context.DocumentReference.AddRange(_references);
            _context.SaveChanges();
        }

        public static void CreateUpdateHashTags(this string _remarks, long _documentId, DocumentTypes _documentType, long _companyId, InvoicingEntities _context)
        {
            // Null or empty remarks return without touching the stored tags, unlike remarks
            // without tags, which clear them below.
            if (_remarks != null && _remarks != String.Empty)
            {
                var tags = _remarks.GetHashTags();
                if (tags.Count > 0)
                {
                    // Lowercasing makes "#Rent" and "#rent" the same tag before they are compared
                    // with stored rows.
                    tags = tags.Select(s => s.ToLowerInvariant()).ToList();

                    // This query has no IsSystemTag filter, so system tags of the document are
                    // compared with the remark tags too.
                    var existing = _context.CompanyTag.Where(ct => ct.DocumentId == _documentId && ct.DocumentType == _documentType)
                               .ToList();
                    // Stored tags not in the new list are deleted, e.g. stored {"rent","fuel"}
                    // with remarks "#Rent #Tax" deletes "fuel".
                    existing.Where(a => !tags.Contains(a.Tag))
                               .ToList()
                               .ForEach(ct =>
                               {
                                   _context.CompanyTag.Remove(ct);
                               });


                    // Except also removes duplicates, so "#a #A" adds one "a"; the example above
                    // adds only "tax".
                    var toBeAdded = tags.Except(existing.Select(ct => ct.Tag).ToList());
                    var cTags = new List<Data.CompanyTag>();
                    foreach (var t in toBeAdded)
                    {
                        var cTag = new Data.CompanyTag()
                        {
                            CompanyId = _companyId,
                            Tag = t,
                            DocumentId = _documentId,
                            DocumentType = _documentType
                        };
                        _context.CompanyTag.Add(cTag);
                        cTags.Add(cTag);
                    }

                    _context.SaveChanges();
                }
                else
                {
                    // Remarks with text but no tags delete every tag row of the document.
                    _context.CompanyTag.Where(ct => ct.DocumentId == _documentId && ct.DocumentType == _documentType)
                               .ToList()
                               .ForEach(ct =>
                               {
                                   _context.CompanyTag.Remove(ct);
                               });

                    _context.SaveChanges();
                }
            }
        }
    }
}
