namespace Dallanix.Data.Extensions {
  using System.Collections.Generic;
  using System.Linq;
  using System.Linq.Expressions;
  using System.Resources;
  using DynamicLINQ;
  using Dallanix.Data.Resources;

  /// <summary>
  /// Data Extensions LINQ BIGGGGGG!
  /// </summary>
  public static class DataExtensions {

    /// <summary>
    /// Converts the enum type to the list.
    /// </summary>
    /// <param name="DocumentStatusType">Status enum type e.g. InvoiceStatus,QuotationStatus</param>
    /// <returns>Dictionary of data converted from enum</returns>
    public static IEnumerable<Core.ListItem> ToStatusList(this System.Type DocumentStatusType) {

      // Stays null for status enums not listed below.
      ResourceManager _resourceManager = null;

      //This is slow hack to get resource manager from dynamic enum type
      if (DocumentStatusType == typeof(PurchaseOrderStatus)) {
        _resourceManager = LblPurchaseOrder.ResourceManager;
      } else if (DocumentStatusType == typeof(PurchaseStatus)) {
        // PurchaseStatus labels are read from the purchase-order resources, so purchase status
        // names need entries there.
        _resourceManager = LblPurchaseOrder.ResourceManager;
      } else if (DocumentStatusType == typeof(QuotationStatus)) {
        _resourceManager = LblQuotation.ResourceManager;
      } else if (DocumentStatusType == typeof(BillingNoteStatus)) {
        _resourceManager = LblBillingNote.ResourceManager;
      } else if (DocumentStatusType == typeof(InvoiceStatus)) {
        _resourceManager = LblInvoice.ResourceManager;
      } else if (DocumentStatusType == typeof(WithholdingTaxStatus)) {
        _resourceManager = LblWithholdingTax.ResourceManager;
      } else if (DocumentStatusType == typeof(ReceiptStatus)) {
        _resourceManager = LblReceipt.ResourceManager;
      } else if (DocumentStatusType == typeof(CreditNoteStatus)) {
        _resourceManager = LblCreditNote.ResourceManager;
      } else if (DocumentStatusType == typeof(DebitNoteStatus)) {
        _resourceManager = LblDebitNote.ResourceManager;
      }

      // Each enum value becomes a list item whose Value is the underlying integer as text and
      // whose Text is the resource entry keyed by the member name.
      return System.Enum.GetValues(DocumentStatusType).Cast<int>().Select(
                e => new Core.ListItem { Text = _resourceManager.GetString(System.Enum.GetName(DocumentStatusType, e)), Value = e.ToString() });
    }

    public static string ToStatusListJSON(this System.Type DocumentStatusType) {
      // Enumerates ToStatusList here, so an unlisted enum type fails at this call.
      return Core.CustomJavaScriptSerializer.Serialize(ToStatusList(DocumentStatusType));
    }

    /// <summary>
    /// Gets the appropriate word to display to UI:
    ///   For thai user: "สร้าง" + ชื่อเอกสาร 
    ///   For english user: "Create" + " " + ชื่อเอกสาร.
    /// </summary>
    /// <param name="CurrentCompany">The current company.</param>
    /// <returns>System.String.</returns>
    public static string ToActionText(Company CurrentCompany, DocumentTypes DocType) {
      // Unlike GetHeaderText this parse is not upper-cased; ignoreCase is true, so the outcome is
      // the same.
      CultureType _culture = (CultureType)System.Enum.Parse(typeof(CultureType), System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName, true);

      if (_culture == CultureType.English) {
        // English puts a space between verb and title.
        return LblAccountingHubShared.Create + " " + CurrentCompany.GetHeaderText( DocType);
      }
      else {
        // Thai joins verb and title with no space.
        return LblAccountingHubShared.Create + "" + CurrentCompany.GetHeaderText(DocType);
      }
    }

