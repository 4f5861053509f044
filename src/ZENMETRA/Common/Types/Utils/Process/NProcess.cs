/*
 * Singleton that creates the process-id provider on first access, using ProviderType when it is
 * set and DefaultProcessProvider otherwise.
 */
using System;
using ZENMETRA.Common.Types.Patterns;
using ZENMETRA.Common.Utils.Extensions;

namespace ZENMETRA.Common.Types.Utils.Process
{
    public class NProcess : NSingleton<NProcess>
    {
        public static Type ProviderType { get; set; }

        private INProcessProvider _provider;
        public INProcessProvider Provider
        {
            get
            {
                if (_provider.Assigned()) return _provider;

                // The second check under the lock keeps two first callers from creating two
                // providers. Setting ProviderType after the first access has no effect, since the
                // cached provider is returned.
                lock (_lock)
                {
                    if (_provider.Assigned()) return _provider;

                    if (ProviderType.NotAssigned())
                        _provider = new DefaultProcessProvider();
                    else
                        _provider = (INProcessProvider)Activator.CreateInstance(ProviderType);

                    return _provider;
                }
            }
        }

        private object _lock = new object();
    }
}
