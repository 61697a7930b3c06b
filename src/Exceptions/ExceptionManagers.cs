namespace Dallanix.Data.Exceptions {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Security;
  using System.Text;

  /// <summary>
  /// Exception for inventory 
  /// </summary>
  public class FlowInventoryException : Exception {
    /// <summary>
    /// Gets or sets the code.
    /// </summary>
    /// <value>
    /// The code.
    /// </value>
    public InventoryExceptionCode Code { get; set; }
    
    /// <summary>
    /// Initializes a new instance of the <see cref="FlowInventoryException"/> class.
    /// </summary>
    public FlowInventoryException() : base() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowInventoryException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    public FlowInventoryException(string message)
      : base(message) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowInventoryException"/> class.
    /// </summary>
    /// <param name="code">The code.</param>
    /// <param name="message">The message.</param>
    public FlowInventoryException(InventoryExceptionCode code, string message)
      : base(code.ToString() + ": " + message) {
        // The message is prefixed with the code name, so Message always starts with "Code: ".
        this.Code = code;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowInventoryException"/> class.
    /// </summary>
    /// <param name="code"></param>
    /// <param name="productItems"></param>
    public FlowInventoryException(InventoryExceptionCode code, List<Models.Mongo.ProductItem> productItems)
      : base(code.ToString() + ": " + string.Join(", ", productItems.Select(p => p.Name))) {
        this.Code = code;
    }
  }

  /// <summary>
  /// Exception for the permission
  /// </summary>
  public class FlowPermissionException : Exception {
    /// <summary>
    /// Gets or sets the code.
    /// </summary>
    /// <value>
    /// The code.
    /// </value>
    public PermissionExceptionCode Code { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowPermissionException"/> class.
    /// </summary>
    public FlowPermissionException() : base() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowPermissionException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    public FlowPermissionException(string message)
      : base(message) {
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="FlowPermissionException"/> class.
    /// </summary>
    /// <param name="code">The code.</param>
    public FlowPermissionException(PermissionExceptionCode code)
      : base(code.ToString() + ": " + Resources.LblError.ResourceManager.GetString(code.ToString())) {
      this.Code = code;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowPermissionException"/> class.
    /// </summary>
    /// <param name="code">The code.</param>
    /// <param name="message">The message.</param>
    public FlowPermissionException(PermissionExceptionCode code, string message)
      : base(code.ToString() + ": " + message) {
      this.Code = code;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowPermissionException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="innerException">The inner exception.</param>
    public FlowPermissionException(string message, Exception innerException)
      : base(message, innerException) {

    }
  }

  /// <summary>
  /// Flow exception during database operation 
  /// </summary>
  public class FlowDataException : Exception {
    /// <summary>
    /// Gets or sets the code.
    /// </summary>
    /// <value>
    /// The code.
    /// </value>
    public int Code { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    /// <value>
    /// The type.
    /// </value>
    public MessageTypes Type { get; set; }

    /// <summary>
    /// Set by the constructors that take an object.
    /// </summary>
    public object ErrorObject { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowDataException"/> class.
    /// </summary>
    public FlowDataException() : base() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowDataException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    public FlowDataException(string message)
      : base(message) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowDataException"/> class.
    /// </summary>
    /// <param name="code">The code.</param>
    /// <param name="message">The message.</param>
    public FlowDataException(DataExceptionCode code, string message)
      : base(code.ToString() + ": " + message) {
      // Code holds the integer value of whichever code enum was passed, so values from different
      // enums can coincide.
      Code = (int)code;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowDataException"/> class.
    /// </summary>
    /// <param name="code">The code.</param>
    /// <param name="message">The message.</param>
    public FlowDataException(InventoryExceptionCode code, string message)
      : base(code.ToString() + ": " + message) {
      Code = (int)code;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowDataException"/> class.
    /// </summary>
    /// <param name="code">The code.</param>
    /// <param name="message">The message.</param>
    public FlowDataException(DataExceptionCode code, string message, Exception ex)
      : base(code.ToString() + ": " + message, ex) {
      Code = (int)code;
    }

    public FlowDataException(DataExceptionCode code)
      : base(code.ToString()) {
      Code = (int)code;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowDataException"/> class.
    /// </summary>
    /// <param name="code">The code.</param>
    public FlowDataException(BankExceptionCode code)
        : base(code.ToString() + ": " + Resources.LblError.ResourceManager.GetString(code.ToString())) {
      Code = (int)code;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowDataException"/> class.
    /// </summary>
    /// <param name="code">The code.</param>
    /// <param name="message">The message.</param>
    public FlowDataException(BankExceptionCode code, string message)
        : base(code.ToString() + ": " + Resources.LblError.ResourceManager.GetString(code.ToString()) + "\n" + message) {
      Code = (int)code;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowDataException"/> class.
    /// </summary>
    /// <param name="code">The code.</param>
    /// <param name="message">The message.</param>
    public FlowDataException(MessageTypes type, InventoryExceptionCode code, string message)
      : base(message) {
        Code = (int)code;
        Type = type;
    }

    public FlowDataException(InventoryExceptionCode code, string message, object obj)
      : base(code.ToString() + ": " + message) {
      Code = (int)code;
      ErrorObject = obj;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowDataException"/> class.
    /// </summary>
    /// <param name="code">The code.</param>
    /// <param name="message">The message.</param>
    public FlowDataException(MessageTypes type, KBankPushToPayExceptionCode code, string message, object obj)
      : base(message) {
      Code = (int)code;
      Type = type;
      ErrorObject = obj;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowDataException"/> class.
    /// </summary>
    /// <param name="code">The code.</param>
    /// <param name="message">The message.</param>
    public FlowDataException(MessageTypes type, KBankPushToPayExceptionCode code, string message)
        : base(message) {
      Code = (int)code;
      Type = type;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowDataException"/> class.
    /// </summary>
    /// <param name="code">The code.</param>
    /// <param name="message">The message.</param>
    public FlowDataException(FlowAdvanceExceptionCode code, MessageTypes type, string message, Exception ex = null)
        : base(code.ToString() + ": " + message, ex) {
      Code = (int)code;
      Type = type;
    }
  }
}
