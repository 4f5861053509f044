/*
 * Pairs an NTraceLevel value with the text shown for it.
 */
namespace ZENMETRA.Common.Types.Trace
{
    public class NTraceLevelNamed
    {
        public NTraceLevel NTraceLevel { get; set; }
        public string DisplayName { get; set; }
    }
}
