/*
 * Gives each instanceType one shared instance, created when the static field of that closed
 * generic type is initialized and returned by Instance.
 */
namespace ZENMETRA.Common.Types.Patterns
{
    public abstract class NSingleton<instanceType>
        where instanceType : new()
    {
        private static readonly instanceType fInstance = new instanceType();

        /// <summary>
        /// static one per class
        /// </summary>
        public static instanceType Instance() { return fInstance; }

        protected NSingleton()
        {
        }
    }
}
