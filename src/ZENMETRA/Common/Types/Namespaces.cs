/*
 * Holds the data-contract namespace strings; the product namespace extends the base with one more
 * trailing segment.
 */
namespace ZENMETRA.Common.Types
{
    public class Namespaces
    {
        public const string Base = "http://www.vendor.example/";

        public const string ZENMETRA = Namespaces.Base + "ZENMETRA/";
    }
}
