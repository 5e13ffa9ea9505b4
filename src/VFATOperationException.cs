/*
 * Defines an exception type for virtual disk operations that adds nothing to System.Exception. Its
 * four constructors pass the message, inner exception or serialization data straight to the base.
 */
namespace MSXDiskMgr
{
    public class VFATOperationException : System.Exception
    {
        public VFATOperationException() : base() { }
        public VFATOperationException(string message) : base(message) { }
        public VFATOperationException(string message, System.Exception innerException) : base(message, innerException) { }
        protected VFATOperationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
