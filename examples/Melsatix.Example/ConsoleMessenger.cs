using Melsatix.Common.Interfaces;
using System;

namespace Melsatix.Example
{
    /// <summary>
    /// The caller's part of the messenger that SSOHelper is handed: it prints what it is sent.
    /// </summary>
    public class ConsoleMessenger : IMessengerHelper
    {
        public void Send<TMessage>(TMessage message, object token)
        {
            // TMessage is the declared type, while message?.GetType() gives the runtime type. The
            // runtime type prints empty when message is null.
            Console.WriteLine($"  messenger: {typeof(TMessage).Name} from {message?.GetType().Name}, token {token}");
        }
    }
}
