/*
 * Defines the protobuf-net message contracts for password changes, client log entries, sub-account
 * create, update, deposit, delete and list, allocation updates, log listing, balance operations
 * and a flat analytics record. Each class only holds mutable values; protobuf-net reads the
 * ProtoMember attributes to map each property to a field number, and the serializer does all
 * encoding and decoding. Every response class except ResponseListMatLog nests an outcome enum
 * whose members start at 1, so a new object's outcome field holds 0 until it is assigned. Every
 * class keeps a private extensionObject through IExtensible, so fields with tags it does not
 * declare survive being read and written back. Collections are get-only lists created once, and
 * the deserializer appends into them.
 */
using System.Collections.Generic;


using System.ComponentModel;

using ProtoBuf;

namespace com.solralio.tradeplatform.commons.protobufs
{
	/// <summary>
	/// Single-field reply carrying an outcome code at tag 1. Worked bytes: response =
	/// PASSWORD_CHANGED_OK encodes as key 0x08 (field 1 shifted left 3, OR wire type 0 for varint)
	/// followed by 0x05.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseChangePassword")]
	  public class ResponseChangePassword : global::ProtoBuf.IExtensible
	  {
		

		/// <summary>
		/// Parameterless constructor that protobuf-net uses to create an instance before filling
		/// its fields.
		/// </summary>
		public ResponseChangePassword() {}
		


		

		/// <summary>
		/// Starts at 0, which matches no member of ResponseChangePasswordType, so response has to
		/// be assigned before the message is sent.
		/// </summary>
		private ResponseChangePassword.ResponseChangePasswordType _response;
		/// <summary>
		/// IsRequired makes protobuf-net write the field even when it holds the type default, and
		/// TwosComplement sends the enum's number as a plain varint. Tag 1 is the field's identity
		/// on the wire; renumbering it breaks reading messages from the other side.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"response", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponseChangePassword.ResponseChangePasswordType response
		{
			get { return _response; }
			set { _response = value; }
		}
		/// <summary>
		/// Holds data for tags this class does not declare; it stays null until the serializer
		/// meets such a field or an extension is requested with createIfMissing set.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit IExtensible member; Extensible.GetExtensionObject creates the store through the
		/// ref field only when createIfMissing is true, otherwise it returns what is already there.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }



