/*
 * Looks up a log level by switch name, returning whether it was found.
 */
using Microsoft.Extensions.Logging;

namespace ZENMETRA.Services.Log.Core.Interfaces
{
    internal interface ILoggerSwitches
    {
        bool TryGetSwitch( string name, out LogLevel level );
    }
}
