namespace sec.service
{
	/// <summary>
	/// The program's one link to the service.
	/// </summary>
	public static class Control
	{
		public static IControl Instance { get; } = new PipeControl();
	}
}
