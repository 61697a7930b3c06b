/*
 * Builds localized document titles for printing, edit screens, navigation, lists and reports from
 * titles the company configures for each language. Every public method starts from GetHeaderText,
 * which reads the thread's UI culture and passes it to _getHeaderText. _getHeaderText picks the
 * Thai or English title stored in CompanyPreferences for the document type. The other methods then
 * decorate that text: GetPrintExportHeader wraps it in resource format strings, GetViewPortHeader
 * adds an icon and a mode verb, GetLabelTextAsHTML shortens long slash-separated titles, and
 * GetReportText adds a report word. CurrentCompany must be non-null, and so must its
 * CompanyPreferences for any document type that has a configured title.
 */
namespace Dallanix.Data.Extensions {
  using System;
  using System.Text;
  using Dallanix.Data.Resources;

  /// <summary>
  /// Header text extensions
  /// </summary>
  public static class DocumentHeaderExtensions {
    /// <summary>
    ///   Gets the document header html fragment for document print and export
    /// </summary>
    /// <param name="CurrentCompany">Current company data</param>
    /// <param name="DocType">Current document type</param>
    /// <param name="Copy">Copy option check</param>
    /// <returns>header text.</returns>
    public static string GetPrintExportHeader(this Company CurrentCompany, DocumentTypes DocType, bool Copy) {
      string _returnValue = "";

      // The plain title is fetched first and each case below only wraps it. Types without a case
      // here, such as the partial and cash invoice types, return the title unwrapped.
      _returnValue = GetHeaderText(CurrentCompany, DocType);

      switch (DocType) {
        case DocumentTypes.PurchaseOrder:
          // Purchase orders, purchases and quotations use the single DocumentHeader format, which
          // has no copy variant, so Copy has no effect for them.
          _returnValue = string.Format(LblAccountingHubShared.DocumentHeader, _returnValue);

          break;
        case DocumentTypes.Purchase:
          _returnValue = string.Format(LblAccountingHubShared.DocumentHeader, _returnValue);

          break;
        case DocumentTypes.Quotation:
          _returnValue = string.Format(LblAccountingHubShared.DocumentHeader, _returnValue);

          break;
        case DocumentTypes.BillingNote:
          // Billing, credit and debit notes use the _NoSetDocument pair of formats, and Copy
          // chooses the copy variant over the original.
          _returnValue = Copy ? string.Format(LblAccountingHubShared.OfficialDocumentHeaderCopy_NoSetDocument, _returnValue) : string.Format(LblAccountingHubShared.OfficialDocumentHeader_NoSetDocument, _returnValue);

          break;

        case DocumentTypes.Receipt:

          // PrintOneInvoice is checked before company type, so a restaurant with that preference
          // gets the _NoSetDocument formats rather than the receipt-specific one.
          if (CurrentCompany.CompanyPreferences.PrintOneInvoice) {
            _returnValue = Copy ? string.Format(LblAccountingHubShared.OfficialDocumentHeaderCopy_NoSetDocument, _returnValue) : string.Format(LblAccountingHubShared.OfficialDocumentHeader_NoSetDocument, _returnValue);
          }

          else if (CurrentCompany.CompanyType == CompanyTypeEnum.Restaurant) { // for restaurant
            _returnValue = Copy ? string.Format(LblAccountingHubShared.OfficialDocumentHeaderCopy, _returnValue) : string.Format(LblAccountingHubShared.OfficialDocumentHeader_Receipt, _returnValue);
          }

          else {
            _returnValue = Copy ? string.Format(LblAccountingHubShared.OfficialDocumentHeaderCopy, _returnValue) : string.Format(LblAccountingHubShared.OfficialDocumentHeader, _returnValue);
          }

          break;

        case DocumentTypes.CreditNote:
          _returnValue = Copy ? string.Format(LblAccountingHubShared.OfficialDocumentHeaderCopy_NoSetDocument, _returnValue) : string.Format(LblAccountingHubShared.OfficialDocumentHeader_NoSetDocument, _returnValue);

          break;
        case DocumentTypes.DebitNote:
          _returnValue = Copy ? string.Format(LblAccountingHubShared.OfficialDocumentHeaderCopy_NoSetDocument, _returnValue) : string.Format(LblAccountingHubShared.OfficialDocumentHeader_NoSetDocument, _returnValue);

          break;

        case DocumentTypes.Invoice:

          // Hotel is tested before PrintOneInvoice, and both branches choose the same formats;
          // only companies matching neither condition reach the two-language handling below.
          if (CurrentCompany.CompanyType == CompanyTypeEnum.Hotel) { // for hotel
            _returnValue = Copy ? string.Format(LblAccountingHubShared.OfficialDocumentHeaderCopy_NoSetDocument, _returnValue) : string.Format(LblAccountingHubShared.OfficialDocumentHeader_NoSetDocument, _returnValue);
          }
          else if (CurrentCompany.CompanyPreferences.PrintOneInvoice) {
            _returnValue = Copy ? string.Format(LblAccountingHubShared.OfficialDocumentHeaderCopy_NoSetDocument, _returnValue) : string.Format(LblAccountingHubShared.OfficialDocumentHeader_NoSetDocument, _returnValue);
          }
          else {
            // A title with two or more slashes, for example "Invoice/Tax Invoice/Receipt", splits
            // into 3 parts and counts as a multi-language title.
            var InTwoLanguage = false;
            if (_returnValue.Split('/').Length > 2) {
              InTwoLanguage = true;
            }

            if (CurrentCompany.CompanyType == CompanyTypeEnum.Restaurant) { // for restaurant
              if (DocType == DocumentTypes.Receipt) {
                _returnValue = Copy ? string.Format(LblAccountingHubShared.OfficialDocumentHeaderCopy, _returnValue) : string.Format(LblAccountingHubShared.OfficialDocumentHeader_Receipt, _returnValue);
              }
              else {
                _returnValue = Copy ? string.Format(LblAccountingHubShared.OfficialDocumentHeaderCopy, _returnValue) : string.Format(LblAccountingHubShared.OfficialDocumentHeader, _returnValue);
              }
            }
            else {
              _returnValue = Copy ? string.Format(LblAccountingHubShared.OfficialDocumentHeaderCopy, _returnValue) : string.Format(LblAccountingHubShared.OfficialDocumentHeader, _returnValue);
            }

            // The replacement only changes anything if the chosen format string contains the
            // "invoice-title" class; it then adds the "small" class next to it.
            if (InTwoLanguage) {
              _returnValue = _returnValue.Replace("invoice-title", "invoice-title small");
            }
          }

          break;
      }

      return _returnValue;
    }

