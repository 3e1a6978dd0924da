namespace Melsatix.Common.Interfaces
{
    /// <summary>
    /// Sends messages between the parts of Melsatix. The caller of this library hands the implementation in.
    /// </summary>
    public interface IMessengerHelper
    {
        void Send<TMessage>(TMessage message, object token);
    }
}
