/*
 * Holds the Fody and PropertyChanged weaver version strings as constants.
 */
namespace sec.model_Fody
{
    #pragma warning disable
    internal class ProcessedByFody
	{
		internal const string FodyVersion = "6.1.1.0";
		internal const string PropertyChanged = "3.2.6.0";
	}
}
