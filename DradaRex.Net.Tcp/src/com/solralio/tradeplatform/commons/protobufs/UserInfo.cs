/*
 * Describes a user profile as a protobuf-net message: eleven string fields at tags 1 to 11, each
 * marked required, plus storage for unknown fields. RequestChangeUserInfo carries one as its
 * payload. The properties store whatever they are given, and nothing here validates names,
 * addresses or contact details.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    [global::ProtoBuf.ProtoContract(Name = @"UserInfo")]
    public class UserInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// All eleven backing fields start null, since none has an initializer or a DefaultValue.
        /// </summary>
        private string _username;
        private string _lastname;
        private string _firstname;
        private string _city;
        private string _state;
        private string _country;
        private string _address;
        private string _zipcode;
        private string _email;
        private string _phone;
        private string _department;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Tags 1 to 11 all fit one-byte keys, and username's key is (1 &lt;&lt; 3) | 2 = 0x0A.
        /// Because the field is required, an empty username is still written, as 0A 00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string username
        {
            get { return _username; }
            set { _username = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string lastname
        {
            get { return _lastname; }
            set { _lastname = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"firstname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string firstname
        {
            get { return _firstname; }
            set { _firstname = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"city", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string city
        {
            get { return _city; }
            set { _city = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string state
        {
            get { return _state; }
            set { _state = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"country", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string country
        {
            get { return _country; }
            set { _country = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"address", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string address
        {
            get { return _address; }
            set { _address = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"zipcode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string zipcode
        {
            get { return _zipcode; }
            set { _zipcode = value; }
        }

        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"email", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string email
        {
            get { return _email; }
            set { _email = value; }
        }

        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"phone", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        /// <summary>
        /// The last tag, 11, has key (11 &lt;&lt; 3) | 2 = 90, or 0x5A. New fields need fresh
        /// numbers above 11 so that existing peers keep decoding these eleven.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"department", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string department
        {
            get { return _department; }
            set { _department = value; }
        }

        /// <summary>
        /// Keeps fields with tags other than 1 to 11, so a profile that is decoded and then
        /// re-encoded does not lose them. The store is created only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