    /// <summary>
    ///   Gets the middle header text for create, update document.
    /// </summary>
    /// <param name="CurrentCompany">Current company data</param>
    /// <param name="DocType">Current document type</param>
    /// <param name="_mode">Viewport mode</param>
    /// <returns>header text.</returns>
    public static string GetViewPortHeader(this Company CurrentCompany, DocumentTypes DocType, CreateUpdateMode _mode) {
      string _returnValue = "";

      _returnValue = GetHeaderText(CurrentCompany, DocType);


      // Invoice, receipt, credit note and debit note share the fl-invoice icon, and both purchase
      // types share fl-purchaseorder. Other types get an icon class built from the lower-cased
      // enum name, so BillingNote gives "fl-billingnote". The mode verb is looked up by the mode's
      // enum name, and a missing resource gives null, which joins as an empty string.
      if (DocType == DocumentTypes.Invoice || DocType == DocumentTypes.Receipt || DocType == DocumentTypes.CreditNote || DocType == DocumentTypes.DebitNote) {
        return "<i class='fl-invoice'></i> " + LblAccountingHubShared.ResourceManager.GetString(_mode.ToString()) + " " + _returnValue;
      }
      else if (DocType == DocumentTypes.PurchaseOrder || DocType == DocumentTypes.Purchase) {
        return "<i class='fl-purchaseorder'></i> " + LblAccountingHubShared.ResourceManager.GetString(_mode.ToString()) + " " + _returnValue;
      }

      return "<i class='fl-" + DocType.ToString().ToLower() + "'></i> " + LblAccountingHubShared.ResourceManager.GetString(_mode.ToString()) + " " + _returnValue;
    }

    /// <summary>
    ///   Gets the default header text (no html) for the current document type
    /// </summary>
    /// <param name="DocType">Current document type</param>
    /// <param name="CurrentCompany">Current company data</param>
    /// <returns>header text.</returns>
    public static string GetHeaderText(this Company CurrentCompany, DocumentTypes DocType) {
      // The two-letter language name is upper-cased and then parsed case-insensitively into
      // CultureType. Enum.Parse throws ArgumentException when no member name matches, so an
      // unsupported UI language fails here instead of falling back to a default.
      CultureType _culture = (CultureType)Enum.Parse(typeof(CultureType), System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper(), true);
      return _getHeaderText(CurrentCompany, DocType, _culture);
    }


