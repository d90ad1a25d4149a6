namespace MultiDiePlugin.Common {
	/// <summary>
	/// One die of a multi-die control, as a host sees it.
	/// </summary>
	public interface IDieUnit {
		/// <summary>
		/// Legend key the die is coloured by; empty clears it.
		/// </summary>
		string ColorKey { get; set; }

		string Description { get; set; }

		object ToolTip { get; set; }
	}
}