    /// <summary>
    ///   Gets the Verb label to display to UI:
    ///   For thai user: "สร้าง" + ชื่อเอกสาร 
    ///   For english user: "Create" + " " + ชื่อเอกสาร.
    /// </summary>
    /// <param name="ResourceName">Verb prefix e.g. "Create", "Edit"</param>
    /// <param name="CurrentCompany">Current company</param>
    /// <param name="DocType">Document Type</param>
    /// <returns>Verb text</returns>
    public static string ToActionText<T>(this T ResourceName, Company CurrentCompany, DocumentTypes DocType) {
      // ResourceName is the verb put before the title.
      CultureType _culture = (CultureType)System.Enum.Parse(typeof(CultureType), System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName, true);

      if (_culture == CultureType.English) {
        return ResourceName + " " + CurrentCompany.GetHeaderText(DocType);
      }
      else {
        return ResourceName + "" + CurrentCompany.GetHeaderText(DocType);
      }
    }

    /// <summary>
    /// Translates the status.
    /// </summary>
    /// <param name="Status">The status of document as string format.</param>
    /// <param name="DocType">Type of the doc.</param>
    /// <returns>Translated status.</returns>
    public static string TranslateStatus(this string Status, DocumentTypes DocType) {
      // A status in an unlisted type (e.g. Purchase) returns the empty string; a missing key in a
      // listed type adds nothing, since string concatenation treats null as empty.
      string _returnValue = "";

      switch (DocType) {
        case DocumentTypes.PurchaseOrder:
          _returnValue += LblPurchaseOrder.ResourceManager.GetString(Status);

          break;
        case DocumentTypes.Quotation:
          _returnValue += LblQuotation.ResourceManager.GetString(Status);

          break;
        case DocumentTypes.BillingNote:
          _returnValue += LblBillingNote.ResourceManager.GetString(Status);

          break;
        case DocumentTypes.Invoice:
          _returnValue += LblInvoice.ResourceManager.GetString(Status);

          break;
        case DocumentTypes.Receipt:
          _returnValue += LblReceipt.ResourceManager.GetString(Status);

          break;
        case DocumentTypes.CreditNote:
          _returnValue += LblCreditNote.ResourceManager.GetString(Status);

          break;
        case DocumentTypes.DebitNote:
          _returnValue += LblDebitNote.ResourceManager.GetString(Status);

          break;
      }

      return _returnValue;
    }