  	/// <summary>
  	/// Outcome codes. The Value in each ProtoEnum is the number sent on the wire and Name is the
  	/// schema name, so both must stay aligned with the peer's definition.
  	/// </summary>
  	[global::ProtoBuf.ProtoContract(Name=@"ResponseChangePasswordType")]
		public enum ResponseChangePasswordType
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=1)]
			ERROR = 1,
			
			[global::ProtoBuf.ProtoEnum(Name=@"OLD_PASSWORD_INCORRECT", Value=2)]
			OLD_PASSWORD_INCORRECT = 2,
			
			[global::ProtoBuf.ProtoEnum(Name=@"LOGIN_INCORRECT", Value=3)]
			LOGIN_INCORRECT = 3,
			
			[global::ProtoBuf.ProtoEnum(Name=@"NEW_PASSWORD_INVALID", Value=4)]
			NEW_PASSWORD_INVALID = 4,
			
			[global::ProtoBuf.ProtoEnum(Name=@"PASSWORD_CHANGED_OK", Value=5)]
			PASSWORD_CHANGED_OK = 5,
            
		}
  	
	}
  /// <summary>
  /// Carries one text entry at tag 1, written as a length-prefixed UTF-8 string.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"RequestPutClientLogEntry")]
	  public class RequestPutClientLogEntry : global::ProtoBuf.IExtensible
	  {
		

		public RequestPutClientLogEntry() {}
		


		

		/// <summary>
		/// Nothing initializes this field, so entry is null on a new object; assign it before
		/// sending, since the member is marked required.
		/// </summary>
		private string _entry;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"entry", DataFormat = global::ProtoBuf.DataFormat.Default)]
          public string entry
		{
			get { return _entry; }
			set { _entry = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Reply with a two-value outcome enum, laid out like the other single-enum responses: a
	/// required varint at tag 1.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponsePutClientLogEntry")]
	  public class ResponsePutClientLogEntry : global::ProtoBuf.IExtensible
	  {
		

		public ResponsePutClientLogEntry() {}
		


		

		private ResponsePutClientLogEntry.ResponsePutClientLogEntryType _response;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"response", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponsePutClientLogEntry.ResponsePutClientLogEntryType response
		{
			get { return _response; }
			set { _response = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

  	[global::ProtoBuf.ProtoContract(Name=@"ResponsePutClientLogEntryType")]
		public enum ResponsePutClientLogEntryType
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=1)]
			ERROR = 1,
			
			[global::ProtoBuf.ProtoEnum(Name=@"ENTRY_WRITTEN", Value=2)]
			ENTRY_WRITTEN = 2,
		}
	}

	/// <summary>
	/// Both fields are optional. protobuf-net omits a field whose value equals its DefaultValue,
	/// and the reader then keeps the field initializer; for example deposit = 0 with description =
	/// "" gives an empty message body, which reads back as the same two values.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"RequestCreateSubAccount")]
	  public class RequestCreateSubAccount : global::ProtoBuf.IExtensible
	  {
		

		public RequestCreateSubAccount() {}
		
		/// <summary>
		/// The initializer matches DefaultValue(""). If the two differed, an empty description
		/// would be skipped on write and would read back as the initializer instead.
		/// </summary>
		private string _description = "";
		private long _deposit;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string description
		{
			get { return _description; }
			set { _description = value; }
		}
        
        /// <summary>
        /// Two's-complement varint: a deposit of 300 takes two bytes (0xAC 0x02), while any
        /// negative value takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"deposit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
		public long deposit
		{
			get { return _deposit; }
			set { _deposit = value; }
		}
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
  }
  
	/// <summary>
	/// Reply carrying an outcome at tag 1, a required id at tag 2 and an optional AccountInfo at
	/// tag 3.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseCreateSubAccount")]
	  public class ResponseCreateSubAccount : global::ProtoBuf.IExtensible
	  {
		

		public ResponseCreateSubAccount() {}
		
		
		private ResponseCreateSubAccount.ResponseCreateSubAccountType _response;
		/// <summary>
		/// Required, so it is always written, even as 0 when it was never assigned.
		/// </summary>
		private long _sub_account_id;
		/// <summary>
		/// Null by default; with DefaultValue(null) the serializer leaves tag 3 out when no object
		/// is attached, and readers then see null.
		/// </summary>
		private AccountInfo _sub_account = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"response", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponseCreateSubAccount.ResponseCreateSubAccountType response
		{
			get { return _response; }
			set { _response = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sub_account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long sub_account_id
		{
			get { return _sub_account_id; }
			set { _sub_account_id = value; }
		}
		/// <summary>
		/// Nested message, written length-delimited: key 0x1A (3 shifted left 3, OR wire type 2),
		/// then the byte length, then AccountInfo's own fields.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sub_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
		public AccountInfo sub_account
		{
			get { return _sub_account; }
			set { _sub_account = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

  	[global::ProtoBuf.ProtoContract(Name=@"ResponseCreateSubAccountType")]
		public enum ResponseCreateSubAccountType
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=1)]
			ERROR = 1,
			
			[global::ProtoBuf.ProtoEnum(Name=@"ACCOUNT_CREATED", Value=2)]
			ACCOUNT_CREATED = 2,
		}
	}

  /// <summary>
  /// Targets a sub-account by its required sub_account_id at tag 1 and carries an optional
  /// description at tag 2.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"RequestUpdateSubAccount")]
	  public class RequestUpdateSubAccount : global::ProtoBuf.IExtensible
	  {
		

		public RequestUpdateSubAccount() {}
		
		private long _sub_account_id;
		/// <summary>
		/// The empty string is the default, so an empty description is not sent at all, and a
		/// reader cannot tell an empty value from an absent one.
		/// </summary>
		private string _description = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sub_account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long sub_account_id
		{
			get { return _sub_account_id; }
			set { _sub_account_id = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string description
		{
			get { return _description; }
			set { _description = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Reply with an outcome at tag 1 and an optional AccountInfo at tag 3.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseUpdateSubAccount")]
	  public class ResponseUpdateSubAccount : global::ProtoBuf.IExtensible
	  {
		

		public ResponseUpdateSubAccount() {}
		
		
		private ResponseUpdateSubAccount.ResponseUpdateSubAccountType _response;
		private AccountInfo _sub_account = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"response", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponseUpdateSubAccount.ResponseUpdateSubAccountType response
		{
			get { return _response; }
			set { _response = value; }
		}
		/// <summary>
		/// Tag 3, not 2: this message declares no tag 2, and the number has to stay 3 to match the
		/// peer whatever order the members are declared in.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sub_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
		public AccountInfo sub_account
		{
			get { return _sub_account; }
			set { _sub_account = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

  	[global::ProtoBuf.ProtoContract(Name=@"ResponseUpdateSubAccountType")]
		public enum ResponseUpdateSubAccountType
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=1)]
			ERROR = 1,
			
			[global::ProtoBuf.ProtoEnum(Name=@"ACCOUNT_UPDATED", Value=2)]
			ACCOUNT_UPDATED = 2,
		}
	}

  /// <summary>
  /// Both the target id and the volume are required, so both are written even when 0.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"RequestDepositSubAccount")]
	  public class RequestDepositSubAccount : global::ProtoBuf.IExtensible
	  {
		

		public RequestDepositSubAccount() {}
		
		private long _sub_account_id;
		/// <summary>
		/// Nothing in this class limits the sign; the serializer accepts a negative volume and
		/// writes it as a ten-byte varint.
		/// </summary>
		private long _volume;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sub_account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long sub_account_id
		{
			get { return _sub_account_id; }
			set { _sub_account_id = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long volume
		{
			get { return _volume; }
			set { _volume = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Reply with a single required two-value outcome at tag 1.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseDepositSubAccount")]
	  public class ResponseDepositSubAccount : global::ProtoBuf.IExtensible
	  {
		

		public ResponseDepositSubAccount() {}
		
		
		private ResponseDepositSubAccount.ResponseDepositSubAccountType _response;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"response", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponseDepositSubAccount.ResponseDepositSubAccountType response
		{
			get { return _response; }
			set { _response = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

  	[global::ProtoBuf.ProtoContract(Name=@"ResponseDepositSubAccountType")]
		public enum ResponseDepositSubAccountType
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=1)]
			ERROR = 1,
			
			[global::ProtoBuf.ProtoEnum(Name=@"DEPOSITED", Value=2)]
			DEPOSITED = 2,
		}
	}

  /// <summary>
  /// Carries only the required id of the sub-account, as a varint at tag 1.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"RequestDeleteSubAccount")]
	  public class RequestDeleteSubAccount : global::ProtoBuf.IExtensible
	  {
		

		public RequestDeleteSubAccount() {}
		
		private long _sub_account_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sub_account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long sub_account_id
		{
			get { return _sub_account_id; }
			set { _sub_account_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Reply with a single required two-value outcome at tag 1.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseDeleteSubAccount")]
	  public class ResponseDeleteSubAccount : global::ProtoBuf.IExtensible
	  {
		

		public ResponseDeleteSubAccount() {}
		
		
		private ResponseDeleteSubAccount.ResponseDeleteSubAccountType _response;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"response", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponseDeleteSubAccount.ResponseDeleteSubAccountType response
		{
			get { return _response; }
			set { _response = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

  	[global::ProtoBuf.ProtoContract(Name=@"ResponseDeleteSubAccountType")]
		public enum ResponseDeleteSubAccountType
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=1)]
			ERROR = 1,
			
			[global::ProtoBuf.ProtoEnum(Name=@"DELETED", Value=2)]
			DELETED = 2,
		}
	}

	/// <summary>
	/// Reply holding an outcome at tag 1 and a repeated AccountInfo field at tag 2; when the list
	/// is empty, nothing is written for tag 2.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseListSubAccounts")]
	  public class ResponseListSubAccounts : global::ProtoBuf.IExtensible
	  {
		

		public ResponseListSubAccounts() {}
		
		
		private ResponseListSubAccounts.ResponseListSubAccountsType _response;
		/// <summary>
		/// Readonly and created here, so sub_accounts is never null; callers add items rather than
		/// replace the list, and protobuf-net appends decoded items into this same instance.
		/// </summary>
		private readonly List<AccountInfo> _sub_accounts = new List<AccountInfo>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"response", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponseListSubAccounts.ResponseListSubAccountsType response
		{
			get { return _response; }
			set { _response = value; }
		}
		/// <summary>
		/// No IsRequired, since a repeated field has no single default. Each element is written as
		/// its own tag-2 record, so three accounts produce three length-delimited records in list
		/// order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"sub_accounts", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<AccountInfo> sub_accounts
		{
			get { return _sub_accounts; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

  	[global::ProtoBuf.ProtoContract(Name=@"ResponseListSubAccountsType")]
		public enum ResponseListSubAccountsType
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=1)]
			ERROR = 1,
			
			[global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=2)]
			SUCCESS = 2,
		}
	}
	/// <summary>
	/// One element of RequestUpdateAllocationAndSubAccounts.subaccounts_to_update, made of an id, a
	/// required flag and an optional long.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"SubAccountUpdateInfo")]
	  public class SubAccountUpdateInfo : global::ProtoBuf.IExtensible
	  {
		

		public SubAccountUpdateInfo() {}
		
		private long _sub_account_id;
		/// <summary>
		/// Required bool, encoded as varint 0 or 1 and written even when false.
		/// </summary>
		private bool _enabled;
		/// <summary>
		/// Optional with default 0, so a zero value is omitted on write and reads back as 0.
		/// </summary>
		private long _percent_or_lot;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sub_account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long sub_account_id
		{
			get { return _sub_account_id; }
			set { _sub_account_id = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"enabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"percent_or_lot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(long))]
		public long percent_or_lot
		{
			get { return _percent_or_lot; }
			set { _percent_or_lot = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Request made of a required allocation type, a list of per-sub-account updates and three
	/// optional flags.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"RequestUpdateAllocationAndSubAccounts")]
	  public class RequestUpdateAllocationAndSubAccounts : global::ProtoBuf.IExtensible
	  {
		

		public RequestUpdateAllocationAndSubAccounts() {}
		
		/// <summary>
		/// Required enum-typed field, sent as a varint of its numeric value and written even when
		/// it holds 0.
		/// </summary>
		private SubAccountAllocationType _allocation_type;
		
		private readonly List<SubAccountUpdateInfo> _subaccounts_to_update = new List<SubAccountUpdateInfo>();
		/// <summary>
		/// The three flags start false, matching DefaultValue(default(bool)), so only true values
		/// go on the wire; with all three false the message carries just tag 1 and any list
		/// records.
		/// </summary>
		private bool _precise_mode = default(bool);
		private bool _enforce_full_allocation = default(bool);
		private bool _prohibit_sub_account_close_positions = default(bool);
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"allocation_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public SubAccountAllocationType allocation_type
		{
			get { return _allocation_type; }
			set { _allocation_type = value; }
		}
		/// <summary>
		/// Repeated field at tag 2; each SubAccountUpdateInfo becomes a separate length-delimited
		/// record, and the get-only list is filled in place on read.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"subaccounts_to_update", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<SubAccountUpdateInfo> subaccounts_to_update
		{
			get { return _subaccounts_to_update; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"precise_mode", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(default(bool))]
		public bool precise_mode
		{
			get { return _precise_mode; }
			set { _precise_mode = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"enforce_full_allocation", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(default(bool))]
		public bool enforce_full_allocation
		{
			get { return _enforce_full_allocation; }
			set { _enforce_full_allocation = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"prohibit_sub_account_close_positions", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(default(bool))]
		public bool prohibit_sub_account_close_positions
		{
			get { return _prohibit_sub_account_close_positions; }
			set { _prohibit_sub_account_close_positions = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Same shape as ResponseListSubAccounts: an outcome at tag 1 and a repeated AccountInfo field
	/// at tag 2.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseUpdateAllocationAndSubAccounts")]
	  public class ResponseUpdateAllocationAndSubAccounts : global::ProtoBuf.IExtensible
	  {
		

		public ResponseUpdateAllocationAndSubAccounts() {}
		
		
		private ResponseUpdateAllocationAndSubAccounts.ResponseUpdateAllocationAndSubAccountsType _response;
		/// <summary>
		/// Created once and readonly, so the property never returns null and decoded items are
		/// appended to this instance.
		/// </summary>
		private readonly List<AccountInfo> _sub_accounts = new List<AccountInfo>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"response", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponseUpdateAllocationAndSubAccounts.ResponseUpdateAllocationAndSubAccountsType response
		{
			get { return _response; }
			set { _response = value; }
		}
		[global::ProtoBuf.ProtoMember(2, Name=@"sub_accounts", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<AccountInfo> sub_accounts
		{
			get { return _sub_accounts; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

  	[global::ProtoBuf.ProtoContract(Name=@"ResponseUpdateAllocationAndSubAccountsType")]
		public enum ResponseUpdateAllocationAndSubAccountsType
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=1)]
			ERROR = 1,
			
			[global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=2)]
			SUCCESS = 2,
		}
	}
	/// <summary>
	/// One log record with id, timestamp and message at tags 1 to 3, all required.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"MatLogEntry")]
	  public class MatLogEntry : global::ProtoBuf.IExtensible
	  {
		

		public MatLogEntry() {}
		
		private long _log_id;
		private long _timestamp;
		/// <summary>
		/// Starts null; assign it before sending, since the member is required.
		/// </summary>
		private string _message;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"log_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long log_id
		{
			get { return _log_id; }
			set { _log_id = value; }
		}
        /// <summary>
        /// Plain long varint; this class sets no unit or range for the value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
          public string message
		{
			get { return _message; }
			set { _message = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Query with two optional bounds and a required count. Its tags start at 2, so this message
	/// declares no tag 1.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"RequestListMatLog")]
	  public class RequestListMatLog : global::ProtoBuf.IExtensible
	  {
		

		public RequestListMatLog() {}
		
		/// <summary>
		/// Both bounds default to 0 and a zero bound is not sent, so a reader cannot tell an
		/// explicit 0 from an omitted bound.
		/// </summary>
		private long _from_timestamp;
		private long _to_timestamp;
		/// <summary>
		/// Required, so it is always written, even as 0.
		/// </summary>
		private long _max_count;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"from_timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(long))]
		public long from_timestamp
		{
			get { return _from_timestamp; }
			set { _from_timestamp = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"to_timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(long))]
		public long to_timestamp
		{
			get { return _to_timestamp; }
			set { _to_timestamp = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"max_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long max_count
		{
			get { return _max_count; }
			set { _max_count = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The one response here without an outcome enum: it holds only a repeated MatLogEntry at tag
	/// 1, so an empty list with no extension data serializes to zero bytes.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseListMatLog")]
	  public class ResponseListMatLog : global::ProtoBuf.IExtensible
	  {
		

		public ResponseListMatLog() {}
		
		
        /// <summary>
        /// Readonly list created here; the deserializer adds each decoded entry to it in wire
        /// order.
        /// </summary>
        private readonly List<MatLogEntry> _mat_log_entries = new List<MatLogEntry>();
        [global::ProtoBuf.ProtoMember(1, Name = @"mat_log_entries", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<MatLogEntry> mat_log_entries
        {
            get { return _mat_log_entries; }
        }
        private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Request with an optional amount at tag 1 and an optional text at tag 2. The fields are
	/// declared in a different order than their tags; protobuf-net writes members in tag order, so
	/// declaration order has no effect on the bytes.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"RequestBalanceOperation")]
	  public class RequestBalanceOperation : global::ProtoBuf.IExtensible
	  {
		

		public RequestBalanceOperation() {}
		
		private string _payment_address = "";
		/// <summary>
		/// A zero amount is omitted on write and reads back as 0; a negative amount is written as a
		/// ten-byte varint.
		/// </summary>
		private long _amount;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(long))]
		public long amount
		{
			get { return _amount; }
			set { _amount = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"payment_address", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string payment_address
		{
			get { return _payment_address; }
			set { _payment_address = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Reply with the outcome at tag 1, here named type rather than response, plus an optional
	/// info_string at tag 2.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseBalanceOperation")]
	  public class ResponseBalanceOperation : global::ProtoBuf.IExtensible
	  {
		

		public ResponseBalanceOperation() {}
		
		private ResponseBalanceOperation.ResponseBalanceOperationType _type;
		/// <summary>
		/// The empty string is the default, so an empty info_string is not written and reads back
		/// as "".
		/// </summary>
		private string _info_string = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponseBalanceOperation.ResponseBalanceOperationType type
		{
			get { return _type; }
			set { _type = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"info_string", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string info_string
		{
			get { return _info_string; }
			set { _info_string = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

  	/// <summary>
  	/// Outcome codes sent as varints 1 and 2; 0 has no member, so type must be assigned before
  	/// sending.
  	/// </summary>
  	[global::ProtoBuf.ProtoContract(Name=@"ResponseBalanceOperationType")]
		public enum ResponseBalanceOperationType
		{
			
            [global::ProtoBuf.ProtoEnum(Name = @"ERROR", Value = 1)]
            ERROR = 1,
			
			[global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=2)]
			SUCCESS = 2,
		}
	}
	/// <summary>
	/// A flat record of nine optional fields. Every field starts at "" or 0 and carries a matching
	/// DefaultValue, so only non-default values are sent, and a new object serializes to an empty
	/// body.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"AutochartistAnalyticsInfo")]
	  public class AutochartistAnalyticsInfo : global::ProtoBuf.IExtensible
	  {
		

		public AutochartistAnalyticsInfo() {}
		
		private string _symbol = "";
		private string _symbol_kind = "";
		/// <summary>
		/// period_seconds, direction, time_ago and identified are all long varints with default 0;
		/// after a round trip a 0 in any of them cannot be told apart from an absent field.
		/// </summary>
		private long _period_seconds;
		private long _direction;
		private string _pattern = "";
		private string _chart_image_url = "";
		private long _time_ago;
		private long _identified;
		private string _display_interval = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string symbol
		{
			get { return _symbol; }
			set { _symbol = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"symbol_kind", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string symbol_kind
		{
			get { return _symbol_kind; }
			set { _symbol_kind = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"period_seconds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(long))]
		public long period_seconds
		{
			get { return _period_seconds; }
			set { _period_seconds = value; }
		}
		/// <summary>
		/// No enum constrains direction; any long is accepted, and a negative value takes ten bytes
		/// as a two's-complement varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"direction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(long))]
		public long direction
		{
			get { return _direction; }
			set { _direction = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pattern", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string pattern
		{
			get { return _pattern; }
			set { _pattern = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"chart_image_url", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string chart_image_url
		{
			get { return _chart_image_url; }
			set { _chart_image_url = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"time_ago", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(long))]
		public long time_ago
		{
			get { return _time_ago; }
			set { _time_ago = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"identified", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(long))]
		public long identified
		{
			get { return _identified; }
			set { _identified = value; }
		}
		/// <summary>
		/// The last declared field, at tag 9; tags 1 to 9 each fit in a one-byte key, since field
		/// numbers up to 15 do.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"display_interval", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string display_interval
		{
			get { return _display_interval; }
			set { _display_interval = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
