namespace ZENMETRA.Common.Utils.Diagnostics.Tracing
{
	/// <summary>
	/// all sorts of diagnostics tracing sub module 
	/// switches , conditions. This interface must be
	/// implemented for evaluation and rejection of 
	/// proper trace calls.
	/// </summary>
	public interface INTraceConditionProvider
	{
		/// <summary>
		/// Called before tracing, to decide whether a trace call goes ahead or is dropped.
		/// </summary>
		NTraceConditionResult ConditionEvaluation();
	}
}