    /// <summary>
    /// Splits the company acccording to preferred address language (en, th) and splits the text by new line
    /// </summary>
    /// <param name="_company">The current company</param>
    /// <param name="_addressLanguage">Address language</param>
    /// <returns>Modified _company object</returns>
    public static Company SplitAddress(this Company _company, AddressLanguange _addressLanguage) {
      if (_addressLanguage == AddressLanguange.local) {
        if (_company.AddressLocal != null && _company.AddressLocal.Trim() != string.Empty) {
          // Splits on both the platform newline and a bare "\n", so addresses saved with either
          // line ending break correctly; empty lines are dropped.
          var arr = _company.AddressLocal.Trim().Split(new string[] { System.Environment.NewLine, "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
          //Existing business logic
          _company.AddressLocal = arr[0].Trim();
          _company.AddressLocalLine2 = arr.Length > 1 ? arr[1].Trim() : string.Empty;

          //concat the remaining array length into line 3
          if (arr.Length > 2) {
            _company.AddressLocalLine3 = string.Empty;
            for (int i = 2; i < arr.Length; i++) {
              _company.AddressLocalLine3 = _company.AddressLocalLine3 + arr[i].Trim();
              if (i != arr.Length - 1) {
                _company.AddressLocalLine3 += System.Environment.NewLine;
              }
            }
          }
          else {
            _company.AddressLocalLine3 = string.Empty;
          }
        }
        else {
          // A null or blank address leaves all three fields empty instead of null.
          _company.AddressLocal = string.Empty;
          _company.AddressLocalLine2 = string.Empty;
          _company.AddressLocalLine3 = string.Empty;
        }
      }
      else {
        if (_company.AddressForeign != null && _company.AddressForeign.Trim() != string.Empty) {
          var arr = _company.AddressForeign.Trim().Split(new string[] { System.Environment.NewLine, "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
          _company.AddressForeign = arr[0].Trim();
          _company.AddressForeignLine2 = arr.Length > 1 ? arr[1].Trim() : string.Empty;

          //concat the remaining array length into line 3
          if (arr.Length > 2) {
            _company.AddressForeignLine3 = string.Empty;
            for (int i = 2; i < arr.Length; i++) {
              _company.AddressForeignLine3 = _company.AddressForeignLine3 + arr[i].Trim();
              if (i != arr.Length - 1) {
                _company.AddressForeignLine3 += System.Environment.NewLine;
              }
            }
          }
          else {
            _company.AddressForeignLine3 = string.Empty;
          }
        }
        else {
          _company.AddressForeign = string.Empty;
          _company.AddressForeignLine2 = string.Empty;
          _company.AddressForeignLine3 = string.Empty;
        }
      }

      return _company;
    }

    /// <summary>
    /// Splits the company acccording to preferred address language (en, th) and splits the text by new line
    /// </summary>
    /// <param name="_company">The current company</param>
    /// <param name="_addressLanguage">Address language</param>
    /// <returns>Modified _company object</returns>
    public static Contact SplitAddress(this Contact _company, AddressLanguange _addressLanguage) {
      if (_addressLanguage == AddressLanguange.local) {
        if (_company.AddressLocal != null && _company.AddressLocal.Trim() != string.Empty) {
          // Splits on both the platform newline and a bare "\n", as the company version does.
          var arr = _company.AddressLocal.Trim().Split(new string[] { System.Environment.NewLine, "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
          //Existing business logic
          _company.AddressLocal = arr[0].Trim();
          _company.AddressLocalLine2 = arr.Length > 1 ? arr[1].Trim() : string.Empty;

          //concat the remaining array length into line 3
          if (arr.Length > 2) {
            _company.AddressLocalLine3 = string.Empty;
            for (int i = 2; i < arr.Length; i++) {
              _company.AddressLocalLine3 = _company.AddressLocalLine3 + arr[i].Trim();
              if (i != arr.Length - 1) {
                _company.AddressLocalLine3 += System.Environment.NewLine;
              }
            }
          }
          else {
            _company.AddressLocalLine3 = string.Empty;
          }
        }
        else {
          _company.AddressLocal = string.Empty;
          _company.AddressLocalLine2 = string.Empty;
          _company.AddressLocalLine3 = string.Empty;
        }
      }
      else {
        if (_company.AddressForeign != null && _company.AddressForeign.Trim() != string.Empty) {
          var arr = _company.AddressForeign.Trim().Split(new string[] { System.Environment.NewLine, "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
          _company.AddressForeign = arr[0].Trim();
          _company.AddressForeignLine2 = arr.Length > 1 ? arr[1].Trim() : string.Empty;

          //concat the remaining array length into line 3
          if (arr.Length > 2) {
            _company.AddressForeignLine3 = string.Empty;
            for (int i = 2; i < arr.Length; i++) {
              _company.AddressForeignLine3 = _company.AddressForeignLine3 + arr[i].Trim();
              if (i != arr.Length - 1) {
                _company.AddressForeignLine3 += System.Environment.NewLine;
              }
            }
          }
          else {
            _company.AddressForeignLine3 = string.Empty;
          }
        }
        else {
          _company.AddressForeign = string.Empty;
          _company.AddressForeignLine2 = string.Empty;
          _company.AddressForeignLine3 = string.Empty;
        }
      }

      return _company;
    }

    /// <summary>
    ///   WHERE document against 3 DateType.
    /// </summary>
    /// <typeparam name="TSource">Datatype of source LINQ</typeparam>
    /// <param name="source">LINQ where source.</param>
    /// <param name="dateType">Type of the date to GET the Where clause matches to</param>
    /// <param name="predicate">Default where</param>
    /// <param name="predicate2">PublishedOn predicate</param>
    /// <param name="predicate3">DueDate predicate</param>
    /// <param name="predicate4">TransferDate predicate</param>
    /// <returns>IQueryable.</returns>
    public static IQueryable<TSource> WhereDateType<TSource>(this IQueryable<TSource> source, DateType dateType, Expression<System.Func<TSource, bool>> predicate, Expression<System.Func<TSource, bool>> predicate2, Expression<System.Func<TSource, bool>> predicate3, Expression<System.Func<TSource, bool>> predicate4) {
      // Only one date predicate is applied; the others are ignored.
      switch (dateType) {
        case DateType.PublishedOn:
          // A null predicate for the chosen date type returns the query unfiltered.
          if (predicate2 != null) {
            source = source.Where(predicate2);
          }

          return source;

        case DateType.DueDate:
          if (predicate3 != null) {
            source = source.Where(predicate3);
          }

          return source;

        case DateType.TransferDate:
          if (predicate4 != null) {
            source = source.Where(predicate4);
          }

          return source;

        default:
          // Any other date type uses the default predicate without a null check, so it must be
          // non-null.
          return source.Where(predicate);
      }
    }

    /// <summary>
    ///   WHERE document against 3 DateType
    /// </summary>
    /// <typeparam name="TSource">Datatype of source LINQ</typeparam>
    /// <param name="source">LINQ where source.</param>
    /// <param name="dateType">Type of the date to GET the Where clause matches to</param>
    /// <param name="predicate">Default where</param>
    /// <param name="predicate2">PublishedOn predicate</param>
    /// <param name="predicate3">DueDate predicate</param>
    /// <returns>IQueryable.</returns>
    public static IQueryable<TSource> DynamicWhereDateType<TSource>(this IQueryable<TSource> source, DateType dateType, System.Func<dynamic, dynamic> predicate, System.Func<dynamic, dynamic> predicate2 = null, System.Func<dynamic, dynamic> predicate3 = null, System.Func<dynamic, dynamic> predicate4 = null) {
      // Same selection as WhereDateType, applied through DynamicWhere.
      switch (dateType) {
        case DateType.PublishedOn:
          if (predicate2 != null) {
            return source.DynamicWhere(predicate2);
          }

          return source;

        case DateType.DueDate:
          if (predicate3 != null) {
            return source.DynamicWhere(predicate3);
          }

          return source;

        case DateType.TransferDate:
          if (predicate4 != null) {
            return source.DynamicWhere(predicate4);
          }

          return source;

        default:
          return source.DynamicWhere(predicate);
      }
    }

    /// <summary>
    ///   ORDER BY document against 3 DateType.
    /// </summary>
    /// <typeparam name="TSource">Datatype of source LINQ</typeparam>
    /// <typeparam name="TKey">Datatype of key selector</typeparam>
    /// <param name="source">LINQ where source.</param>
    /// <param name="dateType">Type of the date to GET the ORDER BY clause matches to</param>
    /// <param name="keySelector">Default ORDER BY</param>
    /// <param name="keySelector2">PublishedOn key selector</param>
    /// <param name="keySelector3">DueDate key selector</param>
    /// <returns>IOrderedQueryable.</returns>
    public static IOrderedQueryable<TSource> OrderByDateType<TSource, TKey>(this IQueryable<TSource> source, DateType dateType, Expression<System.Func<TSource, TKey>> keySelector, Expression<System.Func<TSource, TKey>> keySelector2, Expression<System.Func<TSource, TKey>> keySelector3) {
      // TransferDate has no key selector here and falls through to the default order.
      switch (dateType) {
        case DateType.PublishedOn:
          if (keySelector2 != null) {
            return source.OrderBy(keySelector2);
          }

          // A null selector for the chosen date type also falls back to the default key.
          break;

        case DateType.DueDate:
          if (keySelector3 != null) {
            return source.OrderBy(keySelector3);
          }

          break;
      }

      return source.OrderBy(keySelector);
    }

    /// <summary>
    ///   ORDER BY document against 3 DateType.
    /// </summary>
    /// <typeparam name="TSource">Datatype of source LINQ</typeparam>
    /// <param name="source">LINQ where source.</param>
    /// <param name="dateType">Type of the date to GET the ORDER BY clause matches to</param>
    /// <param name="keySelector">Default ORDER BY</param>
    /// <param name="keySelector2">PublishedOn key selector</param>
    /// <param name="keySelector3">DueDate key selector</param>
    /// <returns>IOrderedQueryable.</returns>
    public static IQueryable DynamicOrderByDateType<TSource>(this IQueryable<TSource> source, DateType dateType, System.Func<object, object> keySelector, System.Func<object, object> keySelector2, System.Func<object, object> keySelector3) {
      switch (dateType) {
        case DateType.PublishedOn:
          if (keySelector2 != null) {
            return source.DynamicOrderBy(keySelector2);
          }

          break;

        case DateType.DueDate:
          if (keySelector3 != null) {
            return source.DynamicOrderBy(keySelector3);
          }

          break;
      }

      // The default selector is required; PublishedOn and DueDate fall back to it when their
      // selector is null.
      return source.DynamicOrderBy(keySelector);
    }

    /// <summary>
    ///   ORDER BY document against 3 DateType.
    /// </summary>
    /// <typeparam name="TSource">Datatype of source LINQ</typeparam>
    /// <typeparam name="TKey">Datatype of key selector</typeparam>
    /// <param name="source">LINQ where source.</param>
    /// <param name="dateType">Type of the date to GET the ORDER BY clause matches to</param>
    /// <param name="keySelector">Default ORDER BY</param>
    /// <param name="keySelector2">PublishedOn key selector</param>
    /// <param name="keySelector3">DueDate key selector</param>
    /// <returns>IOrderedQueryable.</returns>
    public static IOrderedQueryable<TSource> OrderByDateTypeDescending<TSource, TKey>(this IQueryable<TSource> source, DateType dateType, Expression<System.Func<TSource, TKey>> keySelector, Expression<System.Func<TSource, TKey>> keySelector2, Expression<System.Func<TSource, TKey>> keySelector3) {
      // Mirrors OrderByDateType in descending order; TransferDate again uses the default key.
      switch (dateType) {
        case DateType.PublishedOn:
          if (keySelector2 != null) {
            return source.OrderByDescending(keySelector2);
          }

          break;

        case DateType.DueDate:
          if (keySelector3 != null) {
            return source.OrderByDescending(keySelector3);
          }

          break;
      }

      return source.OrderByDescending(keySelector);
    }

    /// <summary>
    ///   ORDER BY document against 3 DateType.
    /// </summary>
    /// <typeparam name="TSource">Datatype of source LINQ</typeparam>
    /// <param name="source">LINQ where source.</param>
    /// <param name="dateType">Type of the date to GET the ORDER BY clause matches to</param>
    /// <param name="keySelector">Default ORDER BY</param>
    /// <param name="keySelector2">PublishedOn key selector</param>
    /// <param name="keySelector3">DueDate key selector</param>
    /// <returns>IOrderedQueryable.</returns>
    public static IOrderedQueryable<TSource> DynamicOrderByDateTypeDescending<TSource>(this IQueryable<TSource> source, DateType dateType, System.Func<dynamic, dynamic> keySelector, System.Func<dynamic, dynamic> keySelector2, System.Func<dynamic, dynamic> keySelector3 = null) {
      switch (dateType) {
        case DateType.PublishedOn:
          if (keySelector2 != null) {
            return source.DynamicOrderByDescending(keySelector2);
          }

          break;

        case DateType.DueDate:
          if (keySelector3 != null) {
            return source.DynamicOrderByDescending(keySelector3);
          }

          break;
      }

      return source.DynamicOrderByDescending(keySelector);
    }
    /// <summary>
    /// Gets the document json attrib.
    ///  example: ({ "Name" : "", "Code" : 0 })
    /// </summary>
    /// <typeparam name="T">Document Type VIwModel e.g invoice vmodel</typeparam>
    /// <param name="_type">Type of the.</param>
    /// <returns>JSON obj for UI document</returns>
    public static object ToJsonDocument<T>(DocumentTypes _type) {
      // Types without a case return a bare object with no properties.
      object _returnValue = new object();

      switch (_type) {
        case DocumentTypes.Quotation:
          // Builds a default instance, with an empty Contact for CustomerName, only to produce the
          // field shape.
          var dumQuotaion = new Quotation { Contact = new Contact() };
          _returnValue = new { Id = dumQuotaion.Id, PublishedOn = dumQuotaion.PublishedOn, InvoiceNumber = dumQuotaion.DocumentSerial, CustomerName = dumQuotaion.Contact.NameLocal, JobDescription = dumQuotaion.Name, 
            Value = dumQuotaion.Value, Status = dumQuotaion.Status.ToString() };

          break;

        case DocumentTypes.BillingNote:
          var dumBillingNote = new BillingNote { Contact = new Contact() };
          _returnValue = new { Id = dumBillingNote.Id, PublishedOn = dumBillingNote.PublishedOn, InvoiceNumber = dumBillingNote.DocumentSerial, CustomerName = dumBillingNote.Contact.NameLocal, JobDescription = dumBillingNote.Name, 
            Value = dumBillingNote.Value, Status = dumBillingNote.Status.ToString() };

          break;

        case DocumentTypes.Invoice:
          var dumInvoice = new Invoice { Contact = new Contact() };
          // The type parameter T is unused; the shape depends only on _type.
          _returnValue = new { Id = dumInvoice.Id, PublishedOn = dumInvoice.PublishedOn, InvoiceNumber = dumInvoice.DocumentSerial, CustomerName = dumInvoice.Contact.NameLocal, JobDescription = dumInvoice.Name, 
            Value = dumInvoice.Value, Status = dumInvoice.Status.ToString() };

          break;

        case DocumentTypes.PurchaseOrder:
          var dumPO = new PurchaseOrder { Contact = new Contact() };
          _returnValue = new { Id = dumPO.Id, PublishedOn = dumPO.PublishedOn, InvoiceNumber = dumPO.DocumentSerial, CustomerName = dumPO.Contact.NameLocal, JobDescription = dumPO.Name, 
            Value = dumPO.Value, Status = dumPO.Status.ToString() };

          break;
        case DocumentTypes.Purchase:
          var dumPurchase = new Purchase { Contact = new Contact() };
          _returnValue = new { Id = dumPurchase.Id, PublishedOn = dumPurchase.PublishedOn, InvoiceNumber = dumPurchase.DocumentSerial, CustomerName = dumPurchase.Contact.NameLocal, JobDescription = dumPurchase.Name, 
            Value = dumPurchase.Value, Status = dumPurchase.Status.ToString() };
          break;
      }

      return _returnValue;
    }

    /// <summary>
    /// Gets the full months list.
    /// </summary>
    /// <value>
    /// The full months list.
    /// </value>
    public static IEnumerable<Core.ListItem> FullMonthsList {
      get {
        // InvariantInfo.MonthNames has 13 entries, the last empty; only the twelve months are
        // listed.
        return System.Globalization.DateTimeFormatInfo.InvariantInfo.MonthNames.Take(12)
                .Select(
                    (monthName, index) =>
                    new Core.ListItem { Value = (index + 1).ToString(), Text = LblCommon.ResourceManager.GetString(monthName + "Full") });
      }
    }
  }
}