    /// <summary>
    /// GetHeaderText is the wrapper that reads the thread culture; this variant takes the culture
    /// as an argument.
    /// </summary>
    internal static string _getHeaderText(this Company CurrentCompany, DocumentTypes DocType, CultureType _culture) {
      string _returnValue = "";
      CompanyPreferences _Config = CurrentCompany.CompanyPreferences;

      // Thai selects each type's TH title and any other culture selects its EN title. Document
      // types not listed here return an empty string.
      switch (DocType) {
        case DocumentTypes.PurchaseOrder:
          _returnValue = _culture == CultureType.Thai ? _Config.PurchaseOrderTitleTH : _Config.PurchaseOrderTitleEN;

          break;
        case DocumentTypes.Purchase:
          _returnValue = _culture == CultureType.Thai ? _Config.PurchaseTitleTH : _Config.PurchaseTitleEN;

          break;
        case DocumentTypes.Quotation:
          _returnValue = _culture == CultureType.Thai ? _Config.QuotationTitleTH : _Config.QuotationTitleEN;

          break;
        case DocumentTypes.BillingNote:
          _returnValue = _culture == CultureType.Thai ? _Config.BillingNoteTitleTH : _Config.BillingNoteTitleEN;

          break;
        // Partial billing notes reuse the billing note title and add the localized Partial label
        // in parentheses. For example, they give "Billing Note (Partial)" when the title is
        // "Billing Note" and the label is "Partial".
        case DocumentTypes.BillingNotePartial:
          _returnValue = _culture == CultureType.Thai ? _Config.BillingNoteTitleTH : _Config.BillingNoteTitleEN;
          _returnValue += " (" + LblAccountingHubShared.Partial + ")";

          break;

        case DocumentTypes.Receipt:
          _returnValue = _culture == CultureType.Thai ? _Config.ReceiptTitleTH : _Config.ReceiptTitleEN;

          break;

        case DocumentTypes.Invoice:
          _returnValue = _culture == CultureType.Thai ? _Config.InvoiceTitleTH : _Config.InvoiceTitleEN;

          break;

        // Partial invoices follow the same pattern, appending the Partial label to the configured
        // invoice title.
        case DocumentTypes.InvoicePartial:
          _returnValue = _culture == CultureType.Thai ? _Config.InvoiceTitleTH : _Config.InvoiceTitleEN;
          _returnValue += " (" + LblAccountingHubShared.Partial + ")";

          break;

        case DocumentTypes.CreditNote:
          _returnValue = _culture == CultureType.Thai ? _Config.CreditNoteTitleTH : _Config.CreditNoteTitleEN;

          break;

        case DocumentTypes.DebitNote:
          _returnValue = _culture == CultureType.Thai ? _Config.DebitNoteTitleTH : _Config.DebitNoteTitleEN;

          break;

        case DocumentTypes.CashInvoice:
          _returnValue = _culture == CultureType.Thai ? _Config.CashInvoiceTitleTH : _Config.CashInvoiceTitleEN;

          break;
      }

      return _returnValue;
    }

    /// <summary>
    /// Get Navigation header text
    /// </summary>
    /// <param name="CurrentCompany"></param>
    /// <param name="DocType"></param>
    /// <returns></returns>
    public static string GetNavigationMenuText(this Company CurrentCompany, DocumentTypes DocType) {
      // The navigation text is the plain header text, with no markup added.
      return CurrentCompany.GetHeaderText(DocType);
    }

    /// <summary>
    /// Gets the label text for list and tab display as HTML compatible
    /// ex if the name is longer then 2/3 of credit note and debit note, 
    /// the name will be shorted as ใบ/refin...
    /// </summary>
    /// <param name="CurrentCompany"></param>
    /// <param name="DocType"></param>
    /// <returns></returns>
    public static string GetLabelTextAsHTML(this Company CurrentCompany, DocumentTypes DocType) {
      string _returnValue = "";
      _returnValue = CurrentCompany.GetHeaderText(DocType);
      // A title with at least two slashes is cut to its first two segments plus "...", and the
      // span's title attribute holds the whole text. For example, "A/B/C" shows "A/B..." and gives
      // "A/B/C" on hover. Titles with fewer slashes are returned unchanged.
      if (_returnValue.Split('/').Length > 2) {
        string[] ArrayOfText = _returnValue.Split('/');
        // The title is HTML-encoded, so a quote or '<' in a configured title stays text.
        _returnValue = "<span title='" + System.Net.WebUtility.HtmlEncode(_returnValue) + "'>" + System.Net.WebUtility.HtmlEncode(ArrayOfText[0] + "/" + ArrayOfText[1]) + "...</span>";
      }
      return _returnValue;
    }

    /// <summary>
    /// Gets the header text for report, ex. if the doctype = Invoice, __CompanyType = Hotel, company language = Thai, then returned text would soemthing like "ใบแจ้งหนี้ใบเสร็จรับเงิน(พักลูกค้า) Report".
    /// </summary>
    /// <param name="CurrentCompany"></param>
    /// <param name="DocType"></param>
    /// <returns></returns>
    public static string GetReportText(this Company CurrentCompany, DocumentTypes DocType) {
      // The culture is parsed again here, with the same rules as GetHeaderText, to choose the
      // report wording.
      CultureType _culture = (CultureType)Enum.Parse(typeof(CultureType), System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper(), true);
      string _returnValue = "";
      _returnValue = CurrentCompany.GetHeaderText(DocType);

      // Any culture other than Thai appends " Report" to the title, while Thai puts a fixed Thai
      // word before it with no space.
      if (_culture != CultureType.Thai) {
        return _returnValue + " Report";
      }
      else {
        return "รายงาน" + _returnValue;
      }
    }
  }
}
