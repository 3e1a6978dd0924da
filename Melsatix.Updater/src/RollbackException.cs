using System;

namespace Melsatix.Updater
{
    /// <summary>
    /// Thrown when a bug fix can't be applied, so that the backed up files are restored.
    /// </summary>
    public class RollbackException : Exception
    {
    }
}
